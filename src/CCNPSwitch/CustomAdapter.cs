/*
 * Wraps a string list in an ArrayAdapter whose reported row count comes from a number the caller
 * passes in, not from the list's length.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CCNPSwitch
{
    public class CustomAdapter : ArrayAdapter<string>
    {
        int _count;
        /// <summary>
        /// Count returns listCount as given to the constructor, so with 10 strings and listCount 5
        /// a list view asks only for rows 0 to 4.
        /// </summary>
        public override int Count
        {
            get
            {
                return _count;
            }
        }
        public CustomAdapter(Context context, int textViewResourceId, List<string> objects, int listCount) : base(context, textViewResourceId, objects)
        {
            _count = listCount;
        }
    }
}
