/*
 * Holds request data: a URL and user agent, plus a cookie for HTTP video.
 */
using System; 

namespace CaptureLib
{
    public abstract class Info{
        public String url;
        public string UserAgent;
    }

    public class HttpVideoInfo : Info
    {
        public string cookie;
    }

    public class HtmlInfo : Info
    {
    }
    
}
