/*
 * Lets shared code close the app through DependencyService by finishing the Forms activity and the
 * activities below it.
 */
using Android.App;
using Xamarin.Forms;

[assembly: Dependency(typeof(Dratelor.Droid.CloseApplication))]

namespace Dratelor.Droid
{
    public class CloseApplication : ICloseApplication
    {
        public void closeApplication()
        {
            ((Activity)Forms.Context).FinishAffinity();
        }
    }
}
