/*
 * Overrides only the regular and bold font asset paths, and SetFont merely calls the base version,
 * so font selection and application stay in MFTextView.
 */
using Android.Content;
using Android.Util;

namespace BrideDex.Views
{
	public class MFGroupTextView : MFTextView
	{
		//<summary>
		// Normaler Font
		//</summary>
		protected override string NormalFont => "Fonts/MesseUnivers430Regular.otf";

		//<summary>
		// Bold-Font
		//</summary>
		protected override string BoldFont => "Fonts/MesseUnivers630Bold.otf";

		/// <summary>
		/// Passes the context and layout attributes unchanged to the base constructor.
		/// </summary>
		public MFGroupTextView(Context context, IAttributeSet attr) : base(context, attr)
		{
		}

		//<summary>
        // Setzt den Font
		//</summary>
		protected override void SetFont()
		{
			base.SetFont();
		}
	}
}
