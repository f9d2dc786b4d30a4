/*
 * Feeds a fragment pager exactly two pages, built once in the constructor and returned by
 * position.
 */
using System.Collections.Generic;

namespace PVSettingSoft7k2
{
    public class AwesomeFragmentAdapter : Android.Support.V4.App.FragmentPagerAdapter
    {
        private List<Android.Support.V4.App.Fragment> fragmentList = new List<Android.Support.V4.App.Fragment>();
        public AwesomeFragmentAdapter(Android.Support.V4.App.FragmentManager fm)
            : base(fm)
        {
            fragmentList.Add(new Page17k2Fragment());
            fragmentList.Add(new Page27k2Fragment());
        }

        public override int Count => fragmentList.Count;

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return fragmentList[position];
        }

        /// <summary>
        /// The pager calls this after its data set is reported changed. Each page is told to
        /// refresh its view here, and the base result, position unchanged by default, keeps the
        /// page in place instead of recreating it.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            if (objectValue is Page17k2Fragment)
            {
                ((Page17k2Fragment)objectValue).update7k2View1();
            }
            if (objectValue is Page27k2Fragment)
            {
                ((Page27k2Fragment)objectValue).update7k2View2();
            }

            return base.GetItemPosition(objectValue);
        }
    }
}
