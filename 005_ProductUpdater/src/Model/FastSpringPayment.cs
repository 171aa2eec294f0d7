using System;
using System.Text;
using Common.Tools;

namespace ProductUpdater.Model
{
    public class FastSpringPayment: IWebPayment
    {
        private double _price;
        private string _currencyCode;
        private string _userGuid;
        private string _urlEnd;
        private string _url = "https://sites.fastspring.com/obsania/product/";

        public FastSpringPayment(string urlEnd, double price)
        {
            _urlEnd = urlEnd;
            _price = price;
        }

        private string GenerateLink(double priceInDollars)
        {
            var price = Convert.ToInt32(Math.Round(Convert.ToDecimal(priceInDollars), 2) * 100);
            var builder = new StringBuilder(_url + _urlEnd);
            builder.Append("?");
            builder.Append("tags=total=" + price);
            return builder.ToString();
        }

        public string GenerateLink()
        {
            return GenerateLink(_price);
        }

        public void SetPaymentSessionGuid(Guid guid)
        {
        }

        public void SendAnalytics()
        {
        }
    }
}
