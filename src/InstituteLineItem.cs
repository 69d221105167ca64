/*
 * Draws the connector lines from one research tree node down to its children. The sprite for each
 * line depends on whether the node's current level meets the level that child requires. The number
 * of sprites in spriteList picks the layout: one, two or three children. The child requirements
 * come from InstitutePool's tree info for the node's type. When a single child has several
 * parents, the line is mirrored and shifted by where this node sits in InstituteController's
 * parent list for that child, so converging lines meet from both sides.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstituteLineItem : MonoBehaviour
{
    
    /// <summary>
    /// Assigned in the scene; its count, not the tree data, decides which layout branch runs, so it
    /// has to match the node's child count.
    /// </summary>
    public List<UISprite> spriteList;
    
    public void Refresh(ProjectInfo curInfo)
    {
        ProjectTreeInfo info = InstitutePool.GetProjectTreeInfo(curInfo.type);
        switch (spriteList.Count)
        {
            case 1:
                // A required level of 0 hides the single line by clearing its sprite name.
                if (info.GetNextNeedLvList()[0] != 0)
                {
                    byte nextChildType = info.GetNextProjectTypeList()[0];
                    List<byte> parentTypeList = instituteController.GetParentTypeList(nextChildType);
                    // A child with more than one parent gets the converging-line sprite pair; a
                    // child with one parent gets the straight pair.
                    if (parentTypeList.Count > 1)
                    {
                        if (curInfo.lv >= info.GetNextNeedLvList()[0])
                        {
                            spriteList[0].spriteName = "yanjiusuo_jiant_3";
                        }
                        else
                        {
                            spriteList[0].spriteName = "yanjiusuo_jiant_4";
                        }
                        Vector3 pos = spriteList[0].transform.localPosition;
                        Vector3 angle = spriteList[0].transform.localEulerAngles; 
                        
                        if (parentTypeList.IndexOf(curInfo.type) == 0)//如果当前节点是该节点父节点里的第一个
                        {
                            // The first-found parent draws its half on the right of the anchor,
                            // unrotated; any other parent draws it mirrored on the left through a
                            // 180 degree turn around y. UISprite width is an int, so a width of 50
                            // gives x = 26 or x = -25.
                            pos.x = spriteList[0].width / 2 + 1;
                            angle.y = 0;
                        }
                        else
                        {
                            pos.x = -spriteList[0].width / 2;
                            angle.y = 180;
                        }
                        spriteList[0].transform.localPosition = pos;
                        spriteList[0].transform.localEulerAngles = angle;
                    }
                    else
                    {
                        if (curInfo.lv >= info.GetNextNeedLvList()[0])
                        {
                            spriteList[0].spriteName = "yanjiusuo_jiant_5";
                        }
                        else
                        {
                            spriteList[0].spriteName = "yanjiusuo_jiant_6";
                        }
                    }
                }
                else
                {
                    spriteList[0].spriteName = string.Empty;
                }
                break;
            case 2:
                // spriteList is indexed by the need-level list, so the tree info must not list
                // more children than there are sprites.
                for (int i = 0; i < info.GetNextNeedLvList().Count; i++)
                {
                    if (curInfo.lv >= info.GetNextNeedLvList()[i])
                    {
                        spriteList[i].spriteName = "yanjiusuo_jiant_1";
                    }
                    else
                    {
                        spriteList[i].spriteName = "yanjiusuo_jiant_2";
                    }
                }
                break;
            case 3:
                for (int i = 0; i < info.GetNextNeedLvList().Count; i++)
                {
                    if (curInfo.lv >= info.GetNextNeedLvList()[i])
                    {
                        if (i == 1)//中间的节点指向其左右两边子节点的竖线会不一样，要单独判断
                        {
                            spriteList[i].spriteName = "yanjiusuo_jiant_5";
                        }
                        else
                        {
                            spriteList[i].spriteName = "yanjiusuo_jiant_1";
                        }
                    }
                    else
                    {
                        if (i == 1)//中间的节点指向其左右两边子节点的竖线会不一样，要单独判断
                        {
                            spriteList[i].spriteName = "yanjiusuo_jiant_6";
                        }
                        else
                        {
                            spriteList[i].spriteName = "yanjiusuo_jiant_2";
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    private InstituteController instituteController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        }
    }
}
