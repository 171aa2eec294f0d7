/*
 * JSON message carrying an action name and a delay. Deserialization fails when the Action property
 * is absent or null.
 */
using Newtonsoft.Json;

namespace ProductUpdater.Model
{
    public class NotificationBetweenAppModel
    {
        [JsonProperty(PropertyName = "Action", Required = Required.Always)]
        public string Action { get; set; }
        [JsonProperty(PropertyName = "DelayTimeMilliseconds", Required = Required.AllowNull)]
        public double DelayTimeMilliseconds { get; set; }
    }
}
