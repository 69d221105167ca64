/*
 * List cell that keeps the SailorData it is given and shows that sailor's base info stats, with
 * attack and HP shown as percentages and the rest as plain numbers.
 */
using UnityEngine;

public class SailorDataItem : MonoBehaviour, IItemValue {
	public UILabel labAttack;
	public UILabel labHp;
	public UILabel labCritical;
	public UILabel labResistCrit;
	public UILabel labDodge;
	public UILabel labHit;

	private SailorData sailorData;
	public void SetItemValue (object item)
	{
		// Refresh runs straight away; the item must be a SailorData or the cast throws.
		sailorData = (SailorData)item;
		Refresh ();
	}
	
	public object GetItemValue ()
	{
		return sailorData;
	}

	public void Refresh(){
		labAttack.text = sailorData.sailorInfo.atk + "%";
		labHp.text = sailorData.sailorInfo.hpVolume + "%";
		labCritical.text = sailorData.sailorInfo.crit.ToString ();
		labResistCrit.text = sailorData.sailorInfo.resistCrit.ToString ();
		labDodge.text = sailorData.sailorInfo.dodge.ToString ();
		labHit.text = sailorData.sailorInfo.hit.ToString ();
	}

	public void OnUpgrade(){
	}
}
