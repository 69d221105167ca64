/*
 * Checks at startup on Android whether the game's main expansion file is already present, and
 * either loads the next scene or asks a login server where to fetch it. Start sets the
 * channel-specific labels and launches StartExpPath. StartExpPath requests permissions, reads the
 * expansion path and branches: an existing main file goes straight to loadLevel, otherwise
 * GetDownloadUrl posts version, channel and store to a per-channel address. A usable reply is
 * stored on GooglePlayDownloader and then either shows the buttons or calls OnDownload, after
 * which loadLevel polls until the main file appears. These coroutines share expPath and
 * downloadStarted.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class DownloadObbExample : MonoBehaviour {
	public ChannelType channel;
	public StoreType storeType;
	public bool isUseGoogleStore;
	/// <summary>
	/// Scene loaded by name once the main expansion file exists.
	/// </summary>
	private string nextScene="Login";
	/// <summary>
	/// Set by the first loadLevel to finish, so overlapping loadLevel coroutines (for example from
	/// repeated OnDownload clicks) load the scene only once.
	/// </summary>
	private bool downloadStarted;
	/// <summary>
	/// Read by loadLevel on every poll, so it must be set before any loadLevel starts.
	/// </summary>
	private string expPath;
	public UILabel labTip;
	public GameObject buttons;
    WWW www;

	/// <summary>
	/// Requested before the expansion path is read; the flow goes on whether or not all of them are
	/// granted.
	/// </summary>
	private string[] needPermission = new string[]{
		"android.permission.WRITE_EXTERNAL_STORAGE",
		"android.permission.READ_EXTERNAL_STORAGE",
		"android.permission.SEND_SMS",
		"android.permission.READ_PHONE_STATE"};

	public List<Shader> textShader;//下载界面要使用的shader
	public List<TextAsset> xmlList;//下载界面需要加载的xml路径

	public UILabel labUpdate;
	public UILabel labQuit;

	public bool isTest;

	public bool isShowDownloadBtn;
	//Any awake code
	void Awake() {
		// Hidden until GetDownloadUrl finds a download while isShowDownloadBtn is set.
		buttons.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		// Turns any literal backslash-n sequence in the tip into a real line break.
		labTip.text = downloadTip.Replace("\\n","\n");
		labUpdate.text = GetUpdateString();
		labQuit.text = GetQuitString ();
		GooglePlayDownloader.IsGoogleChannel = isUseGoogleStore;//代表走googlplay平台分支
		// Off Android only the labels are set; no permission, path or download step runs.
		if(!GooglePlayDownloader.RunningOnAndroid()) {
			return;
		}
		StartCoroutine(StartExpPath());
	}

    public IEnumerator StartExpPath(){
		// Waits for the permission request coroutine to finish before checking the result.
		yield return StartCoroutine(CheckPermission.RequestPermissionList(needPermission));
		if(CheckPermission.ChecPermissionList(needPermission)){
			expPath = GooglePlayDownloader.GetExpansionFilePath();
			// A null path leaves the screen unchanged: no scene load and no server query.
			if(expPath == null) {
			} else {
				Debug.Log("expPath: " + expPath);
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
				
				Debug.Log("mainPath: "+mainPath);
				// Main file present means go straight to the scene; absent means ask the server
				// for a download.
				if (mainPath != null) {
					StartCoroutine(loadLevel());
				}else{
					StartCoroutine(GetDownloadUrl());
				}
			}
		}else{
			//权限不够直接自动进入或者退出
			expPath = GooglePlayDownloader.GetExpansionFilePath();
			// Same branching as the granted case, so missing permissions do not block a player
			// whose data is already on the device.
			if(expPath ==null){
				yield break;
			}else{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
				if (mainPath != null) {
					StartCoroutine(loadLevel());
				}else{
					StartCoroutine(GetDownloadUrl());
				}
			}
		}
	}

	public void OnDownload()
	{
		//打开标志 告诉后面启动OBBactivity动态下载资源 在FetchOBBActivity.java
		GooglePlayDownloader.SetDownloadInfo();
		// After the fetch is started, loadLevel waits for the main file path to appear and then
		// enters the scene.
		GooglePlayDownloader.FetchOBB();
		StartCoroutine(loadLevel());
	}

	public void OnExit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Polls GetMainOBBPath every 0.1 s and waits indefinitely while it is null; a file that
	/// appears after 2 s means about 20 checks before the scene loads.
	/// </summary>
	protected IEnumerator loadLevel() {
		string mainPath;
		do {
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			if (mainPath != null)
				break;
			yield return new WaitForSeconds(0.1f);
		} while (mainPath == null);
		if(!downloadStarted){
			downloadStarted = true;
			GooglePlayDownloader.IsObbCompleted=true;
            Application.LoadLevel (nextScene);
		}
	}
	/// <summary>
	/// 登录游戏获取下载资源
	/// </summary>
	private IEnumerator GetDownloadUrl() {
        // Sends version, channel and storeType as form fields to loginServerURL.
        WWWForm loginForm = new WWWForm();
		loginForm.AddField("version", GooglePlayDownloader.version);//客户端版本号
		// The channel is sent as its enum integer value.
		loginForm.AddField("channel", (int)channel);
        loginForm.AddField("storeType", storeType.GetHashCode());

        WWW loginWWW = new WWW(loginServerURL, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
		Debug.Log("GetDownloadUrl >>>>>loginWWW"+loginWWW.text);

        // Any non-empty error ends the coroutine with only a log, leaving the buttons hidden.
        if(loginWWW.error != null&&!loginWWW.error.Equals(string.Empty)) {
            Debug.LogError("Network connection failure : " + loginWWW.error);
		} else{
			//执行下载登录服 需要的下载文件
			//format : url,totalBytes
			string[] strList = loginWWW.text.Split(',');
			// Example: the reply "pack.obb,5242880" splits into url pack.obb and totalBytes
			// 5242880. A reply without a comma has a single field and means nothing needs
			// downloading. int.Parse throws on a non-numeric second field, which ends this
			// coroutine before any button change.
			if(strList.Length > 1){
				Debug.Log("strList loginWWW >>>>>"+strList);
				string url = strList[0];
				int totalBytes = int.Parse(strList[1]);
				Debug.Log("GetDownloadUrl   get url and bytes>>>>"+url+"   "+totalBytes);
				GooglePlayDownloader.url = url;
				GooglePlayDownloader.obbTotalBytes = totalBytes;
				Debug.Log("GetDownloadUrl getUrl and bytes OK <<<<<");

				// With isShowDownloadBtn set, the player chooses through the buttons (OnDownload
				// or OnExit); otherwise the download starts at once.
				if(isShowDownloadBtn){
					buttons.SetActive(true);
				}else{
					OnDownload();
				}
				Debug.Log("GetDownloadUrl buttons OK <<<<<");

			}else{
				//APK及资源都为最新
				buttons.SetActive(false);
				Debug.Log("GetDownloadUrl buttons false >>>>>");
			}
		}
	}

	/// <summary>
	/// Chosen by channel and, for some channels, by isTest; any channel not listed falls through to
	/// the last address.
	/// </summary>
	private string loginServerURL {
		get {
			if(channel == ChannelType.Android_CyreVo){
				if(isTest)
				{
					return "http://203.0.113.10:18101/LoginServer/cutpackagedownurl";//测试
				}else{
					return "http://203.0.113.11:18101/LoginServer/cutpackagedownurl";//正式
				}
			}
			else if(channel == ChannelType.Android_EvsaRel || channel == ChannelType.Android_FaceBook  || channel == ChannelType.Android_VK || channel == ChannelType.Europe_Fenvevia)
			{
				return "http://login.game.example:80/LoginServer/cutpackagedownurl";
			}				
			else if(channel == ChannelType.Android_DraviTra || channel == ChannelType.Android_DraviTraFB)
			{
				if(isTest){
					return "http://203.0.113.12/LoginServer/cutpackagedownurl";
				}else{
					return "http://login-us.game.example/LoginServer/cutpackagedownurl";
				}
			}  
			else if (channel == ChannelType.Android_Sj)
			{
				if(isTest)
				{
					return "http://203.0.113.13/version/get_package";
				}else
				{
					return "http://twlogin.game.example/version/get_package";
				}
			}
			else
			{
				return "http://203.0.113.14/version/get_package";
			}
		}
	}

	/// <summary>
	/// Uses the same channel groups as GetUpdateString and GetQuitString, so the prompt and the
	/// button labels share a language; the last branch covers every other channel.
	/// </summary>
	private string downloadTip {
		get {
			if(channel == ChannelType.Android_CyreVo){
				return "게임 리소스를 다운로드하시겠습니까?\n(WIFI환경에서 다운로드 권장)";
			}else if(channel == ChannelType.Android_EvsaRel || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK || channel == ChannelType.Android_DraviTra || channel == ChannelType.Android_DraviTraFB || channel == ChannelType.Europe_Fenvevia){
				return "You need to update the data pack to get into the game, do you want to update it? \n (Recommended to download in WiFi environment)";
			}else if(channel == ChannelType.Android_Sj){
				return "當前有最新版本，您是否進行更新？";
			}else{
				return "您需要更新数据包才能进入游戏，是否进行更新？\n(建议在WiFi环境下下载)";
			}
		}
	}

	/// <summary>
	/// Android_Sj and the default branch return the same label.
	/// </summary>
	private string GetUpdateString(){
		if(channel == ChannelType.Android_CyreVo){
			return "업데이트";
		}else if(channel == ChannelType.Android_EvsaRel || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK ||
			 channel == ChannelType.Android_DraviTra || channel == ChannelType.Android_DraviTraFB || channel == ChannelType.Europe_Fenvevia)
		{
			return "Update";
		}else if(channel == ChannelType.Android_Sj){
			return "更新";
		}else{
			return "更新";
		}
	}

	public string GetQuitString(){
		if(channel == ChannelType.Android_CyreVo){
			return "종료";
		}else if(channel == ChannelType.Android_EvsaRel || channel == ChannelType.Android_FaceBook || channel == ChannelType.Android_VK ||
			 channel == ChannelType.Android_DraviTra || channel == ChannelType.Android_DraviTraFB || channel == ChannelType.Europe_Fenvevia){
			return "Quit";
		}else if(channel == ChannelType.Android_Sj){
			return "退出";
		}else{
			return "退出";
		}
	}
}
