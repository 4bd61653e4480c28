/*
 * ViewPager subclass that adds only constructors. The IntPtr and JniHandleOwnership one lets the
 * runtime wrap an existing Java instance, and the Context ones allow creation from code or XML.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Support.V4.View;

namespace BrideDex.Views
{
    public class CSViewPager : Android.Support.V4.View.ViewPager
    {
        public CSViewPager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }


        public CSViewPager(Context context) : base(context)
        { }

        public CSViewPager(Context context, IAttributeSet attrs): base(context, attrs){

        }
    }
}
