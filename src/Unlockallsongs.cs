/*
 * Hides this object on enable once unlocked levels reach the song count (with over one song);
 * purchase passes 3 to BUY.
 */
using UnityEngine;
using UnityEngine.UI;

public class Unlockallsongs : MonoBehaviour
{
	private void OnEnable()
	{
		this.CheckUnlockallNow ();
	}

	public void CheckUnlockallNow()
	{
		if (PlayerPrefs.GetInt (MenuPage.Totallevelsunlocked) >= SoundsPage.Totalnoofsongs && SoundsPage.Totalnoofsongs > 1) {
			base.gameObject.SetActive (false);
		}
	}


	public void Purchaseallsongs()
	{
		Debug.Log ("Purchaseallsongs");
		Zenritro_IABManager.mee.BUY (3);
		
	}
}
