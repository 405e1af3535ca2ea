// Stand-in for Xamarin.Forms' Android platform: Forms.Init's services, alerts, and the web view's renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Activity Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alert) =>
            {
                // Alerts are printed and answered at once with false (cancel), unlike
                // Xamarin.Forms, which shows a dialog and waits for the user.
                Console.WriteLine($"alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
                alert.SetResult(false);
            });
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// The action runs at once on the calling thread, whereas Xamarin.Forms posts it to the
            /// Android main thread.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            /// <summary>
            /// Only prints the URI, whereas Xamarin.Forms starts an Android activity to view it.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine("opened outside the app: " + uri);
            /// <summary>
            /// Tickers, timers, hashes, named sizes and colors, URI streams, storage and native
            /// sizing all throw here, unlike Xamarin.Forms, which provides them.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
            public Color GetNamedColor(string name) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        readonly Stack<string> _history = new Stack<string>();
        Application _application;
        WebView _webView;

        protected void LoadApplication(Application application)
        {
            _application = application;
            foreach (var page in application.Descendants().OfType<Page>())
                page.IsPlatformEnabled = true;
            _webView = application.Descendants().OfType<WebView>().First();
            _webView.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName)
                    Open(((UrlWebViewSource)_webView.Source).Url);
            };
            ((IWebViewController)_webView).GoBackRequested += (sender, e) =>
            {
                _history.Pop();
                Open(_history.Pop());
            };
            Open(((UrlWebViewSource)_webView.Source).Url);
            application.SendStart();
        }

        /// <summary>Loads a URL as the web view does for a new Source or a tapped link.</summary>
        public void Open(string url)
        {
            var source = _webView.Source;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            ((IWebViewController)_webView).SendNavigating(navigating);
            if (navigating.Cancel || _webView.Source != source)
                return;
            _history.Push(url);
            ((IWebViewController)_webView).CanGoBack = _history.Count > 1;
            Console.WriteLine("loaded " + url);
        }

        protected override void OnPause()
        {
            base.OnPause();
            _application.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (!_application.MainPage.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }
}
