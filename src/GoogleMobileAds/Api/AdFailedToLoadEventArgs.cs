using System;

namespace GoogleMobileAds.Api {
    /// Provides administrative information about the failure to load an ad.
    public class AdFailedToLoadEventArgs : EventArgs {
        /// Provides information about an ad load failure.
        public string Message {
            // Public setter, so the failure text is assigned after the object is created.
            get;
            set;
        }
    }
}
