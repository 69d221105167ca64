/*
 * At start, shows this object when isShenHeShow matches AccountControl.isExamineMode and hides it
 * otherwise.
 */
using UnityEngine;

public class ShenHeShowHide : MonoBehaviour
{
    public bool isShenHeShow = true;//是否在审核舰显示该物体，r如果为false，则在正常运营时显示该物体

    void Start()
    {
        if (AccountControl.isExamineMode)
        {
            gameObject.SetActive(isShenHeShow);
        }
        else
        {
            gameObject.SetActive(!isShenHeShow);
        }
    }

}
