/*
 * Carries no data; its type alone identifies the event.
 */
using System;

namespace Monetization.Packs.Downloader
{
    public class OfferShownEventArgs : EventArgs
    {
    }
}
