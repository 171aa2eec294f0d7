/*
 * Backs a tray offer for the mega pack, tied to the video converter product. Readiness depends on
 * that product being installed and on an in-memory hide flag. Whether the offer was shown is kept
 * as a flag under the product's HKCU key. Show, cross-close and click events go to analytics.
 * Accepting starts a web payment for a one-year mega pack at the price fetched at that moment,
 * with the given coupon.
 */
using System;
using Analytics;
using Common.Tools;
using Common.Tools.Web;
using Microsoft.Win32;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using ProductUpdater.Services;
using ProductUpdater.Tools;

namespace ProductUpdater.Model
{
    public class TrayMegaPackOfferModel
    {
        /// <summary>
        /// Value name under the product registry key, holding "1" or "0" through the registry
        /// helper.
        /// </summary>
        private string _alreadyDisplayedKeyName = "MegaPackOfferNotificationAlreadyDisplayed";
        private readonly IRegistryHelper _registryHelper;
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        private readonly IDravotoApplication _fvc;
        private readonly string _coupon;
        private readonly IPackTwoPricesProvider _megaPackPricesProvider;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// In memory only: every new instance starts allowed, and once NotificationHided is called
        /// IsReady stays false for this instance.
        /// </summary>
        private bool _isAllowedToShow = true;

        /// <summary>
        /// Same per-product key that DravotoApplication uses for its gift flag and popup time.
        /// </summary>
        private string RegistryPath => "Software\\Dravoto\\" + AppTypeExtension.GetString(_fvc.AppType);
       
        public TrayMegaPackOfferModel(IDravotoApplication fvc, IRegistryHelper registryHelper, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, 
            IPackTwoPricesProvider megaPackPricesProvider, IAnalytics analytics, string coupon)
        {
            // Only fvc and analytics are checked here; the remaining dependencies are stored as
            // given.
            _fvc = fvc ?? throw new ArgumentNullException("fvc");
            _analytics = analytics ?? throw new ArgumentNullException("analytics");
            _registryHelper = registryHelper;
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _megaPackPricesProvider = megaPackPricesProvider;
            _coupon = coupon;
        }

        /// <summary>
        /// IsInstalled is evaluated on each read, so readiness follows the current registry
        /// version.
        /// </summary>
        public bool IsReady => IsFvcInstalled() && _isAllowedToShow ;

        private bool IsFvcInstalled()
        {
            return _fvc.IsInstalled;
        }

        public DateTime FvcInstallationTimeStamp => _fvc.InstallationTimestamp;

        public bool AlreadyDisplayed
        {
            get
            {
                // Reads from HKCU, where WriteBool also writes, so a value set here reads back;
                // with the shown RegistryHelper only "1" reads as true.
                return _registryHelper.ReadBool(Registry.CurrentUser, RegistryPath, _alreadyDisplayedKeyName);
            }
            set
            {
                _registryHelper.WriteBool(value, RegistryPath, _alreadyDisplayedKeyName);
            }
        }

        /// <summary>
        /// Clears readiness only; it sends no analytics.
        /// </summary>
        public void NotificationHided()
        {
            _isAllowedToShow = false;
        }

        /// <summary>
        /// Sends analytics only; it does not clear readiness.
        /// </summary>
        public void NotificationHidedByCross()
        {
            _analytics.HandleEvent(new Analytics.Events.ProductUpdater.CloseByCrossPushOfferEvent());
        }

        public void Accept()
        {
            _analytics.HandleEvent(new Analytics.Events.ProductUpdater.ClickOnPushOfferEvent());
            // A fresh session id for each accept, so repeated clicks produce separate payment
            // sessions.
            var paymentSessionId = Guid.NewGuid();
            var fastSpringSystem = new FastSpringSystem(new AsyncExecutor(), new UrlOpener(), new ProductUpdaterFastSpringLinkGenerator(), _webPaymentAnalyticsSender);
            // The price is fetched at click time; the offer pairs it with the video converter
            // product, mega pack type, common offer type, USD and the coupon.
            var offer = new Offer(_megaPackPricesProvider.GetOneYearPrice(), Products.Vc, PackType.mega, OfferType.common, Currency.Usd, _coupon, 0d);
            var paymentInfo = new PaymentInfo(paymentSessionId, offer);
            fastSpringSystem.Pay(paymentInfo);
        }

        public void NotificationShown()
        {
            _analytics.HandleEvent(new Analytics.Events.ProductUpdater.ShowPushOfferEvent());
        }
    }
}
