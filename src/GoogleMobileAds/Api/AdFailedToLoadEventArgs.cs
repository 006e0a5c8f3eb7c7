/*
 * Event arguments holding the message of an ad that failed to load.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs: EventArgs
    {
        public AdFailedToLoadEventArgs() { }

        public string Message { get; set; }
    }
}
