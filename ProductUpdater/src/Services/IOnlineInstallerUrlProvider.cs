/*
 * Supplies the Uri of the online installer through one call.
 */
using System;

namespace ProductUpdater.Services
{
    public interface IOnlineInstallerUrlProvider
    {
        Uri GetOnlineInstallerUrl();
    }
}
