/*
 * Pager adapter that serves a fixed array of fragments and a matching array of tab titles, both
 * supplied by the caller; position n returns fragment n and title n.
 */
using System;
using Android.Support.V7.Widget;
using Android.Support.V4.App;

namespace Olevel_necta_exams {
    class ReadPapersViewpagerAdapter : Android.Support.V4.App.FragmentPagerAdapter {
        Android.Support.V4.App.Fragment[] fragment;
        Android.Support.V4.App.FragmentManager supportFragmentManager;
        string[] titles;
        public ReadPapersViewpagerAdapter(Android.Support.V4.App.FragmentManager supportFragmentManager, Android.Support.V4.App.Fragment[] fragment, string[] titles) : base(supportFragmentManager) {
            this.supportFragmentManager = supportFragmentManager;
            this.fragment = fragment;
            this.titles = titles;
        }

        /// <summary>
        /// Page count follows the fragment array, so titles needs at least as many entries or
        /// GetPageTitleFormatted throws for the extra positions.
        /// </summary>
        public override int Count => fragment.Length;

        public override Android.Support.V4.App.Fragment GetItem(int position) {
            return fragment[position];
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) {
            base.GetPageTitleFormatted(position);
            return new Java.Lang.String(titles[position]);
        }
    }
}
