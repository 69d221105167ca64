/*
 * Rating prompt that registers itself as the static instance on Start. Both buttons clear that
 * instance and destroy the prompt, and the rate button also opens the store page.
 */
using UnityEngine;

public class PingjiaItem : MonoBehaviour {
  public static PingjiaItem instance;

	// Use this for initialization
	void Start () {
    instance = this;
	}
	
  private void Update () {
	
  }

  public void BtnPingjia() {
    instance = null;
    Destroy (this.gameObject);
    OpenXLiveController.GetInstance().ShowMarket();
  }

  public void BtnClose() {
    instance = null;
    Destroy (this.gameObject);
  }
}
