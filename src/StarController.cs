/*
 * Bootstraps the scene. Awake registers the instance and passes OpenMicsofoto to
 * ChongZhiController. Start creates a persistent Controller object once and starts the main music.
 */
using UnityEngine;
public class StarController : MonoBehaviour
{
	/// <summary>
	/// 用于说明是否开启微视拍照上传.
	/// </summary>
	public bool OpenMicsofoto;

	/// <summary>
	/// 用于说明游戏的渠道号.
	/// </summary>
	public ChannelType channel = ChannelType.WPFULL;

	/// <summary>
	/// 用于说明支付渠道包的渠道类型，以区分不同商店的SDK.
	/// </summary>
	public StoreType  BranchChannel = StoreType.GOOGLE_PLAY;
	
	
	public GameObject Controller;
	public GameObject Clone;
	public GameObject CallBackGameObject;
	
	public static bool IsOne = false;

    private static StarController instance;
	
	public static StarController GetInstance()
	{
		// Returns null until Awake has run.
		return instance;
	}

	void Awake()
	{
        instance = this;
		ChongZhiController.OpenMicsofoto = OpenMicsofoto;
	}
	void Start ()
	{
		Debug.Log("'Login' scene loaded !");
		
		// The clone is named Controller and kept across scene loads, so later loads find it by
		// name and skip creating a duplicate.
		if(!GameObject.Find("Controller"))
		{
		
			Clone = Instantiate(Controller) as GameObject;
			Clone.name = "Controller";
			
			DontDestroyOnLoad(Clone);
			
		}

			// Music is skipped when MusicManager.instance is null or the channel is
			// Android_LanGang.
			if(MusicManager.instance != null  && AccountControl.Channel!=ChannelType.Android_LanGang)
			{
				MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
			}else
			{
			}
	}
}
