/*
 * Shows the stored diamond count and forwards gem purchases by index to the purchase manager.
 * AssignGems credits the Diamondsvalues entry at that index and refreshes the label, and Obj
 * exposes the last awakened instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class Diamondpage : MonoBehaviour
{
    public static Diamondpage Obj;
    public int[] Diamondsvalues;
    public Text myDiamonds;

    void Awake()
    {
        Obj = this;
        myDiamonds.text = Storemanager.GetDiamonds () + "";
    }

    public void PurchaseGems(int indexvalue)
    {
        Debug.Log("Purchase product now;");
        Zenritro_IABManager.mee.BUY(indexvalue);
    }

    public void PurchaseGemsFromTask()
    {
        Tasksetup.mee.openPopupOfTask();
    }

    public void AssignGems(int Indexvalue)
    {
        Storemanager.AddDiamonds(Diamondsvalues[Indexvalue]);
        myDiamonds.text = Storemanager.GetDiamonds() + "";
    }
}
