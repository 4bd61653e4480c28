/*
 * String map for a contact row, seeded with a "type" entry. KEY_MAIL, KEY_NAME and KEY_PHONE hold
 * the same strings as ItemValue's KEY_SUBLINE, KEY_TEXT1 and KEY_TEXT2, so code reading those
 * ItemValue keys reads the contact's mail, name and phone.
 */
using Android.Runtime;
using Android.OS;

namespace BrideDex.Data{
    public sealed class ContactItem : JavaDictionary<string, string>{

        public static string KEY_TYPE = "type";
        public static string KEY_ID = "id";
        public static string KEY_POSITION = "pos";


        public static string KEY_HEADLINE = "KEY_HEADLINE";
        public static string KEY_MAIL = "KEY_SUBLINE";
        public static string KEY_NAME = "KEY_TEXT1";
        public static string KEY_PHONE= "KEY_TEXT2";

        public ContactItem(){
            base.Add(KEY_TYPE, TYPE_DEFAULT);
        }

        public ContactItem(string type){
            base.Add(KEY_TYPE, type);
        }


        public static  string TYPE_DEFAULT = "0";
    }
}
