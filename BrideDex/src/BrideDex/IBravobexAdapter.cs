/*
 * Contract for tracking the fragment shown at a given pager position.
 */
namespace BrideDex
{	
	public interface IBravobexAdapter
	{
		void TrackFragment(int position);
	}
}
