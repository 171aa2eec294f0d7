/*
 * Downloads an installer to the temp folder in the background and starts it with an update-type
 * argument once the download succeeds. The completion handler reads the path and argument stored
 * by the most recent Download call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace ProductUpdater.Services
{
    public class UpdateDownloader : IUpdateDownloader
    {
        private string _localName;
        private const string UpdateKey = "/UpdateType=";
        private string _updateType;

        public void Download(Uri onlineInstallerUrl, string updateType, string localName = "online_installer")
        {
            _localName = Path.Combine(Path.GetTempPath(), localName) + ".exe";
            // An update type of X produces the argument "/UpdateType=X".
            _updateType = UpdateKey + updateType;

            var webClient = new WebClient();
            webClient.DownloadFileCompleted += DownloadFileCompleted;
            webClient.DownloadFileAsync(onlineInstallerUrl, _localName);
        }

        private void DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // Cancelled or failed downloads start nothing; the client is disposed first in every
            // case.
            if (e.Cancelled || e.Error != null)
                return;

            Process.Start(_localName, _updateType);
        }
    }
}
