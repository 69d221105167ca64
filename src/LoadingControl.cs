/*
 * Runs a loading overlay that is opened and closed under a numeric load id. StartLoading is
 * ignored while a load is active, and EndLoading closes the overlay only when given the same id,
 * so one caller cannot close another's load. instance is set in Start, where the overlay is also
 * closed, so GetInstance returns null before then.
 */
using UnityEngine;
public class LoadingControl : MonoBehaviour {

    /// <summary>
    /// 隔多长时间开始加载
    /// </summary>
    private float mStartTime = 1.0f;
    private static LoadingControl instance = null;
    private int mLoadId;
    public GameObject loadObj;
    private bool needload = false;
    private bool isLoading = false;
    public GameObject background;
    public BoxCollider bc;
    private float time;

    public static LoadingControl GetInstance()
    {
        return instance;
    }
	void Awake () 
    {
	
	}
	// Use this for initialization
	void Start () 
    {
        instance = this;
        EndLoading(0);
	}
	// Update is called once per frame
	void Update () 
    {
        // Timing runs only when the indicator is wanted: the indicator object appears after
        // mStartTime seconds, and once 3 seconds pass with load id 0 a reconnection coroutine is
        // started on GameManager.
        if(needload)
        {
            time += Time.deltaTime;
            if(time >=mStartTime && loadObj.activeSelf==false)
            {
                NGUITools.SetActive(loadObj, true);
            }
            if(mLoadId== 0 && time>=3f)
            {
                mLoadId = 0;
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().Reconnection());
            }
        }
	}
    /// <summary>
    /// With withoutload true the indicator object is shown at once and Update does no timing;
    /// otherwise it starts hidden and appears after startTime seconds, 1 by default.
    /// </summary>
    public void StartLoading(int loadId = 0, bool withoutload = false,float startTime=1f)
    {
        if (!isLoading)
        {
            needload = !withoutload;
            mLoadId = loadId;
            mStartTime = startTime;
            time = 0;
            NGUITools.SetActive(this.gameObject, true);
            NGUITools.SetActive(loadObj, withoutload);
            isLoading = true;
        }
    }
    public void EndLoading(int loadId = 0)
    {
        if (mLoadId == loadId)
        {
            mLoadId = 0;
            time = 0;
            NGUITools.SetActive(this.gameObject, false);
            isLoading = false;
        }
    }
    public bool IsLoading()
    {
        return isLoading;
    }
}
