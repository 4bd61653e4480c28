/*
 * A fragment that adds nothing to the behavior of BaseFragment.
 */
using Android.Runtime;

namespace BrideDex.Fragments
{
	public class Default : BaseFragment
	{
		public Default ()
		{
		}
	}
}
