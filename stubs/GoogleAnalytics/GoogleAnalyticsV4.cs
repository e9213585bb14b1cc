// Stand-in for the Google Analytics v4 Unity plugin: every hit is written as one log line instead of being sent.
using System.Globalization;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("GA session start");
    }

    /// <summary>
    /// This stub only logs; the plugin's DispatchHits sends the hits that its Log calls queued, and
    /// this stub never queues any.
    /// </summary>
    public void DispatchHits()
    {
        Debug.Log("GA dispatch hits");
    }

    public void LogItem(string transactionID, string itemName, string sku, string categoryName, double price, long quantity)
    {
        Debug.Log("GA item: " + transactionID + "/" + itemName + "/" + sku + "/" + categoryName + "/" + Num(price) + "/" + quantity);
    }

    public void LogItem(string transactionID, string itemName, string sku, string categoryName, double price, long quantity, string currencyCode)
    {
        Debug.Log("GA item: " + transactionID + "/" + itemName + "/" + sku + "/" + categoryName + "/" + Num(price) + "/" + quantity + "/" + currencyCode);
    }

    public void LogTransaction(string transactionID, string affiliation, double revenue, double tax, double shipping)
    {
        Debug.Log("GA transaction: " + transactionID + "/" + affiliation + "/" + Num(revenue) + "/" + Num(tax) + "/" + Num(shipping));
    }

    public void LogTransaction(string transactionID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        Debug.Log("GA transaction: " + transactionID + "/" + affiliation + "/" + Num(revenue) + "/" + Num(tax) + "/" + Num(shipping) + "/" + currencyCode);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("GA event: " + category + "/" + action + "/" + label + "/" + value);
    }

    private static string Num(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
