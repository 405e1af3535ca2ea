// Stand-in for the OneSignalSDK.Xamarin push service (not served here): prints what it was told.
using System;

namespace OneSignalSDK.Xamarin
{
    public class OneSignal
    {
        public static OneSignal Default { get; } = new OneSignal();

        public void Initialize(string appId) => Console.WriteLine("push: initialised for " + appId);

        public void PromptForPushNotificationsWithUserResponse() => Console.WriteLine("push: asked to allow notifications");

        public void SetExternalUserId(string externalId) => Console.WriteLine("push: external user id " + externalId);
    }
}
