/*
 * Sells lives: options 1 and 2 cost Diamondvalues diamonds and grant Assignvalues lives, option 3
 * starts the purchase of product 2, and other indices do nothing.
 */
using UnityEngine;

public class Livespage : MonoBehaviour {
    public int[] Assignvalues;
    public int[] Diamondvalues;

    public void PurchaseLives(int Indexvalue)
    {
        if (Indexvalue == 1 || Indexvalue == 2)
        {
            int availablediamonds=Storemanager.GetDiamonds();
            // If the balance is short, e.g. 40 against a price of 50, nothing is deducted and the
            // player is sent to the diamond panel, which opens 0.2 s after the lives panel starts
            // closing.
            if (availablediamonds >= Diamondvalues[Indexvalue])
            {
                Storemanager.DeductDiamonds (Diamondvalues [Indexvalue]);
                AssignLives (Indexvalue);
            }
            else
            {
                Debug.Log ("Store page");   //redirect to the store page here..
				if(NavigateButtons.Obj){
					NavigateButtons.Obj.Invoke("_diamondInfoOpen",0.2f);
                    NavigateButtons.Obj._livesInfoClose();
				}
				if(GamePlayUI.mee){
					GamePlayUI.mee.LivesUp();
					GamePlayUI.mee.DiamondDown();
				}
            }
        }
        if (Indexvalue == 3)
        {
            Debug.Log ("Buy package...");
            Zenritro_IABManager.mee.BUY (2);
        }
    }

    public void AssignLives(int Indexvalue)
    {
		Storemanager.AddLives (Assignvalues [Indexvalue]);
        if (NavigateButtons.Obj)
        {
            NavigateButtons.Obj.CheckAvailableStoreItems();
        }   
    }
}
