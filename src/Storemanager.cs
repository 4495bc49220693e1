/*
 * Keeps diamond and life totals in PlayerPrefs under fixed keys, and copies the diamond total into
 * Diamondpage's text whenever that page object exists. addDefaultDiamonds writes the default until
 * an add or deduct sets the changeddefdiamonds flag. Add and deduct read the stored value, apply
 * the change and write it back, with no lower bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storemanager : MonoBehaviour
{
	private static string Totaldiamonds = "Totaldiamonds";
	public static string Totallives = "Totallives";

	public static void Initializedata()
	{
		Storemanager.addDefaultDiamonds(20);
		// The returned values are discarded, so these two reads change nothing.
		PlayerPrefs.GetInt(Storemanager.Totaldiamonds, 1);
		PlayerPrefs.GetInt(Storemanager.Totallives, 1);
	}
	public static void addDefaultDiamonds(int defaultDiamonds)
	{
		// The flag check means a stored total is still reset to the default on every call until
		// some change is recorded.
		if (!PlayerPrefs.HasKey (Totaldiamonds) || !PlayerPrefs.HasKey ("changeddefdiamonds")) {
			PlayerPrefs.SetInt(Storemanager.Totaldiamonds, defaultDiamonds);
		}
		Storemanager.GetDiamonds();
	}
	public static int GetDiamonds()
	{
		if (Diamondpage.Obj != null) {
			Diamondpage.Obj.myDiamonds.text = PlayerPrefs.GetInt (Storemanager.Totaldiamonds).ToString();
		}
		return PlayerPrefs.GetInt(Storemanager.Totaldiamonds);
	}
	public static int GetLives()
	{
		return PlayerPrefs.GetInt(Storemanager.Totallives);
	}
	public static void AddLives(int Assignlives)
	{
		PlayerPrefs.SetInt(Storemanager.Totallives, PlayerPrefs.GetInt(Storemanager.Totallives) + Assignlives);
	}
	public static void AddDiamonds(int Assigndiamonds)
	{
		PlayerPrefs.SetInt(Storemanager.Totaldiamonds, PlayerPrefs.GetInt(Storemanager.Totaldiamonds) + Assigndiamonds);
		if (Diamondpage.Obj != null) {
			Diamondpage.Obj.myDiamonds.text = Storemanager.GetDiamonds ().ToString();
		}
		PlayerPrefs.SetInt ("changeddefdiamonds", 1);
	}
	public static void DeductLives(int Assignlives)
	{
		PlayerPrefs.SetInt(Storemanager.Totallives, PlayerPrefs.GetInt(Storemanager.Totallives) - Assignlives);
	}
	public static void DeductDiamonds(int Assigndiamonds)
	{
		PlayerPrefs.SetInt(Storemanager.Totaldiamonds, PlayerPrefs.GetInt(Storemanager.Totaldiamonds) - Assigndiamonds);
		if (Diamondpage.Obj != null) {
			Diamondpage.Obj.myDiamonds.text = Storemanager.GetDiamonds ().ToString();
		}
		PlayerPrefs.SetInt ("changeddefdiamonds", 1);
	}
}
