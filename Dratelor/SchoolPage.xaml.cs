/*
 * Hosts a web view of the school portal and steers its navigation. Document, report, receipt and
 * meeting links go to the system URI handler instead of the web view. A login is recognised from
 * student or dashboard URLs, and the page then loads a PlayerIdSave URL carrying the extracted id
 * and the PlayerId set at startup. The static IsLoggedIn flag is set on login, cleared on
 * Thanks.aspx, and while set it turns login pages into Thanks.aspx. The page also warns when
 * connectivity drops and routes the back button into web history.
 */
using System;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.DeviceInfo;

namespace Dratelor
{
    /// <summary>
    /// Looked up through DependencyService in App.OnSleep.
    /// </summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchoolPage : ContentPage
    {
        public static string PlayerId;
        /// <summary>
        /// 1 means a login URL has been seen; 0, the static default, means not logged in.
        /// </summary>
        public static Int32 IsLoggedIn;
        public static string FilePath;

        public static Action BackPressed;

       

        public SchoolPage()
        {
            InitializeComponent();
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
        }
        /// <summary>
        /// The plugin raises this on every connectivity change, but only a lost connection shows an
        /// alert.
        /// </summary>
        async void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (!e.IsConnected)
            {
                await DisplayAlert("Warning Message", "Please check your Internet connection", "OK");
                

            }
        }

        /// <summary>
        /// Runs before each web view load; setting e.Cancel stops that load. Every test is a
        /// case-sensitive substring match on the whole URL.
        /// </summary>
        protected void WebOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Checked before the login test, so the redirect below lands here and resets the flag:
            // Login.aspx while logged in loads Thanks.aspx, and that load sets IsLoggedIn to 0.
            if (e.Url.Contains("Thanks.aspx"))
            {
                IsLoggedIn = 0;
            }
            
            if (IsLoggedIn == 1)
            {

                if (e.Url.Contains("Login.aspx") || e.Url.Contains("StudentLogin.aspx"))
                {

                    Browser.Source = new Uri("https://school-portal.example/School/Student/Thanks.aspx");
                    e.Cancel = true;

                }
            }

           

            // Substring tests also catch longer extensions, so ".doc" already matches ".docx", and
            // a match anywhere in the query string counts.
            if (e.Url.Contains(".pdf") || e.Url.Contains(".xls") || e.Url.Contains(".xlsx") || e.Url.Contains(".doc") || e.Url.Contains(".docx") || e.Url.Contains(".jpg") || e.Url.Contains(".jpeg") || e.Url.Contains(".png") || e.Url.Contains(".gif") || e.Url.Contains(".ppt") || e.Url.Contains(".pptx"))
            {
                Device.OpenUri(new System.Uri(e.Url));
                e.Cancel = true;
                return;
            }

            // Report, meeting and receipt pages open outside the web view as well; each branch
            // returns, so the login checks below never see these URLs.
            if (e.Url.Contains("Report_ViewerStd.aspx"))
            {
                Device.OpenUri(new System.Uri(e.Url));
                e.Cancel = true;
                return;
            }

            if (e.Url.Contains("meet.google.com/"))
            {
                Device.OpenUri(new System.Uri(e.Url));
                e.Cancel = true;
                return;
            }

            if (e.Url.Contains("us02web.zoom.us/j/"))
            {
                Device.OpenUri(new System.Uri(e.Url));
                e.Cancel = true;
                return;
            }

            if (e.Url.Contains("FeeReceipt.aspx"))
            {
                Device.OpenUri(new System.Uri(e.Url));
                e.Cancel = true;
                return;
            }

            if (e.Url.Contains("ReceiptGenerate.aspx"))
            {
                Device.OpenUri(new System.Uri(e.Url));
                e.Cancel = true;
                return;
            }

            if (e.Url.Contains("StudentIndex.aspx?Stdregno="))
            {
                
                IsLoggedIn = 1;
                // Example: ".../Student/StudentIndex.aspx?Stdregno=123" becomes "123". Any other
                // host or extra query parameters stay in the string.
                string registrationNumber = e.Url.Replace("https://school-portal.example/School/Student/StudentIndex.aspx", "").Replace("?Stdregno=", "");
                if (registrationNumber != "")
                {

                    // A URL that Uri cannot parse throws here, and the exception is swallowed so
                    // navigation goes on.
                    try
                    {
                        string deviceId = "";
                        
                        // deviceId starts empty, so this branch always runs and PlayerId is the
                        // value sent.
                        if (deviceId == "")
                        {
                            deviceId = PlayerId;
                            // The PlayerIdSave load re-enters WebOnNavigating but matches none of
                            // the branches, because its query uses a lowercase "stdregno".
                            Browser.Source = new Uri("https://school-portal.example/School/Student/PlayerIdSave.aspx?stdregno=" + registrationNumber + "&playerId=" + deviceId);
                        }


                    }
                    catch (Exception)
                    {
                    }
                }
                
            }

            else if (e.Url.Contains("DashBoard.aspx?Id="))
            {
               
                IsLoggedIn = 1;
                // Example: ".../DashBoard.aspx?Id=42" yields "42".
                string id = e.Url.Replace("https://school-portal.example/School/PageContent/DashBoard.aspx", "").Replace("?Id=", "");
                

                if (id != "")
                {

                    try
                    {
                        string deviceId = "";

                        // This load carries an empty playerId. Since deviceId is still empty, the
                        // block below replaces it with one carrying PlayerId.
                        Browser.Source = new Uri("https://school-portal.example/School/PageContent/PlayerIdSave.aspx?Id=" + id + "&playerId=" + deviceId);

                        

                        if (deviceId == "")
                        {
                            deviceId = PlayerId;
                            Browser.Source = new Uri("https://school-portal.example/School/PageContent/PlayerIdSave.aspx?Id=" + id + "&playerId=" + deviceId);
                           
                           

                        }

                        


                    }
                    catch (Exception)
                    {
                    }
                }

            }
        }

        /// <summary>
        /// Returns true to consume the press while web history exists; otherwise returns false so
        /// the platform's default back handling runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {

            if (Browser.CanGoBack)
            {
                
                Browser.GoBack();
                return true;
            }
            base.OnBackButtonPressed();
            return false;           
        }
    }
}
