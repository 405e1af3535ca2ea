// Stand-in for the Xam.Plugin.DeviceInfo package (not served here): only the member the app calls.
using System;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfo Current { get; } = new DeviceInfo();
    }

    public class DeviceInfo
    {
        /// <summary>This machine's name stands for the phone's device id.</summary>
        public string Id => Environment.MachineName;
    }
}
