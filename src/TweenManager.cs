using UnityEngine;

public class TweenManager : MonoBehaviour {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnEnable()
	{
		//当节点creament时 如果有创建的动画会导致节点的DisActive,所以增加creament动画就将它激活
		if(this.GetComponent<UITweener>())
		{
			this.GetComponent<UITweener>().ResetToBeginning();
         	this.GetComponent<UITweener>().PlayForward();
		}
	}
}
