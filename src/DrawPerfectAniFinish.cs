/*
 * Shakes shakeObj by shakeVec for half a second whenever AnimationFinish is called.
 */
using UnityEngine;

public class DrawPerfectAniFinish : MonoBehaviour
{
    public GameObject shakeObj;
    public Vector3 shakeVec = new Vector3(0.01f, 0.01f, 0.01f);

    public void AnimationFinish()
    {
        iTween.ShakePosition(shakeObj, shakeVec, 0.5f);
    }
}
