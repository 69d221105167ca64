/*
 * Drives the floating name tag over a building in the scene. SetItemValue takes a BuildView and
 * hides the tag when the view is null or is the bar. Otherwise it binds UIFollowTarget so the
 * label tracks the view's name anchor, using the UI camera and the main camera. It then writes the
 * name and level, and replaces them with an unlock condition when the building is CLOSED. Finally
 * it sets the red point from the construction controller. GetItemValue returns the bound view.
 */
using System;
using System.Timers;
using UnityEngine;
public class BuildingNameItem : MonoBehaviour,IItemValue {

    public BuildView view;
    public UILabel Label_name;
    public UILabel Label_lv;
    public UILabel Label_State;
    public GameObject redPointObj;

    private UIFollowTarget UItarget;

    private ConstructionController buildingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        }
    }
    public void SetItemValue(object item)
    {
        view = (BuildView)item;
        if (view != null)
        {
            if (view.Type == BuildingType.BAR)
            {
                this.gameObject.SetActive(false);

                return;
            }

            // A UIFollowTarget must be on the same object.
            UItarget = GetComponent<UIFollowTarget>();
            UItarget.uiCamera = PanelManager.GetInstance().uicamera.camera;
            UItarget.gameCamera = Camera.main;
            UItarget.target = view.NameTarget;
            this.gameObject.SetActive(true);

            if (redPointObj)
            {
                NGUITools.SetActive(redPointObj, false);
            }
            Construction building = view.GetBuilding();
            ConstructionOpenInfo info = ConstructionPool.GetOpenInfo((byte)building.getBuildingType());
            Label_name.text = view.GetBuilding().GetBuildingInfo().name;
            string lv_des = string.Empty; ;
            if (view.GetBuilding().GetBuildingInfo().level > 0)
            {
                lv_des = "Lv" + view.GetBuilding().GetBuildingInfo().level + "";
                Label_lv.gameObject.SetActive(true);
                // With a level, the name moves 27 left and the level label sits to its right at
                // name.x + width/2 + 12. For example, a width of 80 puts it at 25.
                Label_name.transform.localPosition = new Vector3(-27f, 0, 0);
            }
            else
            {
                Label_lv.gameObject.SetActive(false);
                Label_name.transform.localPosition = new Vector3(0f, 0, 0);
            }
            if (Label_lv)
            {
                Label_lv.transform.localPosition = new Vector3(Label_name.transform.localPosition.x + Label_name.width / 2 + 12f, Label_name.transform.localPosition.y, Label_name.transform.localPosition.z);
                Label_lv.text = lv_des;
            }

            // limitType 1 or 2 picks a config text; any other value leaves it empty. America and
            // Germany put the level after the whole template, while other areas insert limit text
            // plus level where {A} stands.
            if (building.GetBuildingState() == BuildingState.CLOSED)
            {
                string limitStr = string.Empty;
                if (info.limitType == 1)
                {
                    limitStr = Config.ConfigString[2061];
                }
                else if (info.limitType == 2)
                {
                    limitStr = Config.ConfigString[2060];
                }
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
                {

                    Label_State.text = Config.ConfigString[647].Replace("{A}", limitStr) + info.lv.ToString();
                }
                else
                {
                    Label_State.text = Config.ConfigString[647].Replace("{A}", limitStr + info.lv.ToString());
                }
                Label_name.gameObject.SetActive(false);
                Label_lv.gameObject.SetActive(false);
            }
            else
            {
                // Both labels are turned back on, undoing the hide from the CLOSED case.
                Label_name.gameObject.SetActive(true);
                Label_lv.gameObject.SetActive(true);
                Label_State.text = string.Empty;
            }

            if (redPointObj)
            {

                // The red point is driven only by the controller's check for this view's type.
                if (buildingController.IsNeedRedPoint(view.Type))
                {
                    NGUITools.SetActive(redPointObj, true);
                }
                else
                {
                    NGUITools.SetActive(redPointObj, false);
                }
            }

        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public object GetItemValue()
    {
        return this.view;
    }

    private ActivityController activityController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; } }
    private InstituteController instituteController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; } }
    private ShipHouseController shipHouseController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; } }
    private ShipBluePrintsController shipBluePrintsController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController; } }
}
