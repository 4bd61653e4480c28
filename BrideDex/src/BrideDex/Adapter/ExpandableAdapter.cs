/*
 * Adapts a dictionary of named groups, each an observable list of string-keyed item maps, to an
 * Android expandable list. The group keys are copied into a list so that a group position maps to
 * a key, and every lookup goes from position to key to collection to child. Group rows show the
 * key text and child rows show the item's headline entry. Views are inflated only when no recycled
 * convertView is passed in. Subclasses reuse the protected fields to supply their own layouts.
 */
using A = Android;
using Android.Views;
using System.Collections.Generic;
using Android.Widget;
using Android.App;
using Android.Runtime;
using Android.Content;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Android.Util;
using BrideDex.Data;

namespace BrideDex.Adapter{

    public class ExpandableAdapter : A.Widget.BaseExpandableListAdapter
    {
        /// <summary>
        /// Backing data. Group positions index into lstGroupID, not into this dictionary directly.
        /// </summary>
        protected Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups;
        /// <summary>
        /// Snapshot of the dictionary's keys. It is rebuilt only here and in UpdateData, so it must
        /// be rebuilt whenever dictGroups is replaced or positions will point at old keys.
        /// </summary>
        protected  List<string> lstGroupID;

        protected LayoutInflater inflater;
        protected Activity activity;

        public ExpandableAdapter(Activity activity, Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups)
        {
            this.dictGroups = dictGroups;
            this.activity = activity;
            // Group positions follow the order in which the dictionary enumerates its keys at this
            // moment.
            lstGroupID = dictGroups.Keys.ToList();

            inflater = this.activity.LayoutInflater;
        }

        /// <summary>
        /// Rebuilds the key list before notifying, so the list view's reload sees positions that
        /// match the new keys.
        /// </summary>
        public void UpdateData(Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups){
            this.dictGroups = dictGroups;
            lstGroupID = dictGroups.Keys.ToList();
            this.NotifyDataSetChanged();
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {

            // Resolves position to key to collection to child. Unlike GetChildrenCount, an
            // out-of-range position is not caught here.
            JavaDictionary<string, string> item = dictGroups[lstGroupID[groupPosition]][childPosition];

            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.view_text_item_headline, null);
            }


                // The layout must hold a TextView with the platform id text1. If the item has no
                // headline, a recycled view keeps the text it already showed.
                var textViewHeadline = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
                    if (item.ContainsKey(ItemValue.KEY_HEADLINE) && textViewHeadline != null)
                    {
                        textViewHeadline.SetText(item[ItemValue.KEY_HEADLINE], TextView.BufferType.Normal);
                    }
                



            return convertView;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {

            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.view_group_item_headline, null);
            }
            // An out-of-range group position is caught and logged, and the view is returned
            // without new text.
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
                    Log.Error("ExpandableAdapter", "No GroupViewItem");
                }



            return convertView;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Uses the same position-to-key lookup as GetChildView and returns the JavaDictionary
            // as the Java object.
            return dictGroups[lstGroupID[groupPosition]][childPosition];
        }

        /// <summary>
        /// The position is the id, so ids shift when items are inserted or removed; HasStableIds
        /// reports false to match.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Stays 0 when the lookup throws, so a bad group position shows as an empty group.
            int count = 0;
            try
            {
                count = dictGroups[lstGroupID[groupPosition]].Count;
            }
            catch (Exception ex)
            {
                Log.Error("ExpandableAdapter", "No Childs " + ex);
            }



            return count;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override int GetChildType(int groupPosition, int childPosition)
        {
            try
            {
                // The type is stored as a string under KEY_TYPE; for example "2" yields 2. A
                // missing key or non-numeric value falls through to type 0.
                return int.Parse(dictGroups[lstGroupID[groupPosition]][childPosition][ItemValue.KEY_TYPE]);
            }
            catch (Exception ex)
            {

            }
            return 0;
        }

        public override int ChildTypeCount
        {
            get
            {
                // Three view types, matching the values 0 to 2 that ItemValue's type strings "0",
                // "1" and "2" parse to.
                return 3;
            }
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return lstGroupID[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override int GroupCount
        {
            get
            {
                // Counts the dictionary rather than lstGroupID. The two agree as long as the
                // dictionary is only swapped through UpdateData.
                return dictGroups.Count;
            }
        }

        public override bool HasStableIds
        {
            get
            {
                return false;
            }
        }

    }
}
