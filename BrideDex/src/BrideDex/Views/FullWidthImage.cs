/*
 * ImageView that works out a zero-sized dimension from the drawable's aspect ratio, so a fixed
 * width gets a proportional height and a fixed height gets a proportional width. With no drawable
 * it measures 0×0. When both sizes are given, or both are zero, they are used as they are. If any
 * step throws, measuring falls back to ImageView's own logic.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace BrideDex.Views
{
    public class FullWidthImage : ImageView
    {
        public FullWidthImage(Context context) : base(context)
        {
        }

        /// <summary>
        /// Constructor used by the Xamarin runtime when it wraps an existing Java object.
        /// </summary>
        public FullWidthImage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FullWidthImage(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FullWidthImage(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            try
            {
                var drawable = Drawable;

                if (drawable == null)
                {
                    SetMeasuredDimension(0, 0);
                }
                else
                {
                    var width = MeasureSpec.GetSize(widthMeasureSpec);
                    var height = MeasureSpec.GetSize(heightMeasureSpec);
                    if (height == 0 && width == 0)
                        SetMeasuredDimension(width, height);
                    else if (height == 0)
                    {
                        var w = width;
                        // Integer arithmetic that truncates. For example, width 1080 with a
                        // 400×300 drawable gives h = 1080 * 300 / 400 = 810.
                        var h = w * drawable.IntrinsicHeight / drawable.IntrinsicWidth;
                        SetMeasuredDimension(w, h);
                    }
                    else if (width == 0)
                    {
                        var h = height;
                        var w = h * drawable.IntrinsicWidth / drawable.IntrinsicHeight;

                        SetMeasuredDimension(w, h);
                    }
                    else
                        SetMeasuredDimension(width, height);
                }
            }
            catch (Exception)
            {
                // Reached on any exception, including division by a zero intrinsic size, so the
                // view still gets the standard ImageView measurement.
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }
    }
}
