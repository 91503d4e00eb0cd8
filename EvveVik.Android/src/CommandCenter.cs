/*
 * Core MvvmCross application type that App hands to its setup.
 */
using MvvmCross.ViewModels;

namespace EvveVik.Android
{
    public class CommandCenter : MvxApplication
    {
        public override void Initialize()
        {
        }
    }
}
