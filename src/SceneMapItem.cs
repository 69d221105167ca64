/*
 * Shows a country flag sprite for a CountriesType. With isExamineMode set, four countries switch
 * to alternate sprites and are shown, while the other four are hidden. OnEnable hides those four
 * again whenever the object is re-enabled.
 */
using UnityEngine;

public class SceneMapItem : MonoBehaviour
{
	public UISprite country;

	public void SetItemValue(CountriesType type)
	{
		switch(type)
		{
		case CountriesType.DE:
            country.spriteName = AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04";
			gameObject.SetActive(true);
			break;
		case CountriesType.MEI:
            country.spriteName = AccountControl.isExamineMode ? "GQ_S_MG" : "TY_GQ_02";
			gameObject.SetActive(true);
			break;
		case CountriesType.RI:
            country.spriteName = AccountControl.isExamineMode ? "GQ_S_RB" : "TY_GQ_01";
			gameObject.SetActive(true);
			break;
		case CountriesType.YING:
            country.spriteName = AccountControl.isExamineMode ? "GQ_S_YG" : "TY_GQ_03";
			gameObject.SetActive(true);
			break;
		// Outside isExamineMode, these four cases leave the active state as it was; types with no
		// case change nothing.
		case CountriesType.NUO_WEI:
			country.spriteName = "TY_GQ_05";
			if(AccountControl.isExamineMode)
			{
				gameObject.SetActive(false);
			}
			break;
		case CountriesType.FA:
			country.spriteName = "TY_GQ_08";
			if(AccountControl.isExamineMode)
			{
				gameObject.SetActive(false);
			}
			break;
		case CountriesType.XI_LA:
			country.spriteName = "TY_GQ_06";
			if(AccountControl.isExamineMode)
			{
				gameObject.SetActive(false);
			}
			break;
		case CountriesType.YI_DA_LI:
			country.spriteName = "TY_GQ_07";
			if(AccountControl.isExamineMode)
			{
				gameObject.SetActive(false);
			}
			break;
		}
	}

	void OnEnable()
	{
		if(AccountControl.isExamineMode)
		{
			// These names match the four sprite names set in the cases above, so renaming one
			// there needs the same change here.
			if(country.spriteName == "TY_GQ_05" ||
			   country.spriteName == "TY_GQ_08" ||
			   country.spriteName == "TY_GQ_06" ||
			   country.spriteName == "TY_GQ_07")
			{
				gameObject.SetActive(false);
			}
		}
	}
}
