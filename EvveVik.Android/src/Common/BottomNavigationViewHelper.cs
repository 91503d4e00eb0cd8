/*
 * Declares an empty public class in the common namespace; it has no fields or methods, so it adds
 * no behavior of its own.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Google.Android.Material.BottomNavigation;
using static Android.Graphics.PorterDuff;
using static Android.Views.ViewGroup;

namespace EvveVik.Android.Common
{
    public class BottomNavigationViewHelper
    {
    }
}
