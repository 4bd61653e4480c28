/*
 * Kinds of filter navigation group: single choice, multiple choice, or a group with sub-items.
 */
using CaldaRel.Data.Models;
using RestSharp;

namespace CaldaRel.Shared
{
	public enum FilterNavigationGroupType
	{
		SingleChoice,
		MultiChoice,
		SubItems
	}
}
