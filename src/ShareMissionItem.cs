/*
 * Draws one share-mission row. It shows the mission name and progress, and once the count reaches
 * 1 it swaps the go-to button for the shared marker. gotopanel starts the controller's navigation
 * coroutine on GameManager, so it keeps running if this row is disabled.
 */
using UnityEngine;

public class ShareMissionItem : MonoBehaviour,IItemValue {

    private ShareMissionData sharemissiondata;
	public UILabel titleDesc;
	public UILabel curnums;
	public GameObject gotoBT;
	public GameObject isShare;

	private ShareMissionController sharemissioncontroller{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController;
		}
	}


	public void SetItemValue (object item)
    {
		sharemissiondata = (ShareMissionData)item;
		titleDesc.text = sharemissiondata.sharemissioninfo.name;
        // Shows count over target, e.g. count 1 with times 3 reads "1/3"; the info is looked up
        // separately on each access.
        curnums.text = sharemissiondata.eachNums.ToString()+ "/" + sharemissiondata.sharemissioninfo.times;

		if(sharemissiondata.eachNums>=1)
		{
			isShare.SetActive(true);
			gotoBT.SetActive(false);
		}else
		{
			isShare.SetActive(false);
			gotoBT.SetActive(true);
		}
	}

	public void gotopanel()
	{
		// Runs on GameManager rather than on this row; a row's own coroutines stop when its object
		// is deactivated.
		GameManager.GetInstance().StartCoroutine(sharemissioncontroller.getgocurpanel(sharemissiondata.sharemissioninfo));
		
	}


	public object GetItemValue ()
    {
		return sharemissiondata;
	}
}
