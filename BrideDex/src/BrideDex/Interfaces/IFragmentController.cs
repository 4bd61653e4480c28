/*
 * Contract by which a fragment tells its controller, by tag, that it has been detached or has
 * completed its work.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrideDex.Fragments;

namespace BrideDex.Interfaces
{
    public interface IFragmentController
    {
        void OnFragmentDetached(string fragmentTag, BaseFragment fragment);
        void OnFragmentCompleted(string fragmentTag, BaseFragment fragment);

    }
}
