/*
 * Shows a download progress panel while ResManager fetches resources. Show stores the version and
 * activates loadObj; Update then polls ResManager each frame, refreshing title, percentage and
 * bar, and hides the panel once the download ends. Static methods act on the single instance
 * registered in Awake.
 */
using UnityEngine;
using System;

public class ResLoading : MonoBehaviour
{
	private static ResLoading instance;
	
	public UILabel titleLabel;
	public UILabel progressLabel;
	public UIProgressBar progressSlider;
	public GameObject loadObj;
	
	private ResManager.Version version;
	private bool isShow;
	
	public static ResLoading GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{ 
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		// The panel starts hidden and stays so until Show is called.
		Hide();
	}
	
	void Update() 
	{
		if (isShow) {
            if (!ResManager.GetInstance().IsDownloadEnd()) {
			
			    // Zero progress is skipped, so the blank text set by Show remains until progress
			    // rises above zero.
			    if (ResManager.GetInstance().GetDownloadPro() > 0) {
				    SetInfo(Config.ConfigString[1500].Replace("{A}", version.fileSize.ToString()), ResManager.GetInstance().GetDownloadPro());
			    }
            }else{
                Hide();
            }
		}
	}
	
	public static void SetInfo(string title, float progress)
	{
		if (instance != null) {
            // For the America area, both labels are moved to fixed positions on every call.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America) {
                instance.titleLabel.transform.localPosition = new Vector3(-400f, -40f, 0f);
                instance.progressLabel.transform.localPosition = new Vector3(300f, -40f, 0f);
            }
            
			instance.titleLabel.text = title;
			// Example: progress 0.456 shows "45%", because the int cast truncates.
			instance.progressLabel.text = (int)(progress * 100) + "%";
			instance.progressSlider.value = progress;
		}
	}
	
	public static void Show(ResManager.Version tVersion)
	{
		if (instance != null && instance.loadObj != null) {
			
			instance.version = tVersion;
			instance.isShow = true;

            SetInfo(string.Empty,0);

            NGUITools.SetActive(instance.loadObj, true);
		}
	}
	
	public static void Hide()
	{
		if (instance != null && instance.loadObj != null) {
			instance.isShow = false;
			NGUITools.SetActive(instance.loadObj, false);
		}
	}
}
