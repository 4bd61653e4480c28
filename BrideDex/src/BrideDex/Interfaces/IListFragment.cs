/*
 * Contract for list fragments to report their position and an identifying string.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrideDex.Data;
using BrideDex.Fragments;
using Java.Lang;

namespace BrideDex.Interfaces
{
    public interface IListFragment
    {
        int GetPosition();
        string GetFragmentId();
    }
}
