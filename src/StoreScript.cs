/*
 * Runs the coin store screen. It starts Google Play in-app billing, draws four coin packs and an
 * optional unlock-all button with IMGUI, and saves rewards in PlayerPrefs. Billing callbacks are
 * subscribed in OnEnable and removed in OnDisable. A coin pack is consumed after purchase, and
 * coins are added only when consumption succeeds, using the amounts in table. unlock_all is never
 * consumed; instead it sets level and car flags, and the inventory query at start reapplies it and
 * consumes any packs still owned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreScript : MonoBehaviour {
	private int totalCash;
	private int totalCoins;
	/// <summary>
	/// Maps product ids to coin amounts. unlock_all holds -1 because it grants no coins and is only
	/// checked for membership.
	/// </summary>
	private Hashtable table;
	private bool showUnlockAllButton;

	public Texture2D texture_background;
	
	public GUISkin skin_strip1;
	public GUISkin skin_strip2;
	public GUISkin skin_strip3;
	public GUISkin skin_strip4;
	public GUISkin skin_strip5;
	public GUISkin skin_strip6;
	public GUISkin skin_button_back;

	public AudioClip sound_touch;

	public GUISkin skin_button_unlock_all;
	
	void OnEnable ()
	{
		GoogleIAB.init( AdNetworkID_Android.INAPP_ID );

		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	// Use this for initialization
	void Start () {
		// These totals are read only here, so coins credited later in this scene do not show until
		// Start runs again.
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");
		// Font sizes scale with screen width from the 800-wide layout, so 22 becomes 44 on a
		// 1600-pixel-wide screen.
		skin_strip6.label.fontSize = ((int) getX(27));
		skin_strip5.label.fontSize = ((int) getX(22));
		skin_strip1.label.fontSize = ((int) getX(22));
		showUnlockAllButton = true;
		table = new Hashtable();
		table.Add("purchase1", 500);
		table.Add("purchase2", 1000);
		table.Add("purchase3", 2000);
		table.Add("purchase4", 3500);
		table.Add("unlock_all", -1);

		// The default 0 is written back so the key exists. Any nonzero value hides the unlock
		// button.
		if(PlayerPrefs.GetInt("unlock_all", 0) == 0)
		{
			PlayerPrefs.SetInt("unlock_all", 0);
			showUnlockAllButton = true;
		}
		else
		{
			showUnlockAllButton = false;
		}
		PlayerPrefs.Save();
		
		string[] Items = new string[]{"purchase1","purchase2","purchase3","purchase4", "unlock_all"};
		// Results arrive later in queryInventorySucceededEvent or queryInventoryFailedEvent.
		GoogleIAB.queryInventory(Items);
		
		// The interstitial ad is shown only on Android builds.
		if(Application.platform == RuntimePlatform.Android)
		{
		HZInterstitialAd.show("default");
		Debug.Log(" ***** UNITY :   Showing Heyzap on Store ");
		}
	}
	void OnDisable ()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
	}
	void billingNotSupportedEvent( string error )
	{
	}
	/// <summary>
	/// A coin pack that is still owned was never consumed, so it is consumed now and credited
	/// through consumePurchaseSucceededEvent. An owned unlock_all reruns UnlockAll, which always
	/// writes the same values. An empty list does nothing.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		for(int i = 0; i < purchases.Count; i++)
		{
			// Ids not in table are ignored. Membership is checked on the raw id, while the consume
			// call uses the trimmed one.
			if(table.Contains(purchases[i].productId))
			{
				if(purchases[i].productId != "unlock_all")
				{
					GoogleIAB.consumeProduct(purchases[i].productId.Trim());
				}
				else if(purchases[i].productId == "unlock_all")
				{
					UnlockAll();
				}
			}
		}
	}
	void queryInventoryFailedEvent( string error )
	{
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
	}
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Unlock-all is applied at once. Coin packs are only credited after a successful consume,
		// so a failed consume grants nothing now, and the pack is consumed on the next inventory
		// query.
		if(purchase.productId.Trim() == "unlock_all")
		{
			UnlockAll();
		}
		else
		{
			if(table.ContainsKey(purchase.productId.Trim()))
			{
				GoogleIAB.consumeProduct(purchase.productId.Trim());
			}
		}
	}
	void purchaseFailedEvent( string error )
	{
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// The amount is looked up in table and added to the saved coin count, so a pack bought for
		// 1000 raises stored coins by 1000.
		if(table.ContainsKey(purchase.productId.Trim()))
		{
			PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + (int)table[purchase.productId]));
			PlayerPrefs.Save();
		}
	}
	
	void consumePurchaseFailedEvent( string error )
	{
	}

	void OnGUI()
	{
		
		// Positions use 800x480 layout units through getX and getY, while the 200x100 label sizes
		// stay in raw pixels.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture_background);
		int deltaX  = 40;
		// The four packs sit on a grid: three buttons 240 units apart in the row at y 150, and a
		// fourth in a second row 112 units lower.
		int deltaY = 150;
		GUI.skin = skin_strip1;
		GUI.Label(new Rect(getX(660), getY(10), 200, 100), "" + totalCoins);
		GUI.Label(new Rect(getX(660), getY(45), 200, 100), "" + totalCash);
		// GUI.Button returns true only in the OnGUI pass that handles the click, which starts one
		// purchase.
		if(GUI.Button(new Rect(getX(deltaX), getY(deltaY), getX(237), getY(111)), " ")){
			PurchaseProduct("purchase1");
		}
		GUI.skin = skin_strip2;
		if(GUI.Button(new Rect(getX(deltaX+240), getY(deltaY), getX(237), getY(111)), " ")){
			PurchaseProduct("purchase2");
		}
		GUI.skin = skin_strip3;
		if(GUI.Button(new Rect(getX(deltaX+480), getY(deltaY), getX(237), getY(111)), " ")){
			PurchaseProduct("purchase3");
		}
		GUI.skin = skin_strip4;
		if(GUI.Button(new Rect(getX(deltaX), getY(deltaY+112), getX(237), getY(111)), " ")){
			PurchaseProduct("purchase4");
		}
		
		GUI.skin = skin_strip6;
		// These coin labels are literal text and do not read the amounts from table.
		GUI.Label(new Rect(getX(155), getY(160), 200, 100), "" + 500 + "");
		GUI.Label(new Rect(getX(380), getY(160), 200, 100), "" + 1000 + "");
		GUI.Label(new Rect(getX(625), getY(160), 200, 100), "" + 2000 + "");
		GUI.Label(new Rect(getX(140), getY(275), 200, 100), "" + 3500 + "");
		
		GUI.skin = skin_strip5;
		GUI.Label(new Rect(getX(170), getY(215), 200, 100), "$0.99");
		GUI.Label(new Rect(getX(405), getY(215), 200, 100), " $1.99");
		GUI.Label(new Rect(getX(645), getY(215), 200, 100), " $3.99");
		GUI.Label(new Rect(getX(170), getY(327), 200, 100), " $4.99");


		GUI.skin = skin_button_back;
		// The back button's size comes from the skin's background texture, scaled like a layout
		// size. It loads scene 0.
		if(GUI.Button(new Rect(Screen.width - getX(180), Screen.height - getY(45), getX(skin_button_back.button.normal.background.width) , getY(skin_button_back.button.normal.background.height)), " ")){
			play_buttonClickSound();
			Application.LoadLevel(0);
		}

		if(showUnlockAllButton)
		{
			GUI.skin = skin_strip6;
			// This button takes the second row's middle slot and is drawn only until unlock_all is
			// saved as nonzero.
			if(GUI.Button(new Rect(getX(deltaX+240), getY(deltaY+112), getX(237), getY(111)), " ")){
				PurchaseProduct("unlock_all");
			}
			GUI.skin = skin_strip5;
			GUI.Label(new Rect(getX(410), getY(327), 200, 100), "$4.99");
		}
	}

	void PurchaseProduct(string sku)
	{
		play_buttonClickSound();
		// Purchases start only on Android; elsewhere a tap plays the sound and nothing else.
		if(Application.platform == RuntimePlatform.Android)
		{
			GoogleIAB.purchaseProduct(sku);
		}
	}

	/// <summary>
	/// Sets levels to 20, car1 through car4 to 1, and the unlock flag, then saves, so the store
	/// hides the button at once and on later visits.
	/// </summary>
	void UnlockAll()
	{
		PlayerPrefs.SetInt("levels", 20);
		for (int i  = 1; i <= 4; i ++)
		{
			PlayerPrefs.SetInt("car" + i, 1);
		}
		PlayerPrefs.SetInt("unlock_all", 1);
		showUnlockAllButton = false;
		
		PlayerPrefs.Save();
	}

	void CheckObjectiveByKey(string key, int keyValue)
	{
		PlayerPrefs.SetInt(key, keyValue);
	}

void play_buttonClickSound()
	{
		audio.PlayOneShot(sound_touch);
	}

	float getX (float valX) { //convert pixel to current screen
		float calc = ((valX / 800) * 100);
		return ((calc / 100) * Screen.width);
	}
	
	float getY (float valY) { // convert pixel to screen based on height
		float calc = ((valY / 480) * 100);
		return ((calc / 100) * Screen.height);
	}
}
