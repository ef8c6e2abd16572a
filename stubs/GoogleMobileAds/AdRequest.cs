// Stand-in for the Google Mobile Ads plugin's request types (GoogleMobileAds.Api), with the members
// the plugin's pieces in src/ use. Built with the game, as it shares the plugin's Gender enum.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public List<string> Keywords { get; set; } = new List<string>();
        public List<string> TestDevices { get; set; } = new List<string>();
        public DateTime? Birthday { get; set; }
        public Gender? Gender { get; set; }
        public bool? TagForChildDirectedTreatment { get; set; }
        public Dictionary<string, string> Extras { get; set; } = new Dictionary<string, string>();
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
