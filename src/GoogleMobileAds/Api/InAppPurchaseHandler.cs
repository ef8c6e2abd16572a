using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Informs AdMob of the resolution of the purchase.
        /// </summary>
        /// <param name="resolution">The resolution type.</param>
        void RecordResolution(PurchaseResolutionType resolution);

        /// <summary>
        /// Gets the product ID associated with the purchase.
        /// </summary>
        string ProductId { get; }

    }

    /// <summary>
    /// Represents an interface for handling custom in app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the given purchase. If processing is not successful, the client is expected
        /// to inform the ICustomInAppPurchase about the failure using the RecordResolution method. If
        /// processing is successful the client is expected to inform the ICustomInAppPurchase with
        /// the RecordResolution method.
        /// </summary>
        /// <param name="purchase">The requested purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Represents an interface for handling non-developer specified in-app purchases. This
    /// is used when the developer does not specify a handling callback during the
    /// CreateInAppPurchaseAd call.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a successful purchase. Called when an ad triggers an in-app purchase
        /// and did not specify a callback for themselves.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Checks if the given SKU is a valid purchase for consumption within an app.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The base-64 encoded Android public key required for verification.
        /// </summary>
        string AndroidPublicKey { get; }

    }

    /// <summary>
    /// Represents the result of an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the purchase and records the result with AdMob.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product ID associated with the purchase.
        /// </summary>
        string ProductId { get; }

    }

    /// <summary>
    /// An enumerator the indicates the resolution state of the in app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Indicates that the purchase failed.
        /// </summary>
        Failure,

        /// <summary>
        /// Indicates that the purchase was successful.
        /// </summary>
        Success,

        /// <summary>
        /// Indicates that the purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Indicates that the product is invalid.
        /// </summary>
        InvalidProduct
    }
}
