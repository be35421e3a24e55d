// Stand-in for the in-app billing plug-in: not a store. Every purchase and restore is answered
// unpaid, so the remove-ads flag that a paid product 0 sets stays unset. Only a test's own call may
// set answersPaid.
using System;

public class GSF_InAppController
{
    static GSF_InAppController instance = null;

    public bool answersPaid;

    public static GSF_InAppController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GSF_InAppController();
            }
            return instance;
        }
    }

    public void BuyInAppProduct(int index)
    {
        Console.WriteLine("store: product " + index + (answersPaid ? " paid" : " unpaid"));
        if (answersPaid && index == 0)
        {
            PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        }
    }

    public void RestorePurchases()
    {
        Console.WriteLine("store: restore, " + (answersPaid ? "product 0 paid" : "nothing paid"));
        if (answersPaid)
        {
            PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        }
    }
}
