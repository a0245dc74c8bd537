/*
 * Binds a list of ResultList.clsResults to list rows that use the ResultListTemp layout, one row
 * per result. GetView reuses a recycled row view when one is given, then fills in five labelled,
 * trimmed fields and sets each to the text size from the txtsize integer resource.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Mono.Data.Sqlite;

namespace CCNPSwitch
{
	public class ResAdapter : BaseAdapter<ResultList.clsResults>
	{
		List<ResultList.clsResults> items;
		Activity context;
		int pix=0;
		/// <summary>
		/// The list is stored as given, not copied, so later changes to it show up once the list is
		/// redrawn.
		/// </summary>
		public ResAdapter(Activity context, List<ResultList.clsResults> items) : base()
		{
			this.context = context;
			this.items = items;
		}
		public override ResultList.clsResults this[int position]
		{
			get {return items[position];}
		}
		public override int Count
		{
			get {return items.Count;}
		}
		public override long GetItemId (int position)
		{
			// The row id is just the position, so ids stay the same only while the list order
			// does.
			return position;

		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ResultList.clsResults item = items[position];
			View view = convertView;
			// The text size is read again on every call, in sp units, and applies to all five
			// fields.
			pix = context.Resources.GetInteger (Resource.Integer.txtsize);
			if (view == null) // no view to re-use, create new
				view = context.LayoutInflater.Inflate (Resource.Layout.ResultListTemp, null);


			// Each field is trimmed before it is shown, so none may be null; for example, a
			// Percentage of " 75 " is shown as "Percentage Obtained : 75".
			view.FindViewById<TextView>(Resource.Id.canName).Text = "Name: " + item.CName.Trim();
			view.FindViewById<TextView>(Resource.Id.canName).SetTextSize(Android.Util.ComplexUnitType.Sp,pix); 
			view.FindViewById<TextView>(Resource.Id.ExDate).Text = "Exam Date : " + item.EDate.Trim();
			view.FindViewById<TextView>(Resource.Id.ExDate).SetTextSize(Android.Util.ComplexUnitType.Sp,pix); 
			view.FindViewById<TextView>(Resource.Id.ExTime).Text = "Exam Time : " + item.ETime.Trim();
			view.FindViewById<TextView>(Resource.Id.ExTime).SetTextSize(Android.Util.ComplexUnitType.Sp,pix); 
			view.FindViewById<TextView>(Resource.Id.Percentage).Text = "Percentage Obtained : " + item.Percentage.Trim();
			view.FindViewById<TextView>(Resource.Id.Percentage).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			view.FindViewById<TextView>(Resource.Id.Result).Text = "Result : " + item.Result.Trim();
			view.FindViewById<TextView>(Resource.Id.Result).SetTextSize(Android.Util.ComplexUnitType.Sp,pix);

			return view;
		}
	}

}
