// Stand-in for Android.Views and Android.Widget: a view with its visibility, and the layout that holds
// the ad panel. The ad service is a plain view that the game shows and hides; nothing is drawn.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View
    {
        public Context Context { get; private set; }
        public ViewStates Visibility { get; set; }

        public View(Context context)
        {
            Context = context;
        }
    }

    public class ViewGroup : View
    {
        List<View> FChildren = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            FChildren.Add(child);
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }
}
