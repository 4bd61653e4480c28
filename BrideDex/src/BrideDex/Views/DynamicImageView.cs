/*
 * ImageView that keeps the image's aspect ratio: it takes the width it is offered and derives the
 * height from the drawable's intrinsic size. Without a drawable it measures as a normal ImageView.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using AU = Android.Util;

namespace BrideDex.Views
{
    public class DynamicImageView : ImageView
    {

        public DynamicImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }


        public DynamicImageView(Context context) : base(context)
        { }

        public DynamicImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        { }

        public DynamicImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {}


        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            
            var drawable = this.Drawable;

            if (drawable != null)
            { // Check if there is a drawable so that we dont bother to check
                // if there is no image.
                int measuredWidth = View.MeasureSpec.GetSize(widthMeasureSpec);
              
                // Height is ceil(width × intrinsicHeight / intrinsicWidth). For example, width
                // 1080 with a 400×300 drawable gives 1080 × 0.75 = 810. The float cast keeps the
                // ratio from truncating to an integer.
                int measuredHeight = (int)(Math.Ceiling(measuredWidth*((float)drawable.IntrinsicHeight/drawable.IntrinsicWidth)));
                // Replaces the dimensions from the first base call; the width is the spec size
                // whatever the measure mode.
                this.SetMeasuredDimension(measuredWidth, measuredHeight);
               
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
            
        }
    }
}
