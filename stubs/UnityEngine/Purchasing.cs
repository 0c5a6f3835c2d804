// Stand-in for Unity IAP: the declarations that IApp_StoreManager names, nothing more. There is
// no store and nothing here buys anything.
namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
	}

	public interface IStoreController
	{
	}

	public interface IExtensionProvider
	{
	}

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public class Product
	{
	}

	public class PurchaseEventArgs
	{
	}
}
