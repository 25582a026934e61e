/*
 * Serves a fixed array of fragments as the pages of a view pager. The page count is the array
 * length, and each position returns the fragment stored at that index.
 */
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;

namespace Olevel_necta_exams
{
    class  viewPagerAdaper: FragmentPagerAdapter
    {
        FragmentManager supportFragmentManager;

        Fragment[] readFragment;

        public viewPagerAdaper(FragmentManager supportFragmentManager, Fragment[] readFragment) :
                base(supportFragmentManager)
        {
            this.supportFragmentManager = supportFragmentManager;

            this.readFragment = readFragment;
           
        }

        public override int Count
        {
            get { return readFragment.Length; }
        }

        /// <summary>
        /// FragmentPagerAdapter calls this only when no fragment is attached yet for the position,
        /// so each stored instance is handed out once and then reused by the fragment manager.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            return readFragment[position];
        }
    }


    


}
