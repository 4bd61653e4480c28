/*
 * Stores and reads strings and string sets in the app's private Android SharedPreferences file
 * named by AppIdentifier.
 */
using System.Linq;
using Android.Content;
using Android.App;

namespace CaldaRel.Shared.Settings
{
    public static class UserSettings
    {
        private const string AppIdentifier = "CaldaRel";

        public static string LoadString(string key)
        {
            // Returns null when the key has never been saved.
            return Application.Context.GetSharedPreferences(AppIdentifier, FileCreationMode.Private).GetString(key, null);
        }

        public static void SaveString(string key, string value)
        {
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(AppIdentifier, FileCreationMode.Private).Edit();
            editor.PutString(key, value);
            // Commit writes the change synchronously before returning.
            editor.Commit();
        }

        public static string[] LoadStringArray(string key)
        {
            // Reads the value back as a string set, so the array's order may differ from what was
            // saved and duplicates appear only once.
            var obj = Application.Context.GetSharedPreferences(AppIdentifier, FileCreationMode.Private).GetStringSet(key, null);
            if (obj == null)
            {
                return null;
            }
            else
            {
                return obj.ToArray();
            }
        }

        public static void SaveStringArray(string key, string[] values)
        {
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(AppIdentifier, FileCreationMode.Private).Edit();
            // Saved as a set: duplicate entries in values collapse into one and their order is not
            // kept.
            editor.PutStringSet(key, values);
            editor.Commit();
        }
    }
}
