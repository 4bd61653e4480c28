/*
 * TextView that swaps its typeface for one of two bundled asset fonts at construction. It picks
 * the bold asset when the typeface already applied, for example from XML attributes, is bold, and
 * the light asset otherwise. Subclasses can override NormalFont, BoldFont or SetFont to change the
 * choice.
 */
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using AU = Android.Util;

namespace BrideDex.Views
{
    public class MFTextView : TextView
    {
        protected virtual string NormalFont
        {
            get { return "Fonts/RalleRex330Light.otf"; }
        }

        protected virtual string BoldFont
        {
            get { return "Fonts/RalleRex430Regular.otf"; }
        }
        //------------------ Constructor ---------------------------------
        public MFTextView(Context context) : base(context)
        {
            // SetFont is called from the constructor, so an override of it or of the font
            // properties runs before a subclass's own constructor body.
            SetFont();
        }


        public MFTextView(Context context, IAttributeSet attr)
            : base(context, attr)
        {
            SetFont();
        }
            
        protected virtual void SetFont(){            
            // Runs after the base constructor has applied the attributes, so a bold textStyle from
            // XML is already visible in Typeface here.
            if (Typeface != null && Typeface.IsBold)
            {
                Typeface tf = Typeface.CreateFromAsset(Context.Assets, BoldFont);
                // The style is reset to Normal, so the weight comes only from the chosen asset
                // file.
                SetTypeface(tf, TypefaceStyle.Normal);
            }
            else
            {
                Typeface tf = Typeface.CreateFromAsset(Context.Assets, NormalFont);
                SetTypeface(tf, TypefaceStyle.Normal);
            }
        }


    }
}
