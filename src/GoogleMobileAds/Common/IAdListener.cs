/*
 * Callbacks an ad fires through its lifecycle: loaded, failed with a message, opened, closing,
 * closed, left application.
 */
using System;

namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(String message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
