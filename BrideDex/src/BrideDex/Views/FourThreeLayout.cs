/*
 * Two ImageView variants that force a fixed shape after normal measuring. SquareImageView uses its
 * measured width as its height, and RatioImage43 sets the height to three quarters of the width.
 * Both call the base measure first so that MeasuredWidth is valid, then replace the height.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using AU = Android.Util;

namespace BrideDex.Views
{
    public class SquareImageView : ImageView
    {

        public SquareImageView(Context context) : base(context)
        { }

        public SquareImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        public SquareImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        { }
        public SquareImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        { }


        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // For example, a measured width of 300 yields 300×300.
            SetMeasuredDimension(MeasuredWidth, MeasuredWidth);
        }
    }

    public class RatioImage43 : ImageView
    {
        public RatioImage43(Context context) : base(context)
        { }

        public RatioImage43(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        public RatioImage43(Context context, IAttributeSet attrs) : base(context, attrs)
        { }
        public RatioImage43(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        { }


        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // The integer division happens before the multiply, so the height rounds down to a
            // multiple of 3: width 301 gives 301 / 4 = 75, times 3 = 225.
            SetMeasuredDimension(MeasuredWidth, (MeasuredWidth / 4)*3);
        }
    }
}
