using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad failed event args.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AdFailedToLoadEventArgs"/> class.
        /// </summary>
        public AdFailedToLoadEventArgs()
        {
        }
        #endregion

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string Message { get; set; }
    }
}
