using System.Diagnostics;

namespace ProductUpdater.Tools
{
    /// <summary>
    /// Opens a link in the user's default browser.
    /// </summary>
    public class UrlOpener
    {
        public void Open(string url)
        {
            Process.Start(url);
        }
    }
}
