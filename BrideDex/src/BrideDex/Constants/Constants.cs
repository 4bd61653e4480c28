/*
 * Shared constants: a group header marker string and integer codes for list types. TYPE_NEWS_LIST
 * is a writable static that shares the value 0 with TYPE_VIDEO_LIST.
 */
namespace BrideDex.Constants
{
    public class ItemConstants
    {
        public ItemConstants()
        {
        }

        public static string GROUP_HEADER = "GROUP_HEADER";
    }

    public class AppConstants
    {
        public const int TYPE_VIDEO_LIST = 0;
        public const int TYPE_PLAYLISTS_LIST = 1;
        public const int TYPE_PLAYLIST = 2;

        public static int TYPE_NEWS_LIST = 0;
    }
}
