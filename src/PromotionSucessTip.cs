/*
 * Removes its tip object when its animation ends or after two seconds.
 */
using UnityEngine;

public class PromotionSucessTip : MonoBehaviour 
{
    public void AnimationFinish()
    {
        NGUITools.Destroy(gameObject);
    }

    void Start()
    {
        Destroy(gameObject,2);
    }

}
