/*
 * Generic list item stored as a Java-backed string-to-string map, so it can be handed to Android
 * adapters as a Java object. The static KEY_ constants name the entries that the adapters read,
 * such as the headline and the selection flags. Every instance starts with a "type" entry, holding
 * either TYPE_DEFAULT or a value the caller passes.
 */
using Android.Runtime;
using Android.OS;

namespace BrideDex.Data{
    public sealed class ItemValue : JavaDictionary<string, string>{

        public static string KEY_TYPE = "type";
        public static string KEY_MODE = "mode";
        public static string KEY_CONTENT_TYPE = "content_type";
        public static string KEY_LANG = "lang";

        public static string KEY_ID = "id";
        public static string KEY_POSITION = "pos";


        public static string KEY_HEADLINE = "KEY_HEADLINE";
        public static string KEY_SUBLINE = "KEY_SUBLINE";
        public static string KEY_TEXT1 = "KEY_TEXT1";
        public static string KEY_TEXT2 = "KEY_TEXT2";
        public static string KEY_MESSAGE = "KEY_MESSAGE";

        public static string KEY_DETAIL_1 = "KEY_DETAIL_1";
        public static string KEY_DETAIL_2 = "KEY_DETAIL_2";
        public static string KEY_MAIL = "KEY_MAIL";
        public static string KEY_NAME = "KEY_NAME";
        public static string KEY_PHONE = "KEY_PHONE";

        public static string KEY_BEGIN = "KEY_BEGIN";
        public static string KEY_END = "KEY_END";

        public static string KEY_CONTENT_ID = "KEY_CONTENT_ID";

        public static string KEY_URL = "KEY_URL";
        public static string KEY_URL_ALT = "KEY_URL_ALT";
        public static string KEY_TEXT = "KEY_TEXT";
        public static string KEY_DRAWABLE = "KEY_DRAWABLE";
        public static string KEY_IMAGE_URL = "KEY_IMAGE_URL";

        public static string KEY_IS_SELECTED = "KEY_IS_SELECTED";
        public static string KEY_IS_SELECTABLE = "KEY_IS_SELECTABLE";

        /// <summary>
        /// Seeds "type" with "0". ExpandableAdapter.GetChildType parses this entry, so it must stay
        /// a numeric string below ChildTypeCount.
        /// </summary>
        public ItemValue(){
            base.Add(KEY_TYPE, TYPE_DEFAULT);
        }

        public ItemValue(string type){
            base.Add(KEY_TYPE, type);
        }


        /// <summary>
        /// Kept as strings because every map value is a string; they parse back to the view types
        /// 0, 1 and 2.
        /// </summary>
        public static  string TYPE_DEFAULT = "0";
        public static  string TYPE_LOADING = "1";
        public static string TYPE_LOAD_ERROR = "2";
    }
}
