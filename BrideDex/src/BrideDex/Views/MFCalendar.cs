/*
 * Custom drawing for a month calendar. MFCalendarView paints a grid of day cells from a
 * CalendarDataContainer, seven per row, with grey numbers for days outside the active month.
 * MFCalendarItemView paints one day's segment of an event bar, shaped by whether that day starts
 * the event, ends it, continues it, or both starts and ends it. SetCalendarItems must supply data
 * before the grid draws anything, and all fixed margins are scaled by the density the caller
 * passes.
 */
using System;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using CaldaRel.Shared.Calendar;
using AU = Android.Util;
using Android.OS;
using BrideDex.Data;
using Android.Util;
using Android.Views;
using Android.Runtime;

namespace BrideDex.Views
{
    /// <summary>
    /// A day's place within an event span; it selects which ends of the bar MFCalendarItemView
    /// rounds.
    /// </summary>
    public enum MFCalendarItemViewType
    {
        Start,
        End,
        Middle,
        StartAndEnd
    }

    public class MFCalendarItemView : View
    {
        Context _context;
        MFCalendarItemViewType _itemType;
        Color _color;
        /// <summary>
        /// Display density multiplier that converts the fixed margins into pixels.
        /// </summary>
        float Density;

        public MFCalendarItemView(Context context, MFCalendarItemViewType itemType, Color color, float density) : base(context)
        {
            _itemType = itemType;
            _color = color;
            Density = density;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var paint = new Paint(PaintFlags.AntiAlias);
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = _color;

            // At density 2 these are 10, 50 and 25. plainItemMarginRight is used as the oval's
            // right x coordinate, not as a width.
            int plainItemMarginLeft = (int)(System.Math.Floor(5 * Density));
            int plainItemMarginRight = (int)(System.Math.Ceiling(25 * Density));
            int plainCornerWidth = (int)(System.Math.Floor(plainItemMarginRight * 0.5));

            switch (_itemType)
            {
                case MFCalendarItemViewType.Start:
                    // A rounded left cap as an oval from x 10 to 50 at density 2, then a rectangle
                    // from 35 to the right edge that overlaps the oval, so there is no gap.
                    canvas.DrawOval(new RectF(plainItemMarginLeft, 0, plainItemMarginRight, Height), paint);
                    canvas.DrawRect(new RectF(plainItemMarginLeft + plainCornerWidth, 0, Width, Height), paint);
                    break;
                case MFCalendarItemViewType.End:
                    // Mirrors Start. With Width 100 at density 2, the oval spans 40 to 90 and the
                    // rectangle spans 0 to 65.
                    var rightEndedItemMarginLeft = Width - plainItemMarginLeft - plainItemMarginRight;
                    var rightEndedItemMarginRight = Width - plainItemMarginLeft;
                    //draw day marked item
                    canvas.DrawOval(new RectF(rightEndedItemMarginLeft, 0, rightEndedItemMarginRight, Height), paint);
                    canvas.DrawRect(new RectF(0, 0, rightEndedItemMarginRight - plainCornerWidth, Height), paint);
                    break;
                case MFCalendarItemViewType.Middle:
                    // Filled edge to edge, so adjacent Middle cells form one continuous bar.
                    canvas.DrawRect(new RectF(0, 0, Width, Height), paint);
                    break;
                case MFCalendarItemViewType.StartAndEnd:
                    var rightItemMarginLeft = Width - plainItemMarginLeft - plainItemMarginRight;
                    var rightItemMarginRight = Width - plainItemMarginLeft;
                    //draw day marked item
                    canvas.DrawOval(new RectF(plainItemMarginLeft, 0, plainItemMarginRight, Height), paint);
                    canvas.DrawOval(new RectF(rightItemMarginLeft, 0, rightItemMarginRight, Height), paint);

                    // Rectangle between both caps. With Width 100 at density 2, it spans 35 to 65,
                    // with ovals at 10 to 50 and 40 to 90.
                    canvas.DrawRect(new RectF(plainItemMarginLeft + plainCornerWidth, 0, rightItemMarginRight - plainCornerWidth, Height), paint);
                    break;
            }
        }
    }
    public class MFCalendarView : View
    {
        /// <summary>
        /// Null until SetCalendarItems is called; until then OnDraw paints only the base view.
        /// </summary>
        CalendarDataContainer _calendarData;
        /// <summary>
        /// Compared with each day's Date.Month, so it uses month numbers 1 to 12.
        /// </summary>
        int _activeMonth;
        float Density = 1f;

