/*
 * Specializes ExpandableAdapter for a filter drawer: the group-key and child lookups are
 * inherited, but child rows use a text field layout with a checkmark image, and group rows use a
 * drawer header layout. Selection is read from each item's string entries, so changing a filter
 * means editing KEY_IS_SELECTED in the item map and notifying the adapter.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using BrideDex.Data;
using System.Collections.ObjectModel;
using Android.Widget;
using Android.Runtime;
using Android.Util;

namespace BrideDex.Adapter{

    public class FilterDrawerAdapter : ExpandableAdapter
    {
        public FilterDrawerAdapter(Activity activity, Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups)
            :base(activity, dictGroups)
        {
            
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            JavaDictionary<string, string> item = dictGroups[lstGroupID[groupPosition]][childPosition];

            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.view_text_field_item, null);
            }


            var textViewHeadline = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (item.ContainsKey(ItemValue.KEY_HEADLINE) && textViewHeadline != null)
            {
                textViewHeadline.SetText(item[ItemValue.KEY_HEADLINE], TextView.BufferType.Normal);
            }


            // The layout must contain an ImageView with the platform checkbox id.
            var imageViewCheckbox = convertView.FindViewById<ImageView>(Android.Resource.Id.Checkbox);
            // Only items that carry KEY_IS_SELECTABLE, with any value, change the checkmark; for
            // other items a recycled view keeps its previous visibility.
            if (imageViewCheckbox != null && item.ContainsKey(ItemValue.KEY_IS_SELECTABLE))
            {
                // Case-insensitive match: "True" or "TRUE" show the mark, and anything else,
                // including a missing key, hides it.
                if (item.ContainsKey(ItemValue.KEY_IS_SELECTED) && item[ItemValue.KEY_IS_SELECTED].ToLower().Equals("true"))
                {
                    imageViewCheckbox.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Invisible rather than Gone keeps the mark's space reserved, so the text does
                    // not shift when the selection changes.
                    imageViewCheckbox.Visibility = ViewStates.Invisible;
                        }
            }
           


            return convertView;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            
            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.drawer_list_item_header, null);
            }
            // Same guarded header binding as the base class, but it also logs the exception text.
            try
                {
                    var headlineValue = lstGroupID[groupPosition];
                    var textViewHeadline = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
                    if (headlineValue != null && textViewHeadline != null)
                    {
                        textViewHeadline.SetText(headlineValue, TextView.BufferType.Normal);
                    } 
                }
                catch (Exception ex)
                {
                    Log.Error("FilterDrawerAdapter", "No GroupViewItem " + ex);
                }

            return convertView;
        }
    }
}
