/*
 * Loads the shop's grades and products from the API, registers the products with Unity IAP, and
 * turns a finished store purchase into a child-account create or renew request. GetShopProducts
 * acts only after a locale change has been seen: it clears the cached lists, opens a HUD
 * transaction and fetches the catalogue. OnShopProductsApiSuccess fills the lists and starts store
 * initialization, with a timer that closes the same transaction if neither store callback arrives
 * first. OnInitialized copies localized prices into the ProductInfo objects and maps each product
 * id to its name. BuySubscription and RenewSubscription store the child and a renew flag, which
 * ProcessPurchase later reads to choose the request sent to IChildAccountManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using UnityEngine.Purchasing;
using Timer = System.Timers.Timer;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;
using Fenremex.App;
using Fenremex.Core.i18n;
using Fenremex.App.User;

namespace Fenremex.App.IAP
{
	public class ExternalShopManager : IStoreListener, IExternalShopManager
    {
        private static SmartLogger logger = SmartLogger.GetLogger<ExternalShopManager>();
        /// <summary>
        /// Null until OnInitialized runs; a purchase attempted before then throws inside
        /// BuyProductWithID's try block and is only logged.
        /// </summary>
        private IStoreController _storeController;
        private Bus _bus;
        /// <summary>
        /// Starts false, so GetShopProducts does nothing until WhenLocaleChanged has received at
        /// least one locale update.
        /// </summary>
        private bool localeChanged = false;

        private List<GradeInfo> _gradesInfo = new List<GradeInfo>();
        private List<ProductInfo> _productInfos = new List<ProductInfo>();
        /// <summary>
        /// Both set by BuySubscription or RenewSubscription, and read only when the store later
        /// reports the purchase through ProcessPurchase.
        /// </summary>
        private ChildUser _childUser = null;
        private bool _isRenew = false;

        IApiService _apiService;
        IChildAccountManager _childAccountManager;
        ScreenHUD screenHUD;

        /// <summary>
        /// StartTimer replaces this instance with a new Timer; the callbacks stop whichever timer
        /// the field holds at that moment.
        /// </summary>
        private Timer _timer = new Timer();   
        /// <summary>
        /// Filled in OnInitialized; keys are store product ids, and values are the catalogue names
        /// that are sent as "subscription" in the child form.
        /// </summary>
        private Dictionary<string, string> _productIdToNameMap = new Dictionary<string, string>();
     
        [Inject]
        public ExternalShopManager(Bus bus, [Inject("SafeBasicAuth")] IApiService apiService, IChildAccountManager childAccountManager, ScreenHUD screenHUD)
        {
            _bus = bus;
            _apiService = apiService;
            _childAccountManager = childAccountManager;
            this.screenHUD = screenHUD;
            
            bus.Register(this);
        }

        #region IStoreListener Implementation
        
        /// <summary>
        /// Runs once the store has answered. It stops the timeout timer, stores each store
        /// product's localized price string on the matching ProductInfo and records that product's
        /// name. It then publishes model_Shop_Updated and ends the transaction that GetShopProducts
        /// opened.
        /// </summary>
        void IStoreListener.OnInitialized (IStoreController controller, IExtensionProvider extenstions)
        {
            logger.Debug("------------ OnInitialized");
            _timer.Stop();

            _storeController = controller;

            // set the current prices for the products
            foreach (Product storeProduct in _storeController.products.all)
            {
                // ProductInfo is a class, so Find returns the same object held in _productInfos,
                // and setting price updates the list that GetProductDetails returns.
                ProductInfo p = _productInfos.Find(delegate(ProductInfo p1) { return p1.product_id ==storeProduct.definition.id; });
                p.price = storeProduct.metadata.localizedPriceString;
                _productIdToNameMap.Add(storeProduct.definition.id, p.name);
            }

            logger.Debug("ExternalShopManager is ready");

			_bus.Publish(IAPSignals.model_Shop_Updated, true);
           
            screenHUD.EndTransaction("08534f33c201a45017b502e90a800f1b708ebcb3");
        }
        
        /// <summary>
        /// Closes the loading transaction without setting any prices, so the name map stays empty
        /// after the clear in GetShopProducts.
        /// </summary>
        void IStoreListener.OnInitializeFailed (InitializationFailureReason error)
        {
            logger.Debug("------------ OnInitializeFailed: {0}", error);

            _timer.Stop();

            screenHUD.EndTransaction("08534f33c201a45017b502e90a800f1b708ebcb3");
        }

        /// <summary>
        /// Unity IAP calls this when a purchase succeeds, and _isRenew from the last Buy or Renew
        /// call picks the request. Returning Complete at once tells the store the purchase is
        /// finished without waiting for the server reply.
        /// </summary>
        PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs args)
        {
            ProductDefinition definition = args.purchasedProduct.definition;
            logger.Debug("ProcessPurchase: PASS. Product: '{0}'", definition.id);

            if (_isRenew)
            {
                RenewChildAccount(args.purchasedProduct);
            }
            else
            {
                RegisterChildAccount(args.purchasedProduct);
            }

            return PurchaseProcessingResult.Complete;
        }
        
        /// <summary>
        /// Ends the purchase transaction with the same key that BuyProductWithID uses when a
        /// product can't be bought.
        /// </summary>
        void IStoreListener.OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
        {
            logger.Debug("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason);

            screenHUD.EndTransaction("5ea7c8c5ba0529c5add5c0abf14cf9ca");
        }

        #endregion

        /// <summary>
        /// Only sets the flag; the catalogue is reloaded the next time GetShopProducts is called.
        /// </summary>
        [Subscribe("model://current/locale")]
        public void WhenLocaleChanged(FenremexLocale locale)
        {
            this.localeChanged = true;
        }

        #region IExternalShopManager Implementation.
        
        /// <summary>
        /// Both getters return the live lists, which a later GetShopProducts clears and refills in
        /// place.
        /// </summary>
        public List<ProductInfo> GetProductDetails()
        {
            return _productInfos;
        }

        public List<GradeInfo> GetGradesInfo()
        {
            return _gradesInfo;
        }

        public void BuySubscription(ProductInfo productInfo, ChildUser childUser)
        {
            _isRenew = false;
            _childUser = childUser;

            BuyProductWithID(productInfo.product_id);
        }

        public void RenewSubscription(ProductInfo productInfo, ChildUser childUser)
        {
            _isRenew = true;
            _childUser = childUser;

            BuyProductWithID(productInfo.product_id);
        }
        
        /// <summary>
        /// Reloads at most once per locale change, because the flag is reset before the request;
        /// calls with no new locale return at once. No error callback is given, so only
        /// OnShopProductsApiSuccess can follow the request.
        /// </summary>
        public void GetShopProducts()
        {
            if (this.localeChanged == false) return;

            this.localeChanged = false;

            // Cleared first so that the fill that follows, and the Add calls in OnInitialized,
            // start from empty collections.
            _productInfos.Clear();
            _productIdToNameMap.Clear();
            _gradesInfo.Clear();

            screenHUD.BeginTransaction("08534f33c201a45017b502e90a800f1b708ebcb3");
            _apiService.GET("/v1/play-store-shop-release1",  OnShopProductsApiSuccess, null);
        }
        
        /// <summary>
        /// Returns without filling anything or starting the store unless the reply has a "grades"
        /// key; "products" is then read as an array as well. Each entry is deserialized and
        /// appended, and the store is initialized with the new product list.
        /// </summary>
        public void OnShopProductsApiSuccess(JsonObject jsonObject)
        {
            logger.Debug("------------ OnShopProductsApiSuccess with object: {0}", jsonObject.ToString());

            if (!jsonObject.ContainsKey("grades"))
                return;

            JsonArray gradesList = (JsonArray) jsonObject["grades"];
            JsonArray productsList = (JsonArray) jsonObject["products"];

            for (int i = 0; i < gradesList.Count; i++)
            {
                GradeInfo gradeInfo = SimpleJson.SimpleJSON.DeserializeObject<GradeInfo>((JsonObject)gradesList[i]);
                _gradesInfo.Add(gradeInfo);
            }

            for (int i = 0; i < productsList.Count; i++)
            {
                ProductInfo productInfo = SimpleJson.SimpleJSON.DeserializeObject<ProductInfo>((JsonObject)productsList[i]);
                _productInfos.Add(productInfo);
            }

            InitializePurchasing();
        }

        #endregion

        /// <summary>
        /// Registers every loaded product id as Consumable, starts the timeout timer, and begins
        /// initialization, whose result arrives in OnInitialized or OnInitializeFailed.
        /// </summary>
        private void InitializePurchasing()
        {
            logger.Debug("------------ InitializePurchasing");

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            for (int i = 0; i < _productInfos.Count; i++)
            {
                ProductInfo productInfo = _productInfos[i];
                builder.AddProduct(productInfo.product_id, UnityEngine.Purchasing.ProductType.Consumable);
            }

            // Wait 1 seconds, 3 times at most
            StartTimer(1 * 1000, 3);

            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Starts a purchase only if the store knows the id and marks it available to purchase;
        /// otherwise it ends the purchase transaction. Any exception thrown here is caught and
        /// logged.
        /// </summary>
        private void BuyProductWithID(string productId)
        {
            try
            {
                Product product = _storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    logger.Debug("Purchasing product asychronously: '{0}'", product.definition.id);
                    _storeController.InitiatePurchase(product);
                }
                else
                {
                    logger.Debug("BuyProductWithID: FAIL. Not purchasing product, not found or not available for purchase");
                    screenHUD.EndTransaction("5ea7c8c5ba0529c5add5c0abf14cf9ca");
                }
            }
            catch (Exception e)
            {
                logger.Debug("BuyProductWithID: FAIL. Exception during purchase. " + e);
            }
        }

        /// <summary>
        /// Ends the purchase transaction first, then builds the form with an empty child id, the
        /// child's name and grade, the subscription name looked up by product id, and the store's
        /// transaction id and receipt.
        /// </summary>
        private void RegisterChildAccount(Product product)
        {  
            screenHUD.EndTransaction("5ea7c8c5ba0529c5add5c0abf14cf9ca");

            ChildAccountFormData childAccountFormData = new ChildAccountFormData(
                string.Empty,
                _childUser.display_name,
                _childUser.grade_id.ToString(),
                _productIdToNameMap[product.definition.id],
                product.transactionID,
                "play_store",
                product.receipt
            );
              
            _childAccountManager.CreateChild(childAccountFormData);
        }

        /// <summary>
        /// Builds the same form as registration, but with the existing child's id so that
        /// ChildAccountManager sends a renew request.
        /// </summary>
        private void RenewChildAccount(Product product)
        {            
            ChildAccountFormData childAccountFormData = new ChildAccountFormData(
                _childUser.id,
                _childUser.display_name,
                _childUser.grade_id.ToString(),
                _productIdToNameMap[product.definition.id],
                product.transactionID,
                "play_store",
                product.receipt
            );
              
            _childAccountManager.RenewChild(childAccountFormData);
        }

        /// <summary>
        /// Each tick logs the remaining count and then decrements it; when the count reaches zero,
        /// the loading transaction ends and the timer stops. With 1000 ms and 3, the ticks at 1 s
        /// and 2 s log 3 and 2, and the tick at 3 s logs 1 and closes the transaction.
        /// </summary>
        private void StartTimer(double interval = 1 * 1000, int iterations = 3)
        {
            // The lambda captures iterations, so each new timer keeps its own countdown, and the
            // field now points at this timer for later Stop calls.
            _timer = new Timer();
            _timer.Elapsed += new ElapsedEventHandler((sender, e) => { 
                logger.Debug("--------- Interval elapsed. {0} iterations remaining", iterations);
                if (--iterations <= 0)
                {
                    screenHUD.EndTransaction("08534f33c201a45017b502e90a800f1b708ebcb3");
                    _timer.Stop();
                }
            } );

            _timer.Interval = (double) interval;
            _timer.Enabled = true;
        }
	}
}
