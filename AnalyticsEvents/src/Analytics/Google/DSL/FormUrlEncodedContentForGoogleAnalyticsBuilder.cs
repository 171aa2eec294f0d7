/*
 * Collects event fields through chained setters and turns them into a form-encoded body through an
 * implicit conversion to FormUrlEncodedContent. Text fields are cut on the way in to fit a UTF-8
 * byte limit. Setters may be called in any order, and the last call wins. The conversion always
 * emits version 1, hit type event, tracking id, client id, category and action, even if some were
 * never set. It then adds the label, numbered custom dimensions and session control only when they
 * are non-null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;


namespace Analytics.Google.DSL
{
    internal class FormUrlEncodedContentForGoogleAnalyticsBuilder
    {
        private string _trackingId;
        private string _clientId;
        private string _category;
        private string _action;
        private string _label;
        private IList<string> _customDimensions;
        private string _sessionControl;

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithTrackingId(string trackingId)
        {
            _trackingId = trackingId;
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithClientId(string clientId)
        {
            _clientId = clientId;
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCategory(string category)
        {
            _category = TrimStringToFitUtf8BytesLength(category, 150);
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithAction(string action)
        {
            _action = TrimStringToFitUtf8BytesLength(action, 500);
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithLabel(string label)
        {
            _label = TrimStringToFitUtf8BytesLength(label, 500);
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCustomDimensions(IList<string> customDimensions)
        {
            // The list is copied, so later changes to the caller's list do not reach the body; a
            // null list leaves the dimensions out.
            _customDimensions = customDimensions?.Select(cd => TrimStringToFitUtf8BytesLength(cd, 500))
                .ToList();
            return this;
        }

        public FormUrlEncodedContentForGoogleAnalyticsBuilder WithSessionControl(string sessionControl)
        {
            _sessionControl = sessionControl;
            return this;
        }

        /// <summary>
        /// Length is a UTF-8 byte count, not a char count. For example, 100 two-byte chars (200
        /// bytes) with a limit of 150 are cut back one char at a time to 75 chars, which is 150
        /// bytes.
        /// </summary>
        private string TrimStringToFitUtf8BytesLength(string source, int length)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            var charArray = source.ToCharArray();

            var newSize = charArray.Length;
           
            if (Encoding.UTF8.GetByteCount(charArray, 0, newSize) <= length)
            {
                return source;
            }

            // Stops at the first prefix that fits; a zero-length prefix always fits, so the loop
            // ends.
            do { } while (Encoding.UTF8.GetByteCount(charArray, 0, --newSize) > length);

            return new string(charArray, 0, newSize);
        }

        public static implicit operator FormUrlEncodedContent(FormUrlEncodedContentForGoogleAnalyticsBuilder builder)
        {
            var content = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", "1"),
                new KeyValuePair<string, string>("t", "event"),
                new KeyValuePair<string, string>("tid", builder._trackingId),
                new KeyValuePair<string, string>("cid", builder._clientId),
                new KeyValuePair<string, string>("ec", builder._category),
                new KeyValuePair<string, string>("ea", builder._action)
            };
            if (builder._label != null)
            {
                content.Add(new KeyValuePair<string, string>("el", builder._label));
            }

            if (builder._customDimensions != null)
            {
                // Numbering starts at 1 on each conversion and advances as AddRange enumerates, so
                // [a, b] becomes cd1=a and cd2=b.
                var i = 1;
                content.AddRange(builder._customDimensions.Select(customDimension =>
                    new KeyValuePair<string, string>(string.Format("cd{0}", i++), customDimension)));
            }

            if (builder._sessionControl != null)
            {
                content.Add(new KeyValuePair<string, string>("sc", builder._sessionControl));
            }

            return new FormUrlEncodedContent(content);
        }
    }
}
