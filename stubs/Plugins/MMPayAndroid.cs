// Stand-in for the MMPayAndroid billing plug-in (the billing service is not available here).
using UnityEngine;

public class MMPayAndroid
{
    public static readonly MMPayAndroid Instance = new MMPayAndroid();

    // Unpaid unless a test's own call says otherwise.
    static bool paid;

    public static void SetPaidForTest(bool value)
    {
        paid = value;
    }

    public void MoreGame()
    {
        Debug.Log("[MMPay] MoreGame");
    }

    public bool Pay(string payCode)
    {
        Debug.Log("[MMPay] pay " + payCode + ": " + (paid ? "paid" : "unpaid"));
        return paid;
    }
}
