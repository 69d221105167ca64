/*
 * Shows a building's remaining time as six digit sprites, HH MM SS, redrawn every frame. When the
 * time reaches zero, it switches a Normal cut way to Force and destroys its own GameObject at
 * once. Update reads build, so SetItemValue must run first.
 */
using UnityEngine;

public class TimeCountBuildItem : MonoBehaviour, IItemValue {

    public UISprite[] sprite;
    public Construction build;
    ConstructionController buildingController;
    ConstructionInfo Info;
    public UISprite timeSprite;
    public string preText;
    public bool IsDestroy = false;
    public void SetItemValue(object item)
    {
        build = (Construction)item;
        buildingController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        Info = build.GetBuildingInfo();
        showTime();
    }

   

    public void showTime()
    {
       
        // Checked every frame, so the first frame at or below zero ends this item.
        if (build.time.currentTime <= 0f)
        {
            UnityEngine.Debug.LogError(build.cutWay);
            if (build.cutWay == CutWay.Normal)
            {
                
                build.cutWay = CutWay.Force;
            }
            DestroyImmediate(this.gameObject);
        }
        else {
            // Example: 3725 seconds gives 1 hour, (3725 % 3600)/60 = 2 minutes and 5 seconds,
            // shown as 01 02 05. Hours are not capped, so 100 hours or more gives a tens sprite
            // named with 10 or higher.
            int tempHour = (int)(build.time.currentTime / 3600);
            FunDo(tempHour, 0);
            int tempMinuse = ((int)build.time.currentTime % 3600) / 60;
            FunDo(tempMinuse, 2);
            int tempSec = ((int)build.time.currentTime % 3600) % 60;
            FunDo(tempSec, 4);
        }
    }
    public object GetItemValue()
    {
        return build;
    }

    /// <summary>
    /// Puts a value's tens digit in sprite[count] and its units digit in sprite[count+1], named
    /// preText plus the digit. sprite must have at least six entries.
    /// </summary>
    void FunDo(int temp, int count)
    {
        int tempIndex1 = temp % 10;
        int tempIndex2 = temp / 10;
        sprite[count].spriteName = preText+tempIndex2.ToString();
        sprite[count + 1].spriteName = preText+tempIndex1.ToString();
    }

    void Update()
    {
        showTime();
    }

}
