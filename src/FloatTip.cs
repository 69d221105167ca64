/*
 * General floating text tip that destroys itself and refreshes the current panel when clicked.
 */
using UnityEngine;
/// <summary>
/// 一般浮动提示
/// </summary>
public class FloatTip : MonoBehaviour {
    public string contents;
    public float restTime;
    public UILabel contentLabel;
    public UISprite background;
    public BoxCollider boxcollider;
	// Use this for initialization
    void Start () {
        restTime = Config.Float_Tip_Lasts_Time;
        // The collider is widened to 3000 by 3000, so clicks over a wide area around the tip reach
        // OnClick.
        boxcollider.size = new Vector3(3000f, 3000f, 1f);
    }
	
	// Update is called once per frame
	void Update () {
	}
	
    public void SetContents(string con)
    {
        contents = con;
        contentLabel.text = contents;
    }

    private void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
