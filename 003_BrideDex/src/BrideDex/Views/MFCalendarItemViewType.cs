namespace BrideDex.Views
{
	public enum MFCalendarItemViewType
	{
		Start,
		End,
		Middle,
		StartAndEnd
	}
}
