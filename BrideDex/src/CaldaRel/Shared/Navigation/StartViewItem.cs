/*
 * Holds the title, image name, icon resource and view controller type for one start view entry.
 */
using System;

namespace CaldaRel.Shared.Navigation
{
    public class StartViewItem
    {
        public string Title;
        public string ImageName;
        public Type ViewController;
        public int IconResource;
    }
}
