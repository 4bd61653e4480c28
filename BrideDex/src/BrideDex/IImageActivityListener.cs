/*
 * Contract for storing and reading the current image position of an activity.
 */
namespace BrideDex
{	
	public interface IImageActivityListener
	{
		void SetImagePosition(int position);
		int GetImagePosition();
	}
}
