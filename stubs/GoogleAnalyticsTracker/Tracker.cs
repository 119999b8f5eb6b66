// Stand-in for the GoogleAnalyticsTracker package, which is not served here. Analytics is an outside service
// and is not rebuilt: each hit is recorded with Trace (category "GoogleAnalyticsTracker") and nothing is sent.
using System.Diagnostics;
using System.Threading.Tasks;
using GoogleAnalyticsTracker.Core;

namespace GoogleAnalyticsTracker.Core
{
    /// <summary>What a hit came to: here it is recorded, never sent.</summary>
    public class TrackingResult
    {
        public string Url { get; set; }
        public bool Success { get; set; }
    }
}

namespace GoogleAnalyticsTracker.Simple
{
    public class SimpleTracker
    {
        private readonly string trackingAccount, trackingDomain;

        public SimpleTracker(string trackingAccount, string trackingDomain)
        {
            this.trackingAccount = trackingAccount;
            this.trackingDomain = trackingDomain;
        }

        public string UserID { get; set; }

        public Task<TrackingResult> TrackEventAsync(string category, string action, string label)
        {
            return Record(string.Format("event {0} / {1} / {2}", category, action, label));
        }

        public Task<TrackingResult> TrackScreenviewAsync(string appName, string appId, string appVersion, string user, string screen)
        {
            return Record(string.Format("screenview {0} ({1} {2}) {3}: {4}", appName, appId, appVersion, user, screen));
        }

        private Task<TrackingResult> Record(string hit)
        {
            string url = string.Format("{0}@{1} user {2}: {3}", trackingAccount, trackingDomain, UserID, hit);
            Trace.WriteLine(url, "GoogleAnalyticsTracker");
            return Task.FromResult(new TrackingResult { Url = url, Success = false });
        }
    }
}
