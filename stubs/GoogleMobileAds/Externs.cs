// Stand-in for the Google Mobile Ads plugin's native iOS bridge (GoogleMobileAds.iOS.Externs): no
// native layer here, so a request handle leads to a NativeRequest holding what it was given.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GoogleMobileAds.iOS
{
    internal static class Externs
    {
        internal class NativeRequest
        {
            public List<string> Keywords = new List<string>();
            public List<string> TestDevices = new List<string>();
            public DateTime? Birthday;
            public int? Gender;
            public bool? ChildDirected;
            public Dictionary<string, string> Extras = new Dictionary<string, string>();
            public string RequestAgent;
        }

        /// <summary>What a request handle leads to.</summary>
        internal static NativeRequest Request(IntPtr request) => (NativeRequest)GCHandle.FromIntPtr(request).Target;

        /// <summary>
        /// Allocates an ordinary GCHandle to a new managed NativeRequest, which stays reachable
        /// until GCHandle.Free is called on it; the real plugin gets this handle from its native
        /// iOS layer instead.
        /// </summary>
        internal static IntPtr GADUCreateRequest() => GCHandle.ToIntPtr(GCHandle.Alloc(new NativeRequest()));

        internal static void GADUAddKeyword(IntPtr request, string keyword) => Request(request).Keywords.Add(keyword);

        internal static void GADUAddTestDevice(IntPtr request, string deviceId) => Request(request).TestDevices.Add(deviceId);

        internal static void GADUSetBirthday(IntPtr request, int year, int month, int day) => Request(request).Birthday = new DateTime(year, month, day);

        internal static void GADUSetGender(IntPtr request, int genderCode) => Request(request).Gender = genderCode;

        internal static void GADUTagForChildDirectedTreatment(IntPtr request, bool childDirectedTreatment) => Request(request).ChildDirected = childDirectedTreatment;

        internal static void GADUSetExtra(IntPtr request, string key, string value) => Request(request).Extras[key] = value;

        internal static void GADUSetRequestAgent(IntPtr request, string requestAgent) => Request(request).RequestAgent = requestAgent;
    }
}
