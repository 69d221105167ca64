/*
 * Runs the first-visit island intro and binds building views to their data. BeginShow places the
 * camera and water, shakes and lerps them, and moves the camera along a path. StartToShowBuilding
 * then reveals the buildings one by one, and FinalyChange settles the camera. FinalyChange also
 * writes a per-player PlayerPrefs key that CheckShowBuildAni reads. Init must run before
 * GetBuildView or OpenNewBuilding, since those read the Construction data Init attaches.
 * GetInstance returns null until Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildViewManager : MonoBehaviour {
	private static BuildViewManager instance;
	public bool FinishInit;
	public GameObject island;
	public GameObject islandAni;
	public GameObject Water;
	public GameObject Cars;
	/// <summary>
	/// BeginShow reads the first three entries as path points, and FinalyChange reads the last
	/// entry.
	/// </summary>
	public List<Transform> MovePosList;
	/// <summary>
	/// Only the last entry is used, as the duration in seconds of FinalyChange's camera move.
	/// </summary>
	public List<float> GoTimeList;
	/// <summary>
	/// Filled by BeginShow from MovePosList, so it needs at least three slots.
	/// </summary>
	public Vector3[] paths;
	public Vector3[] lastPaths;
	public Texture2D lightTexture;
	public bool IsShowEnd;
	public List<BuildView> buildViewList = new List<BuildView>();
	public float GoTime = 2f;

	private ConstructionController buildingController{
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;}
	}

	public static BuildViewManager GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The sequence is: 2s with models hidden, 1s of shaking, about 3s of lerping, 0.5s of pause,
	/// then 5s on the path before FinalyChange starts.
	/// </summary>
	public IEnumerator BeginShow()
	{
		// Places the camera high (y 117) and the water above the island (y 100), so the lerp below
		// shows the island rising.
		SetFrisPos();
		for(int i=0; i<buildViewList.Count; i++)
			buildViewList[i].model.gameObject.SetActive(false);
		yield return new WaitForSeconds(2);
		MusicManager.instance.Play(AudioConfig.Build_IslandUp);
		iTween.ShakeLocalPosition(BuildingCamera.instance.shakeObject, new Vector3(1,1,1), 10.0f);
		yield return new WaitForSeconds(1);
		float showTime = 0;
		Vector3 Y_wpos = Water.transform.localPosition;
		Vector3 T_wpos = new Vector3(0, -23.7f, 0);
		Vector3 Y_cpos = BuildingCamera.instance.transform.localPosition;
		Vector3 T_cpos = new Vector3(-10, 17f, -240);
		while(showTime < 1)
		{
			// Dividing by 3 makes showTime reach 1 after about 3 seconds, moving the water down to
			// -23.7 and the camera down to y 17.
			showTime += Time.deltaTime / 3f;
			Water.transform.localPosition = Vector3.Lerp(Y_wpos, T_wpos, showTime);
			if(BuildingCamera.instance != null)
			{
				BuildingCamera.instance.transform.localPosition = Vector3.Lerp(Y_cpos, T_cpos, showTime);
			}
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);

		for(int i=0; i<3; i++)
		{
			Vector3 vec = MovePosList[i].transform.position;
			paths[i] = vec;
		}
		CameraMovePath(paths, 6, false, true);
		// The reveal runs alongside the camera path rather than after it.
		StartCoroutine(StartToShowBuilding());
		yield return new WaitForSeconds(5);
		// Ends the 6-second path tween after 5 seconds, so FinalyChange starts from wherever the
		// camera is then.
		iTween.Stop();
		StartCoroutine(FinalyChange());
	}

	/// <summary>
	/// The offset traces a circle at angle rate·t, and its radius shrinks linearly from
	/// shakeStrength to 0. With the defaults, t reaches 1 after about 0.4s. Setting cancelShake
	/// stops the shake early; it is then reset, and the original position is restored.
	/// </summary>
	private IEnumerator ShakeCamera(float shakeStrength = 0.2f,float rate = 14, float shakeTime = 0.4f)
	{
		float t = 0;
		float speed = (1 / shakeTime);
		GameObject cam = BuildingCamera.instance.shakeObject;
		Vector3 orgPosition = cam.transform.localPosition;
		while(t < 1 && !cancelShake)
		{
			t += speed * Time.deltaTime;

			cam.transform.localPosition = orgPosition + new Vector3(Mathf.Sin(rate * t), Mathf.Cos(rate * t), 0) * Mathf.Lerp(shakeStrength, 0, t);
			
			yield return null;
		}
		cancelShake = false;
		cam.transform.localPosition = orgPosition;
	}
	public bool cancelShake;
	public void CameraEnd()
	{
		// Runs a 2-second move along lastPaths, jumping to the path start and keeping the camera's
		// rotation.
		CameraMovePath(lastPaths, 2, true, false);
	}

	public void SetFrisPos()
	{
		BuildingCamera.instance.transform.localPosition = new Vector3(-10, 117f, -240);
		BuildingCamera.instance.transform.localEulerAngles = new Vector3(0, 0, 0);
		Camera.main.transform.localEulerAngles = new Vector3(10, 0, 0);
		Water.transform.localPosition = new Vector3(0, 100f, 0);
		Cars.SetActive(false);
	}

	public void SetNoGuidePos()
	{
		Camera.main.transform.localEulerAngles = new Vector3(30, 0, 0);
	}

	public bool CheckShowBuildAni()
	{
		// The key is the player id joined to "ShowBuildAni". It is written only at the end of
		// FinalyChange, so this returns true once a player has seen the full intro.
		if(PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id + "ShowBuildAni"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Drives the building camera with iTween. When isUseSpeed is set, speed replaces time. On
	/// completion, iTween sends CameraMoveEnd to this object.
	/// </summary>
	public void CameraMovePath(Vector3[] paths, float time, bool isMoveToPath, bool isOrientToPath, bool isUseSpeed = false, float speed = 0, iTween.EaseType easeType = iTween.EaseType.linear)
	{
		Hashtable args = new Hashtable();
		args.Add("path",paths);
		args.Add("easetype", easeType);
		if(isUseSpeed)
		{
			args.Add("speed", speed);
		}
		else
		{
			args.Add("time",time);
		}
		args.Add("islocal",true);
		args.Add("movetopath", isMoveToPath);
		
		args.Add("orienttopath", isOrientToPath);
		
		args.Add("oncomplete", "CameraMoveEnd");
		args.Add("oncompletetarget",this.gameObject);
		
		iTween.MoveTo(BuildingCamera.instance.gameObject, args);
	}

	private IEnumerator FinalyChange()
	{
		Vector3 y_pos = BuildingCamera.instance.transform.position;
		Vector3 TarPos = BuildingCamera.instance.TargetVector3;
		Vector3 y_anlge = Camera.main.transform.localEulerAngles;
		Vector3 tar_angle = MovePosList[MovePosList.Count - 1].eulerAngles;
		BuildingCamera.instance.transform.eulerAngles = new Vector3(BuildingCamera.instance.transform.eulerAngles.x,
		                                                            BuildingCamera.instance.transform.eulerAngles.y + 360,
		                                                            BuildingCamera.instance.transform.eulerAngles.z);
		Vector3 yb_angle = BuildingCamera.instance.transform.eulerAngles;
		float t = 0;
		while(t < 1)
		{
			t += Time.deltaTime / GoTimeList[GoTimeList.Count - 1];
			BuildingCamera.instance.transform.position = Vector3.Lerp(y_pos, TarPos, t);
			// Euler angles are lerped component by component. The building camera ends at yaw 360,
			// which equals 0, and is then set to zero exactly.
			Camera.main.transform.localEulerAngles = Vector3.Lerp(y_anlge,new Vector3(25, 5f ,0), t);
			BuildingCamera.instance.transform.eulerAngles = Vector3.Lerp(yb_angle,new Vector3(0 , 360f ,0), t);
			yield return null;
		}
		iTween.Stop();
		BuildingCamera.instance.transform.eulerAngles = Vector3.zero;
		yield return new WaitForSeconds(1f);
		// Saving this key stops CheckShowBuildAni from reporting the intro as unseen again.
		PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "ShowBuildAni", 1);

		Cars.SetActive(true);
		IsShowEnd = true;
	}

	/// <summary>
	/// Holds indices into buildViewList, in reveal order.
	/// </summary>
	public List<int> ShowBuildList;
	private IEnumerator StartToShowBuilding()
	{
		// For every entry but the last, the smoke and the rise start together. The wait after them
		// is 1s after index 1 and 0.5s otherwise. For the last entry, the rise comes 1s after its
		// smoke. With four entries, rises start at 0, 0.5, 1.5 and 3.0 seconds.
		for(int i=0; i<ShowBuildList.Count; i++)
		{
			if(i < ShowBuildList.Count -1)
			{
				if(i == 1)
				{
		            GameManager.GetInstance().StartCoroutine(buildViewList[ShowBuildList[i]].ShowEffect());
					BuildingShow(buildViewList[ShowBuildList[i]]);
					yield return new WaitForSeconds(1);
				}
				else
				{
		            GameManager.GetInstance().StartCoroutine(buildViewList[ShowBuildList[i]].ShowEffect());
					BuildingShow(buildViewList[ShowBuildList[i]]);
					yield return new WaitForSeconds(0.5f);
				}
			}
			else
			{
		        GameManager.GetInstance().StartCoroutine(buildViewList[ShowBuildList[i]].ShowEffect());
				yield return new WaitForSeconds(1);
				BuildingShow(buildViewList[ShowBuildList[i]]);
			}

		}


	}

	public void BuildingShow(BuildView build)
	{
		build.GetComponent<Animation>().Play("ShowBuild2");
	}

	private void Update()
	{
	}

	// Use this for initialization
	void Start () {
		// Static access works only after this runs.
		instance = this;
	}

	public void Init()
	{
		ConstructionController buildingController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
		// Rebuilds the controller's list so its order matches buildViewList. Each view's Type
		// selects its Construction.
		buildingController.BuildingList.Clear();
		for(int i=0; i<buildViewList.Count; i++)
		{

			Construction build = buildingController.GetBuilding((byte)buildViewList[i].Type);

			buildViewList[i].SetBuildingData(build);

			buildingController.BuildingList.Add(build);
		}
		FinishInit = true;
	}

	public BuildView GetBuildView(BuildingType type)
	{
		foreach(BuildView bv in buildViewList)
		{
			// Matches on the attached Construction's type rather than the view's Type field, so it
			// depends on Init. The first match wins.
			if(type == bv.GetBuilding().getBuildingType())
			{
				return bv;
			}
		}
		Debug.LogError("找不到这个建筑的显示对象");
		return null;
	}

	public void ReplaceObj(BuildingType type, int ID)
	{
		// ID is 1-based, so ID 1 is buildViewList[0]. A view with no model is left unchanged.
		if(buildViewList[ID - 1].model != null)
		{
			DestroyImmediate(buildViewList[ID - 1].model);
			// For types other than these four gun kinds, the old model is destroyed and nothing
			// replaces it.
			switch(type)
			{
			case BuildingType.ARCHIBALDGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild(buildViewList[ID - 1].gameObject,
				                                                                       ResManager.LoadExist(Config.ComponentItemPath + Config.ArchibaldGun) as GameObject);
				break;
			case BuildingType.BANKGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild(buildViewList[ID - 1].gameObject,
				                                                                       ResManager.LoadExist(Config.ComponentItemPath + Config.BankGun) as GameObject);
				break;
			case BuildingType.ROCKETGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild(buildViewList[ID - 1].gameObject,
				                                                                       ResManager.LoadExist(Config.ComponentItemPath + Config.RocketGun) as GameObject);
				break;
			case BuildingType.EMPTYGUN:
				buildViewList[ID - 1].model = NGUITools.AddChild(buildViewList[ID - 1].gameObject,
				                                                                       ResManager.LoadExist(Config.ComponentItemPath + Config.EmptyGun) as GameObject);
				break;
			}
		}
	}

	public IEnumerator OpenNewBuilding(BuildingType type)
	{
		// 如果当前panel不是基地面板，则等待
		while(!PanelManager.GetInstance().GetCurrentPanel().name.Equals("PlayerPanel") ||
			  PlayerPanel.instance.islandPanel.buildItem.gameObject.activeInHierarchy)
		{
			// Polls every 0.1 seconds until the condition above clears.
			yield return new WaitForSeconds(0.1f);
		}
		GameObject target = buildingController.OpenBuilding(type);
		// The camera aims at the opened building, offset by LerpX and LerpZ, and keeps its current
		// height.
		Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, 
		                            BuildingCamera.instance.transform.position.y, 
		                            target.transform.position.z + BuildingCamera.instance.LerpZ);

		BuildView view = GetBuildView(type);
		string str = buildingController.GetName((byte)type) + "  " + Config.ConfigString[194];
		TipManager.GetInstance().ShowStringTip(str);
		GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.OpenBuilding(T_pos, view));
	}
}