        public MFCalendarView(Context context, IAttributeSet attr) :
            base(context, attr)
        { 
        }

        /// <summary>
        /// Stores the data and calls Invalidate; the actual drawing happens in a later OnDraw pass.
        /// </summary>
        public void SetCalendarItems(int activeMonth, CalendarDataContainer calendarData, float density)
        {
            _activeMonth = activeMonth;
            _calendarData = calendarData;
            Density = density;
            Invalidate();
        }

       protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            float canvasWidth = canvas.Width;
            float canvasHeight = canvas.Height;

            if (_calendarData != null)
            {
                // Rows are ceil(days / 7), so 35 days give 5 rows and 36 give 6. The canvas height
                // is split evenly among the rows.
                var weeksInCalendarMonth = System.Math.Ceiling((double)_calendarData.CalendarDays.Count / 7);
                float calendarItemWidth = canvasWidth / 7f;
                float calendarItemHeight = (float)(canvasHeight / weeksInCalendarMonth);

                Paint paint = new Paint();
                Paint borderPaint = new Paint();
                borderPaint.StrokeWidth = 1;
                borderPaint.Color = Color.Black;

                Paint innerBorderPaint = new Paint();
                innerBorderPaint.StrokeWidth = 1;
                innerBorderPaint.Color = Color.LightGray;

                var x = 0f;
                var y = 0f;

                int currentColumnCount = 0;

                // Cells are placed left to right, and every seventh cell resets x to 0 and moves y
                // down one row. The first day in the list therefore lands in the first column.
                for (var i = 0; i < _calendarData.CalendarDays.Count; i++)
                {
                    var item = _calendarData.CalendarDays[i];
                    RectF rect = new RectF(x, y, x + calendarItemWidth, y + calendarItemHeight);

                    paint.SetStyle(Paint.Style.Fill);
                    paint.Color = Color.White;
                    canvas.DrawRect(rect, paint);

                    //draw a line at the top
                    canvas.DrawLine(x, y, x + calendarItemWidth, y, borderPaint);

                    //draw a line at the right
                    canvas.DrawLine(x + calendarItemWidth - 1, y, x + calendarItemWidth - 1, y + calendarItemHeight, innerBorderPaint);

                    // Days from neighbouring months get light grey numbers.
                    if (item.Date.Month == _activeMonth) {
                        paint.Color = Color.Black;
                    }
                    else
                    {
                        paint.Color = Color.LightGray;
                    }

                    //draw day number
                    double fontMargin = System.Math.Floor(5 * Density);
                    // Text size is one sixth of the cell height, so a 120 px cell gives 20 px
                    // text; Convert.ToInt32 rounds to the nearest integer.
                    paint.TextSize = Convert.ToInt32(calendarItemHeight / 6);

                    // DrawText's y is the baseline, so adding the text size places the number
                    // below the cell's top edge, inset by the margin.
                    canvas.DrawText(item.Date.Day.ToString(), (float)System.Math.Ceiling(x + fontMargin), (float)System.Math.Ceiling(y + paint.TextSize + fontMargin), paint);

                    x = x + calendarItemWidth;

                    currentColumnCount++;
                    if (currentColumnCount == 7)
                    {
                        currentColumnCount = 0;
                        x = 0;
                        y = y + calendarItemHeight;
                    }
                }
            }
        }
    }
}
