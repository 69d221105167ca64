/*
 * Shows a tip label behind a 3000×3000 collider, so a click anywhere removes the tip and refreshes
 * the current panel. OkToBding instead sets GameManager.isBdingTips, removes the tip and starts
 * account linking.
 */
using UnityEngine;
public class DraviTraTips : MonoBehaviour {
	
	public string contents;
	public float restTime;
	public UILabel contentLabel;
	public UISprite background;
	
	public BoxCollider boxcollider;

	// Use this for initialization
	void Start () {
		restTime = Config.Float_Tip_Lasts_Time;
		boxcollider.size = new Vector3(3000f,3000f,1);
		
	}
	
	public void SetContents(string con){
		contents = con;
		contentLabel.text = contents;
	}
	
	void OnClick(){
		NGUITools.Destroy(gameObject);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	
	
	
	public void ClosePanel(){
		NGUITools.Destroy(gameObject);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	
	public void OkToBding(){
		GameManager.GetInstance().isBdingTips = true;
		NGUITools.Destroy(gameObject);
		DraviTraBdingFaceBook.Getinstance().goToBdingFBaccount();
	}
	
}
