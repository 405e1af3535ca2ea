/*
 * Shows the school portal page inside a navigation page and hands the device id to it before the
 * page is built, then starts push notifications tied to that same id. Whenever the app goes to the
 * background, it asks a registered platform service to close the app.
 */
using Xamarin.Forms;
using Plugin.DeviceInfo;
using OneSignalSDK.Xamarin;

namespace Dratelor
{
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            InitializeComponent();

            // This runs before SchoolPage is created, so the static PlayerId is already set when
            // its navigation handler reads it.
            getID(CrossDeviceInfo.Current.Id, "");
            MainPage = new NavigationPage(new SchoolPage());

            OneSignal.Default.Initialize("YOUR_ONESIGNAL_APP_ID");
            OneSignal.Default.PromptForPushNotificationsWithUserResponse();
            OneSignal.Default.SetExternalUserId(CrossDeviceInfo.Current.Id);
        }

        void getID(string playerID, string pushToken)
        {
            SchoolPage.PlayerId = playerID;
        }

        protected override void OnStart()
        {
            
        }

        protected override void OnSleep()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var service = DependencyService.Get<ICloseApplication>();
                // When no ICloseApplication implementation is registered, Get returns null and
                // nothing happens.
                service?.closeApplication();
            });
        }

        protected override void OnResume()
        {
           
        }

        
    }
}
