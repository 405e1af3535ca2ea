// Stand-in for the Android host (no Android SDK or device here): the activity, its attribute and bundle,
// and the resource id manager, with only the members the app calls.
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>No referenced library carries resources here, so there are no ids to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        public bool IsFinishing { get; private set; }

        /// <summary>What the phone calls to start the activity and to send it to the background.</summary>
        public void Create(OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void Pause() => OnPause();

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnPause()
        {
        }

        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
            IsFinishing = true;
            Console.WriteLine("activity finished");
        }

        public void FinishAffinity() => Finish();
    }
}
