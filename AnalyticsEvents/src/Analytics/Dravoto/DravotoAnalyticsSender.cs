/*
 * Maps three event types onto a JSON payload and posts it to the URL given at construction,
 * without waiting for the reply. Send picks the event_type string and the payload and builds the
 * event with the stored user id. It then hands the event to SendDravotoAnalyticsEvent, which posts
 * only if the properties allowed sending when the sender was built.
 */
using Analytics.Events.FVC;
using Analytics.Events.FVD;
using System.Net.Http;
using System.Threading.Tasks;

namespace Analytics.Dravoto
{
    public class DravotoAnalyticsSender : IAnalyticsSender
    {
        private readonly HttpClient _httpClient;
        private readonly string _backendUrl;
        private readonly string _userId;
        private readonly bool _isAllowedSendToServer;

        public DravotoAnalyticsSender(HttpClient httpClient, string backendUrl, string userId, AnalyticsProperties.AnalyticsProperties analyticProperties)
        {
            _httpClient = httpClient;
            _backendUrl = backendUrl;
            _userId = userId;
            _isAllowedSendToServer = analyticProperties.AllowedSendToServer;
        }

        /// <summary>
        /// Returns false only for event types it does not map; a mapped event returns true even
        /// when posting is turned off.
        /// </summary>
        public bool Send(IEvent @event)
        {
            switch (@event)
            {
                case ConvertWithFileEvent e:
                    SendDravotoAnalyticsEvent(new DravotoAnalyticsEvent(_userId, "convert_with", e.MediaDescription));
                    break;
                case OpenWithFileEvent o:
                    SendDravotoAnalyticsEvent(new DravotoAnalyticsEvent(_userId, "open_with", o.MediaDescription));
                    break;
                case PasteUrlEvent p:
                    SendDravotoAnalyticsEvent(new DravotoAnalyticsEvent(_userId, "paste_url", p.Url));
                    break;
                default:
                    return false;
            }
            return true;
        }

        private void SendDravotoAnalyticsEvent(DravotoAnalyticsEvent @event)
        {
            if(_isAllowedSendToServer)
            { 
                var content = new StringContent(@event.ToJson());
                // The post is not awaited. The continuation disposes the request body whatever the
                // outcome, and disposes the response only when the request completed.
                _httpClient.PostAsync(_backendUrl, content).ContinueWith(task => { content.Dispose(); if (task.Status == TaskStatus.RanToCompletion) task.Result.Dispose(); });
            }
        }
    }
}
