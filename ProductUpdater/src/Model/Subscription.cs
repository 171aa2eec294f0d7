/*
 * JSON shape of a subscription record, mapped from camel-case property names: its status, whether
 * the user cancelled it, the product name, the purchase time and the expiration date.
 */
using System;
using Newtonsoft.Json;

namespace ProductUpdater.Model
{
    public class Subscription
    {
        [JsonProperty(PropertyName = "status")]
        public SubscriptionStatuses Status { get; set; }
        [JsonProperty(PropertyName = "isCanceledByUser")]
        public bool IsCanceledByUser { get; set; }
        [JsonProperty(PropertyName = "product")]
        public string Product { get; set; }
        [JsonProperty(PropertyName = "purchaseDateTime")]
        public DateTime PurchaseDateTime { get; set; }
        [JsonProperty(PropertyName = "expirationDate")]
        public DateTime ExpirationDate { get; set; }
    }
}
