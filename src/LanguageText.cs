using UnityEngine;

/// <summary>
/// On Awake, fills this object's UILabel with the configured string for stringXmlId, turning
/// literal \n sequences into line breaks and adding a [b] prefix when useBold is set outside the
/// Formosa area.
/// </summary>
public class LanguageText : MonoBehaviour 
{
	public int stringXmlId;

	public bool useBold = false;

	// Use this for initialization
	void Awake () 
	{
		ChangeXml();
	}
	
	public void ChangeXml()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null) 
		{
			string strBold = string.Empty;

			if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa)
			{
			}
			else if(useBold)
			{
				strBold="[b]";
			}
			
			if(Config.ConfigString.ContainsKey(stringXmlId))
			{	
				label.text = strBold + Config.ConfigString[stringXmlId].Replace("\\n", "\n");
			}
			else
			{
				// An unknown id leaves the label unchanged and only logs the id.
				Debug.Log(stringXmlId);	
			}
		}
	}
}
