/*
 * A category tab in the GM help panel. Gm0nlinepanel.Refresh calls SetLight on the selected tab
 * and SetDark on the rest, which toggles the background and the label color. onPressed maps a
 * button's name to the static curAskType, which all instances share.
 */
using UnityEngine;

public class MyAskEnumItem : MonoBehaviour 
{
    public enum askType
    { 
        bug = 0,
        set = 1,
        pay = 2,
        other = 3
    }

    public static askType curAskType = 0;

    public GameObject UIBG;
    public UILabel uilable;
    bool ispre;

    public string curGo;

    public void Show()
    {
        UIBG.SetActive(false);
        ispre = false;
    }

    /// <summary>
    /// Any name other than BTElement0 to BTElement2 selects other.
    /// </summary>
    public void onPressed(GameObject go)
    {
        if (go.name == "BTElement0")
        {
            curAskType = askType.bug;
        }
        else if (go.name == "BTElement1")
        {
            curAskType = askType.set;
        }
        else if (go.name == "BTElement2")
        {
            curAskType = askType.pay;
        }
        else
        {
            curAskType = askType.other;
        }
         
    }
    public void SetLight()
    {
        UIBG.gameObject.SetActive(true);
        uilable.color = Color.green;
    
    }
    public void SetDark()
    {
        UIBG.gameObject.SetActive(false);
        uilable.color = new Color(0.29f, 0.79f, 1);
    }
}
