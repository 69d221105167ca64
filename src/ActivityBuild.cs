/*
 * Unity component whose OnClick method has an empty body.
 */
using UnityEngine;

public class ActivityBuild : MonoBehaviour {

    void OnClick()
    {
    }
}
