/*
 * Presents a fixed list of category scores in a ListView. GetView fills a recycled row when one is
 * given, otherwise it inflates CatListTemp, then sets the serial, name and score texts and their
 * size.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;

namespace CCNPSwitch
{
	/// <summary>
	/// Binds each category score to one row of CatListTemp; item ids are simply list positions.
	/// </summary>
	public class GradeAdapter : BaseAdapter<GradeList.clsGrade>
	{
		List<GradeList.clsGrade> items;
		Activity context;
		/// <summary>
		/// Reread from txtsize on each GetView, so the rows match the grade labels' size.
		/// </summary>
		int pix = 0;
		public GradeAdapter (Activity context, List<GradeList.clsGrade> items) : base ()
		{
			this.context = context;
			this.items = items;
		}
		public override GradeList.clsGrade this [int position]
		{
			get { return items [position]; }
		}
		public override int Count
		{
			get { return items.Count; }
		}
		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			GradeList.clsGrade item = items [position];
			View view = convertView;
			pix = context.Resources.GetInteger (Resource.Integer.txtsize);
			// Only a missing recycled view is inflated. A recycled row still shows an old
			// category, so all three texts are set on every call.
			if (view == null)
				view = context.LayoutInflater.Inflate (Resource.Layout.CatListTemp, null);

			view.FindViewById<TextView> (Resource.Id.serialno).Text = item.SerialNum;
			view.FindViewById<TextView> (Resource.Id.serialno).SetTextSize (Android.Util.ComplexUnitType.Sp, pix);
			view.FindViewById<TextView> (Resource.Id.CatName).Text = item.CategoryName;
			view.FindViewById<TextView> (Resource.Id.CatName).SetTextSize (Android.Util.ComplexUnitType.Sp, pix);
			view.FindViewById<TextView> (Resource.Id.CatScore).Text = item.CategoryScore;
			view.FindViewById<TextView> (Resource.Id.CatScore).SetTextSize (Android.Util.ComplexUnitType.Sp, pix);

			return view;
		}
	}
}
