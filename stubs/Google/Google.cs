// Stand-in for the Google Play billing plug-in: no store. A purchase is unpaid unless a test called PayNext.
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

public class Google
{
	// Store product of each billing id: 0-7 crystal packs, 8-15 gold packs.
	public static string[] PayItemID =
	{
		"crystal500", "crystal1600", "crystal2800", "crystal4050",
		"crystal6000", "crystal12500", "crystal32500", "crystal75000",
		"gold5000", "gold16000", "gold28000", "gold40500",
		"gold60000", "gold125000", "gold325000", "gold750000"
	};

	// What a paid purchase hands back: the receipt and its signature.
	public class ConsumeData
	{
		public string Signature;
		public string PurchaseData;
	}

	// The part of the receipt the game reads.
	public class Verification
	{
		public string productID;
	}

	// The developer payloads of every purchase asked for, paid or not.
	public static List<string> Requests = new List<string>();
	static int nPaidCount = 0;
	static int nOrder = 0;

	// Test hook: the next purchase asked for is paid.
	public static void PayNext()
	{
		nPaidCount++;
	}

	public static void Reset()
	{
		Requests.Clear();
		nPaidCount = 0;
	}

	public static void CallPaymentRequest(int itemID, string developerPayload, PayBilling callback)
	{
		Requests.Add(developerPayload);
		if(nPaidCount == 0) return;
		nPaidCount--;

		nOrder++;
		Dictionary<string, object> receipt = new Dictionary<string, object>();
		receipt["orderId"] = "stand-in." + nOrder;
		receipt["productId"] = PayItemID[itemID];
		receipt["purchaseState"] = 0;
		receipt["developerPayload"] = developerPayload;
		ConsumeData cd = new ConsumeData();
		cd.PurchaseData = JsonConvert.SerializeObject(receipt);
		cd.Signature = Sign(cd.PurchaseData);
		callback(JsonConvert.SerializeObject(cd));
	}

	// The stand-in's signature of a receipt, which GoogleBillingServer checks.
	public static string Sign(string purchaseData)
	{
		return System.Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(purchaseData ?? "")));
	}
}
