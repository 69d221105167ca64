using UnityEngine;

/// <summary>
/// Holds inspector references to scene objects and a font; Start and Update do nothing.
/// </summary>
public class WarShipTest : MonoBehaviour
{
    public GameObject rootObj;
    public GameObject smokeObj;
    public GameObject root2Obj;
    public Font font;

    void Start()
    {

    }

    void Update()
    {

    }
}
