/*
 * Downloads from the installer Uri, with an update type and a local file name.
 */
using System;

namespace ProductUpdater.Services
{
    public interface IUpdateDownloader
    {
        void Download(Uri onlineInstallerUrl, string updateType, string localName);
    }
}
