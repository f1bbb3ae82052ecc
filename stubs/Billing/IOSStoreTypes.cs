// Stand-in for the iOS StoreKit plugin types in the game's build. The game's build targets
// Android, so these exist only for its iOS handlers to compile: members they name, no behaviour.
using System.Collections.Generic;

public enum InAppPurchaseState
{
	Purchased,
	Restored,
	Deferred,
	Failed,
}

public class ISN_Error
{
	public int Code;
	public string Description;
}

public class ISN_Result
{
	public bool IsSucceeded;
	public ISN_Error Error;
}

public class IOSStoreKitResult : ISN_Result
{
	public InAppPurchaseState State;
	public string ProductIdentifier;
}

public class IOSStoreKitRestoreResult : ISN_Result
{
}

public class IOSStoreKitVerificationResponse
{
	public int status;
	public string receipt;
	public string productIdentifier;
}

public class IOSProductTemplate
{
	public string Id;
	public string DisplayName;
	public string Description;
	public float Price;
	public string LocalizedPrice;
	public string CurrencyCode;
}

public class ISN_Singleton<T> where T : class, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) instance = new T();
			return instance;
		}
	}
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

	public void VerifyLastPurchase(string url)
	{
	}
}
