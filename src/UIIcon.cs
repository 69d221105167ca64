// The game's icon widget: shows the texture of a ship, captain, skill, item, country... (Resources Icon/<folder>/<icon name>).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIIcon : MonoBehaviour
{
    /// <summary>
    /// The texture widget that Show fills; when null, Show only records url.
    /// </summary>
    public UITexture icon;
    /// <summary>When set, the icon takes its texture's own size.</summary>
    public bool isChangeSize = false;
    /// <summary>The resource path of the icon shown.</summary>
    public string url = string.Empty;

    /// <summary>
    /// Maps a class name to its icon folder prefix; PathOf tries the object's type and then each
    /// base type. Keys are class names, so a renamed class no longer matches. SailorInfo's path is
    /// used as is, without the Icon/ prefix.
    /// </summary>
    private static readonly Dictionary<string, string> folders = new Dictionary<string, string>
    {
        { "WarshipInfo", "Icon/" + Config.ShipIconPath }, { "AbsWarship", "Icon/" + Config.ShipIconPath },
        { "OfficerInfo", "Icon/" + Config.CaptainIconPath }, { "Officer", "Icon/" + Config.CaptainIconPath },
        { "SpellInfo", "Icon/" + Config.SkillIconPath }, { "SpellForPlayer", "Icon/" + Config.SkillIconPath },
        { "SailorInfo", Config.SailorsIconPath },
        { "NationInfo", "Icon/" + Config.NationIconPath },
        { "ProjectInfo", "Icon/" + Config.InstituteIconPath },
        { "UnitInfo", "Icon/" + Config.UnitIconPath },
        { "GuankaSceneInfo", "Icon/" + Config.GuankaIconPath },
        { "MedalInfo", "Icon/" + Config.MedalIconPath },
    };

    /// <summary>
    /// Large-icon folders for SetBigIcon; types missing here fall back to folders in PathOf.
    /// </summary>
    private static readonly Dictionary<string, string> bigFolders = new Dictionary<string, string>
    {
        { "OfficerInfo", "Icon/" + Config.CaptainIconBigPath }, { "Officer", "Icon/" + Config.CaptainIconBigPath },
    };

    /// <summary>Shows Icon/path.</summary>
    public void SetIcon(string path)
    {
        SetIcon(path, -1, -1, -1, -1, -1);
    }

    /// <summary>Shows Icon/path; a size of -1 (or a position/depth of -1) leaves the widget's own.</summary>
    public void SetIcon(string path, int width, int height, int x, int y, int depth)
    {
        // A null path becomes empty, which Show treats as no icon: the widget is hidden and its
        // texture cleared.
        Show(path == null ? string.Empty : "Icon/" + path, width, height, x, y, depth);
    }

    /// <summary>Shows the icon of a game object (its icon name, in its kind's folder).</summary>
    public void SetIcon<T>(T obj, int width = -1, int height = -1)
    {
        // A string is taken as a path under Icon/, not looked up by type.
        if (obj is string)
        {
            SetIcon(obj as string, width, height, -1, -1, -1);
            return;
        }
        Show(PathOf(obj, folders), width, height, -1, -1, -1);
    }

    public void SetBigIcon<T>(T obj)
    {
        Show(PathOf(obj, bigFolders), -1, -1, -1, -1, -1);
    }

    /// <summary>A dead unit's icon is greyed.</summary>
    public void SetDead(bool isDead)
    {
        if (icon != null) icon.color = isDead ? Config.GetColorOfGray() : Color.white;
    }

    private void Show(string path, int width, int height, int x, int y, int depth)
    {
        url = path;
        if (icon == null) return;
        icon.gameObject.SetActive(path.Length > 0);
        icon.mainTexture = path.Length > 0 ? Resources.Load<Texture>(path) : null;
        // MakePixelPerfect runs before the given sizes, so an explicit width or height wins over
        // the texture's own size.
        if (isChangeSize) icon.MakePixelPerfect();
        if (width >= 0) icon.width = width;
        if (height >= 0) icon.height = height;
        // Either coordinate may be given alone; the other one and z keep their current values.
        if (x != -1 || y != -1)
        {
            Vector3 p = icon.transform.localPosition;
            icon.transform.localPosition = new Vector3(x != -1 ? x : p.x, y != -1 ? y : p.y, p.z);
        }
        if (depth >= 0) icon.depth = depth;
    }

    private static string PathOf(object obj, Dictionary<string, string> map)
    {
        if (obj == null) return string.Empty;
        string folder = null;
        // Walks from the object's own type up its base types until a folder is found; with
        // bigFolders, each type also tries folders before moving on to its base.
        for (Type t = obj.GetType(); t != null && folder == null; t = t.BaseType)
        {
            if (!map.TryGetValue(t.Name, out folder) && map != folders) folders.TryGetValue(t.Name, out folder);
        }
        // The object's own icon member wins; only when it has none are its public members ending
        // in Info searched.
        string name = IconName(obj);
        if (name == null)
        {
            // a wrapper (ship, captain, sailor data...): the icon of the info it holds
            foreach (MemberInfo m in obj.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!(m.Name.EndsWith("Info") || m.Name.EndsWith("info"))) continue;
                object inner = Get(obj, m);
                if (inner == null || inner is string) continue;
                name = IconName(inner);
                if (name == null) continue;
                // If the outer type has no folder, the inner object's whole path is used;
                // otherwise the outer folder is kept with the inner name.
                if (folder == null) return PathOf(inner, map);
                break;
            }
        }
        // Example: an object whose type matches no folder but whose icon is 12 gives Icon/ plus
        // PropIconPath plus 12.
        return name == null ? string.Empty : (folder ?? "Icon/" + Config.PropIconPath) + name;
    }

    private static string IconName(object obj)
    {
        // Tries these member names in order and returns the first non-null value as text, so icon
        // wins over spriteName.
        foreach (string n in new string[] { "icon", "iconName", "iconId", "spriteName" })
        {
            MemberInfo[] ms = obj.GetType().GetMember(n, BindingFlags.Public | BindingFlags.Instance);
            if (ms.Length == 0) continue;
            object v = Get(obj, ms[0]);
            if (v != null) return v.ToString();
        }
        return null;
    }

    private static object Get(object obj, MemberInfo m)
    {
        try
        {
            if (m is FieldInfo) return ((FieldInfo)m).GetValue(obj);
            PropertyInfo p = m as PropertyInfo;
            // Indexers and write-only properties are skipped, and any exception while reading
            // yields null, so a failing getter counts as no value.
            if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) return p.GetValue(obj, null);
        }
        catch (Exception) { }
        return null;
    }
}
