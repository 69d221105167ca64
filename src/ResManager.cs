// The game's resource manager: loads resources (Resources.Load, cached), the client version and the resource version check against the login server.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public class ResManager : MonoBehaviour
{
    /// <summary>A client or resource version (major.minor.resource).</summary>
    public class Version
    {
        public string version1 = "0";
        public string version2 = "0";
        public string version3 = "0";
        /// <summary>Size of the resource update in KB.</summary>
        public int fileSize;
        public string url = string.Empty;

        public string ToMyString()
        {
            return version1 + "." + version2 + "." + version3;
        }
    }

    private static ResManager instance;
    private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public bool isNetError = false;
    private WWW download;
    private bool downloadEnd = true;

    public static ResManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("ResManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ResManager>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>The resource at path (loaded once, then kept).</summary>
    public static Object LoadExist(string path)
    {
        Object o;
        if (cache.TryGetValue(path, out o) && o != null) return o;
        o = Resources.Load(path);
        if (o == null) Debug.LogWarning("ResManager: no resource " + path);
        else cache[path] = o;
        return o;
    }

    /// <summary>Loads asynchronously: the resource is there from the next frame.</summary>
    public IEnumerator Load(string path, ResGameObject res)
    {
        yield return null;
        res.obj = LoadExist(path);
    }

    public IEnumerator LoadLuckyDrawTexture(string path, UITexture texture)
    {
        Texture t = LoadExist(path) as Texture;
        if (t != null && texture != null) texture.mainTexture = t;
        yield break;
    }

    /// <summary>The client's version: Config's, with the resource part raised by a downloaded update.</summary>
    public Version GetClientVersion()
    {
        Version v = new Version();
        v.version1 = Config.Version1;
        v.version2 = Config.Version2;
        v.version3 = Config.Version3;
        int res = PlayerPrefs.GetInt("ResVersion3", 0), own;
        if (int.TryParse(v.version3, out own) && res > own) v.version3 = res.ToString();
        return v;
    }

    public bool IsDownloadEnd()
    {
        return downloadEnd;
    }

    public float GetDownloadPro()
    {
        return download == null ? 0f : download.progress;
    }

    /// <summary>
    /// Asks the login server (Config.GetVersionInterface) for the current version: a newer major/minor
    /// version needs a new client (VersionErrorTip), a newer resource version is downloaded first.
    /// </summary>
    public IEnumerator JudgeVersion()
    {
        Version client = GetClientVersion();
        WWWForm form = new WWWForm();
        form.AddField("v1", client.version1);
        form.AddField("v2", client.version2);
        form.AddField("v3", client.version3);
        form.AddField("channel", AccountControl.GetCustomChannel().ToString());
        WWW www = new WWW(Config.LoginServerURL + Config.GetVersionInterface, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            isNetError = true;
            TipManager.GetInstance().ShowNoReconnectionTip(0, string.Empty);
            yield break;
        }
        isNetError = false;
        JsonData jd = JsonMapper.ToObject(www.text);
        Version server = new Version();
        server.version1 = jd["v1"].ToString();
        server.version2 = jd["v2"].ToString();
        server.version3 = jd["v3"].ToString();
        server.fileSize = (int)jd["fileSize"];
        server.url = jd["url"].ToString();
        if (Compare(server.version1, client.version1) > 0 || Compare(server.version2, client.version2) > 0)
        {
            TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
            yield break;
        }
        if (Compare(server.version3, client.version3) > 0 && server.url.Length > 0)
        {
            yield return StartCoroutine(DownloadResource(server));
        }
    }

    private static int Compare(string a, string b)
    {
        int x, y;
        int.TryParse(a, out x);
        int.TryParse(b, out y);
        return x.CompareTo(y);
    }

    /// <summary>Downloads a resource update into persistentDataPath and keeps its version.</summary>
    private IEnumerator DownloadResource(Version version)
    {
        downloadEnd = false;
        ResLoading.Show(version);
        download = new WWW(version.url.StartsWith("http") ? version.url : Config.FileServerURL + Config.FileDownInterface + version.url);
        yield return download;
        if (string.IsNullOrEmpty(download.error))
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "res_" + version.ToMyString()), download.bytes);
            PlayerPrefs.SetInt("ResVersion3", int.Parse(version.version3));
        }
        else
        {
            isNetError = true;
        }
        download = null;
        downloadEnd = true;
        ResLoading.Hide();
    }

    /// <summary>Downloads url as a test and logs how it went.</summary>
    public IEnumerator VersionDownTest(string url)
    {
        downloadEnd = false;
        download = new WWW(url);
        yield return download;
        Debug.Log("VersionDownTest " + url + ": " + (string.IsNullOrEmpty(download.error) ? download.bytes.Length + " bytes" : download.error));
        download = null;
        downloadEnd = true;
    }
}
