/*
 * Links iOS in-app purchases to game rewards. On Start it registers product ids and store event
 * listeners with IOSInAppPurchaseManager, guarded by the static isFirstLoad, and then loads the
 * store. Product ids come from iOSSystemManager for each ProductType. The same lookup serves both
 * registration and matching a bought product back to its reward. PurchaseProduct shows the loading
 * panel, and the bought, failed and restore-failed handlers hide it again.
 */
using UnityEngine;

public class AppStorePayManager : SingletonMonoBehaviour<AppStorePayManager> {

	public enum ProductType
	{
		Money = 0,
		Diamond,
		Tank,
		Diamond30,
		Diamond60,
	}


	/// <summary>
	/// Static, so the value is shared by every instance; it is set after the first registration so
	/// later Starts do not add the listeners again.
	/// </summary>
	public static bool isFirstLoad = false;

	public static bool IsUseWX()
	{
		return false;
	}

	public static bool IsOnLine()
	{
		// True only when the ad manager instance exists, its interface object is non-null and the
		// review status field equals exactly 1; any missing link gives false.
		if(AdManager.Instance && AdManager.Instance.m_hlInterface != null && AdManager.Instance.m_hlInterface.market_reviwed_status == 1)
		{
			return true;
		}
		return false;
	}

	public static string GetProductID(ProductType productType)
	{
		// Gives string.Empty instead of throwing when the system manager is not created yet.
		if(iOSSystemManager.instance == null)
		{
			return string.Empty;
		}
		// The enum's integer value is what gets passed, so Money=0, Diamond=1, Tank=2,
		// Diamond30=3, Diamond60=4 must stay in step with what GetProductId expects.
		string _p = iOSSystemManager.instance.GetProductId((int)productType);
		return _p;
	}

	// Use this for initialization
	void Start () {
		iOSInit();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void iOSInit()
	{
		Debug.Log("iOSInit");
		
		if(!isFirstLoad)
		{
			Debug.Log("add iap event");
			// Only Money, Diamond and Tank are registered with the store; Diamond30 and Diamond60
			// appear only in the WX branch of PurchaseProduct.
			IOSInAppPurchaseManager.instance.addProductId(GetProductID(ProductType.Money));
			IOSInAppPurchaseManager.instance.addProductId(GetProductID(ProductType.Diamond));
			IOSInAppPurchaseManager.instance.addProductId(GetProductID(ProductType.Tank));
			
			//add our event listeners
			IOSInAppPurchaseManager.instance.addEventListener("product_bought",      			  				new DataEventHandlerFunction(onProductBought));
			IOSInAppPurchaseManager.instance.addEventListener("transaction_failed",      			  				new DataEventHandlerFunction(onTransactionFailed));
			IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_failed", 		          				new EventHandlerFunction(onRestoreTransactionFailed));
			IOSInAppPurchaseManager.instance.addEventListener("verification_response",      			  				new DataEventHandlerFunction(onVerificationResponce));
	        IOSInAppPurchaseManager.instance.addEventListener("store_kit_initialized",          			  				new EventHandlerFunction(OnStoreKitInited));
			isFirstLoad = true;
		}
		// Runs on every Start, even when the registration above was skipped.
		IOSInAppPurchaseManager.instance.loadStore();
	}

	public void PurchaseProduct(ProductType productType)
	{
		if(IsUseWX())
		{
			if(productType == ProductType.Money)
			{
				WechatManager.WXPay(6,"Money","VS Money");
			}
			else if(productType == ProductType.Diamond)
			{
				WechatManager.WXPay(6,"Diamond","VS Diamond6");
			}
			else if(productType == ProductType.Diamond30)
			{
				WechatManager.WXPay(30,"Diamond30","VS Diamond30");
			}
			else if(productType == ProductType.Diamond60)
			{
				WechatManager.WXPay(60,"Diamond60","VS Diamond60");
			}
			else if(productType == ProductType.Tank)
			{
				WechatManager.WXPay(6,"Tank","VS Tank");
			}
		}
		else
		{
			string _iap = GetProductID(productType);
			Debug.Log("purchase :" + _iap);
		}
		// Shown after either branch; it stays up until one of the handlers below hides it.
		if(NewUIManager.Instance)
		{
			NewUIManager.Instance.loadingPanel.Show();
		}
	}

	//event handlers
	void onProductBought (CEvent e) {
		
		IOSStoreKitResponse  res = e.data as IOSStoreKitResponse ;
		Debug.Log("STORE KIT GOT BUY: " + res.productIdentifier);  
		Debug.Log("RECIPT: " + res.receipt);
		
		string _sID = res.productIdentifier;

		// These are separate ifs rather than else-ifs, so the success popup and panel hide below
		// run whichever id arrived, matched or not.
		if(_sID == GetProductID(ProductType.Money))
		{
			PlayerManager.AddMoney(20000);
			Umeng.Analytics.Event("BuyProduct","Money");
		}
		if(_sID == GetProductID(ProductType.Diamond))
		{
			// Money goes through AddMoney (20000 per purchase), while diamonds are added to the
			// property directly (30 per purchase).
			PlayerManager.Diamond += 30;
			Umeng.Analytics.Event("BuyProduct","Diamond");
		}
		if(_sID == GetProductID(ProductType.Tank))
		{
			NewUIManager.Instance.tankSelectPanel.GetPayTank();
			Umeng.Analytics.Event("BuyProduct","Tank");
		}
		WarningPopUp.Create(Localization.Get("恭喜购买成功"));
		if(NewUIManager.Instance)
		{
			NewUIManager.Instance.loadingPanel.Hide();
		}
	}
	
	static void onRestoreTransactionFailed () {
		WarningPopUp.Create("网络连接失败");
		if(NewUIManager.Instance)
		{
			NewUIManager.Instance.loadingPanel.Hide();
		}
	}
	
	static void onTransactionFailed (CEvent e) {
		IOSStoreKitResponse  res = e.data as IOSStoreKitResponse ;
		if(NewUIManager.Instance)
		{
			NewUIManager.Instance.loadingPanel.Hide();
		}
	}
	
	static void onVerificationResponce(CEvent e) {
		IOSStoreKitVerificationResponse responce = e.data as IOSStoreKitVerificationResponse;
	}
	
	static void OnStoreKitInited() {
		// The handler removes itself, so only the first init event reaches it.
		IOSInAppPurchaseManager.instance.removeEventListener("store_kit_initialized", new EventHandlerFunction(OnStoreKitInited));
	}
}
