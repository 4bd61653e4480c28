/*
 * Pager title strip whose code and layout constructors both call Initialize, which does nothing.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;

namespace BrideDex.Helper
{
	public class PagerStrip : PagerTitleStrip
	{
        public PagerStrip(Context context) : base(context)
		{
			Initialize();
		}

		public PagerStrip(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		private void Initialize()
		{
		}
	}
}
