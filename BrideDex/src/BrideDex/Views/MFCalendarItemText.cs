/*
 * View that draws one event title in white anti-aliased text. The size 20 and the offsets 15 and
 * 16 are scaled by the density, so at density 2 the text is 40 px, starts at x 30 and has its
 * baseline at y 32.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace BrideDex.Views
{
    public class MFCalendarItemText : View
    {
        String EventTitle;
        float Density;
        public MFCalendarItemText(Context context, String eventTitle, float density) : base(context)
        {
            EventTitle = eventTitle;
            Density = density;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var paint = new Paint(PaintFlags.AntiAlias);
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = Color.White;
            paint.TextSize = (float)System.Math.Floor(20 * Density);
            canvas.DrawText(EventTitle, (float)System.Math.Ceiling(15 * Density), (float)System.Math.Floor(16 * Density), paint);
        }
    }
}
