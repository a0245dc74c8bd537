/*
 * Feeds the review list view from a fixed list of ReviewList items. Count and the indexer read
 * that list. GetView fills a row's five text views from one item, labels the serial number,
 * question id and attempted and bookmarked flags, and sets all five to the txtsize integer
 * resource in sp.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CCNPSwitch
{
	/// <summary>
	/// Binds each of the session's questions to one row of ReviewListTemp; item ids are list positions.
	/// </summary>
	public class ReviewAdapter : BaseAdapter<ReviewScreen.ReviewList>
	{
		List<ReviewScreen.ReviewList> items;
		Activity context;
		/// <summary>
		/// Reloaded from the resource on each GetView call; it is 0 only until the first row is
		/// drawn.
		/// </summary>
		int pix=0;
		public ReviewAdapter(Activity context, List<ReviewScreen.ReviewList> items) : base()
		{
			this.context = context;
			this.items = items;
		}
		public override ReviewScreen.ReviewList this[int position]
		{
			get {return items[position];}
		}
		public override int Count
		{
			get {return items.Count;}
		}
		public override long GetItemId (int position)
		{
			// The id is the row position, not the question id, so it identifies a row only while
			// the list is unchanged.
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ReviewScreen.ReviewList item = items[position];
			View view = convertView;
			pix = context.Resources.GetInteger (Resource.Integer.txtsize);
			// A recycled row is reused as is; all five fields are overwritten below, so no text or
			// size from its previous item survives.
			if (view == null) // no view to re-use, create new
				view = context.LayoutInflater.Inflate (Resource.Layout.ReviewListTemp, null);

			// Each text view is looked up twice, once for the text and once for the size, because
			// no holder caches the lookups.
			view.FindViewById<TextView>(Resource.Id.txtSrNo).Text = "Serial No: " + item.SerNo;
			view.FindViewById<TextView>(Resource.Id.txtSrNo).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			view.FindViewById<TextView>(Resource.Id.txtQid).Text = "Question ID: " + item.QuestionID;
			view.FindViewById<TextView>(Resource.Id.txtQid).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			view.FindViewById<TextView>(Resource.Id.txtQues).Text = item.Question;
			view.FindViewById<TextView>(Resource.Id.txtQues).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			view.FindViewById<TextView>(Resource.Id.txtAttemp).Text = "Attempted: " + item.Attempted;
			view.FindViewById<TextView>(Resource.Id.txtAttemp).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			view.FindViewById<TextView>(Resource.Id.txtBkmarked).Text = "Bookmarked: " + item.bkmarked;
			view.FindViewById<TextView>(Resource.Id.txtBkmarked).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);

			return view;
		}
	}

}
