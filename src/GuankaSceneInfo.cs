/*
 * Holds one scene (chapter) row and derives its links and progress from it. The next scene comes
 * from the first '$'-separated token of nextSceneId, and the previous scene is found by scanning
 * every scene in the pool for one whose next scene is this one. Star totals come from the
 * controller's map list for this id. The three reward boxes unlock at 6, 12 and 18 stars, and
 * BoxStateList marks an untaken box with 1.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GuankaSceneInfo
{
    public int id;


    public string name;
    public string ShowName;
    public string nextSceneId;
    public int OpenNeedStarNum;
    public int AttackCountry;
    public float ApointX;
    public float ApointY;


    public int DefendCountry;
    public float DpointX;
    public float DpointY;

    public int quality;
    public string photo;
    public string map;


    /// <summary>
    /// Scenes start out CLOSE until something opens them.
    /// </summary>
    public GuankaState State = GuankaState.CLOSE;

    public List<byte> BoxStateList = new List<byte>();


    /// <summary>
    /// Recomputed on every read as the sum of StarNums over the controller's maps for this scene
    /// id.
    /// </summary>
    public int HasStarNum
    {
        get{
            var starNum = 0;
            var guankaList = guankaController.GetMapList(id);
            for (var i = 0; i < guankaList.Count; i++)
            {
                starNum += guankaList[i].StarNums;
            }
            return starNum;
        }
    }

    public int GetGuankaSceneTotalStar()
    {
      // Allows three stars for each map in the pool's list for this scene.
      return  GuankaPool.GetInstance().GetMapList(id).Count*3;
    }

    public GuankaSceneInfo NextSceneInfo
    {
        get
        {
            // Only the first '$'-separated token is used. For example, "12$5" links to scene 12,
            // while "0" or an empty first token means there is no next scene.
            var arr = nextSceneId.Split('$');
            if (arr.Length > 0 && arr[0] != null && !arr[0].Equals(string.Empty))
            {
                if (!arr[0].Equals("0"))
                {
                    var nextId = int.Parse(arr[0]);
                    return GuankaPool.GetInstance().GetSceneInfo(nextId);
                } else{
                    return null;
                }
            }
            return null;
        }
    }

    public GuankaSceneInfo ProSceneInfo
    {
        get
        {
            // A linear scan that reparses nextSceneId for every scene on each read; it returns the
            // first scene whose next scene is this instance.
            foreach (var info in GuankaPool.SceneTableInfo.Values)
            {
                if (info.NextSceneInfo == this)
                {
                    return info;
                }
            }
            return null;
        }
    }

    public GuankaSceneInfo JingYingGunaKa
    {
        get
        {
            // Quality 1 maps to id + 100 and quality 2 to id - 100 (for example, 105 and 205); any
            // other quality returns null.
            if (quality == 1)
            {
                return GuankaPool.GetInstance().GetSceneInfo(id + 100);
            }
            return null;
        }
    }

    public GuankaSceneInfo PuTongGunaKa
    {
        get
        {
            if (quality == 2)
            {
                return GuankaPool.GetInstance().GetSceneInfo(id - 100);
            }
            return null;
        }
    }


    public GuankaLevel GetLevel()
    {
        // Ids above 200 count as Hard and all others as Normal, so a quality-2 scene at id + 100
        // is Hard when its base id is above 100.
        if (id > 200)
        {
            return GuankaLevel.Hard;
        }
        return GuankaLevel.Normal;
    }

    public string GetCountName
    {
        get
        {
            // name must contain a '$'. For a name "A$B", GetCountName is "A" and GetSceneName is
            // "B"; with no '$', GetSceneName throws.
            var m = name.Split('$');
            var countryName = m[0];
            return countryName;
        }
    }

    public string GetSceneName
    {
        get
        {
            var m = name.Split('$');
            var sceneName = m[1];
            return sceneName;
        }
    }


    public string GetCount
    {
        get
        {
            // Returns only the single character just before the first '$' (for "x3$y" that is
            // "3"), or null when there is no '$'.
            for (int i = 0; i < name.Length;i++)
            {
                if (name[i].Equals('$'))
                {
                    var cuount = name[i - 1].ToString();
                    return cuount;
                }
            }
            return null;
        }
    }

    public void SetName()
    {
        var strArr = name.Split('$');
        // ShowName joins the first two '$' parts with nothing between them.
        ShowName = strArr[0] + strArr[1];
    }

    public void SetBox()
    {
        // Appends three untaken boxes, so it must be called only once per scene, or the list grows
        // to six entries and more.
        BoxStateList.Add(1);
        BoxStateList.Add(1);
        BoxStateList.Add(1);
    }

    GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    public bool IsNeedRedPoint()
    {
        for (int i = 0; i < BoxStateList.Count;i++ )
        {
            // True when some box is still untaken and the star count already reaches that box's
            // threshold.
            if (BoxStateList[i] == 1&&IsCanGetBox(i))
           {
               return true;
           }
        }
        return false;
    }

    public bool IsCanGetBox(int index)
    {
        // Box index i needs (i + 1) × 6 stars. With 13 stars, boxes 0 and 1 qualify and box 2 does
        // not.
        if (HasStarNum >= (index + 1)* 6)
        {
            return true;
        }
            return false;
    }
}
