/*
 * This is the launcher activity that hosts the shared App. Forms.Init must run before App is
 * constructed and loaded, because Xamarin.Forms requires its platform set up first.
 */
using Android.App;
using Android.OS;

namespace Dratelor.Droid
{
    [Activity(Label = "Dratelor", MainLauncher = true)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
