/*
 * Forwards session start, hit dispatch, item, transaction and event logging to the
 * GoogleAnalyticsV4 component on the same GameObject, passing every argument through unchanged.
 * The component is fetched in Awake, so the forwarding methods rely on an instance having woken
 * first.
 */
using UnityEngine;

public	class CrossPlatformAnalytics : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by all instances of this class. Each Awake overwrites it with the
	/// component from its own GameObject, and the last one to wake wins.
	/// </summary>
	static GoogleAnalyticsV4 googleAnalyticsV4;

	void Awake()
	{
		googleAnalyticsV4 = GetComponent<GoogleAnalyticsV4>();
	}

    public void StartSession()
	{
		googleAnalyticsV4.StartSession();
	}
	
	public void DispatchHits()
	{
		googleAnalyticsV4.DispatchHits();
	}
	
	public void LogItem(string transactionID, string itemName, string sku, string categoryName, double price, long quantity)
	{
		googleAnalyticsV4.LogItem(transactionID, itemName, sku, categoryName, price, quantity);
	}
	
	public void LogItem(string transactionID, string itemName, string SKU, string categoryName, double price, long quantity, string currencyCode)
	{
		googleAnalyticsV4.LogItem(transactionID, itemName, SKU, categoryName, price, quantity, currencyCode);
	}
	
	public void LogTransaction(string transactionID, string AffiliationName, double revenue, double tax, double shipping)
	{
		googleAnalyticsV4.LogTransaction(transactionID, AffiliationName, revenue, tax, shipping);
	}
	
	public void LogTransaction(string transactionID, string affilationName, double revenue, double tax, double shipping, string currencyCode)
	{
		googleAnalyticsV4.LogTransaction(transactionID, affilationName, revenue, tax, shipping, currencyCode);
	}
	
	public void LogEvent(string categoryName, string actionName, string bucketName, long value)
    {
	   	googleAnalyticsV4.LogEvent(categoryName, actionName, bucketName, value);
    }
}
