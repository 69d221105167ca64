/*
 * On a portrait screen, sets the UIRoot's manualHeight so that manualWidth spans the screen width.
 */
using UnityEngine;
using System;

public class UIRootExtend : MonoBehaviour {
    private UIRoot _UIRoot;
    public int manualWidth= 640;

    void Awake()
    {
        _UIRoot = GetComponent<UIRoot>();
    }

	void Start () {
        if (Screen.width < Screen.height)
        {
            // Example: 1080x1920 with manualWidth 640 gives 1920/1080*640 = 1137.78, which rounds
            // to 1138.
            _UIRoot.manualHeight = System.Convert.ToInt32((System.Convert.ToSingle(Screen.height) / System.Convert.ToSingle(Screen.width) * System.Convert.ToSingle(manualWidth)));
        }
	}

}
