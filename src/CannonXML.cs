/*
 * Converts between a cannon's placement on a ship model and one layout row. One constructor
 * captures a placed cannon's local position, Y rotation, scale, fire point count and main/assist
 * type. SetCannon applies a row back onto a cannon and creates its fire points.
 */
using UnityEngine;

/// <summary>
/// 船只模型上一个炮位的布局（Data/shipCannon 一行）：位置、朝向、大小、炮口数
/// </summary>
public class CannonXML
{
    public string shipName;
    public int index;
    public float posX, posY, posZ;
    public float rotY;
    public float sizeX = 1, sizeY = 1, sizeZ = 1;
    public int firePosCount = 1;
    /// <summary>
    /// 1 marks a main gun; any other value an assist gun.
    /// </summary>
    public int isMain = 1;

    public CannonXML() { }

    public CannonXML(Cannon cannon, int index)
    {
        this.index = index;
        // A cannon with no owner is stored under an empty ship name.
        shipName = cannon.belongTo != null ? cannon.belongTo.name : string.Empty;
        Vector3 pos = cannon.transform.localPosition;
        posX = pos.x; posY = pos.y; posZ = pos.z;
        // Only the Y angle is kept; SetCannon sets X and Z to zero.
        rotY = cannon.transform.localEulerAngles.y;
        Vector3 scale = cannon.transform.localScale;
        sizeX = scale.x; sizeY = scale.y; sizeZ = scale.z;
        // A cannon with no fire point array is stored with a count of 0.
        firePosCount = cannon.firePosition != null ? cannon.firePosition.Length : 0;
        isMain = cannon.cannonType == ArtilleryType.Main ? 1 : 0;
    }

    public Vector3 size { get { return new Vector3(sizeX, sizeY, sizeZ); } }

    /// <summary>
    /// 按布局摆放炮位并生成炮口
    /// </summary>
    public void SetCannon(Cannon cannon)
    {
        cannon.transform.localPosition = new Vector3(posX, posY, posZ);
        cannon.transform.localEulerAngles = new Vector3(0, rotY, 0);
        cannon.transform.localScale = size;
        cannon.cannonType = isMain == 1 ? ArtilleryType.Main : ArtilleryType.Assist;
        cannon.unitType = isMain == 1 ? UnitType.MAINGUN : UnitType.ASSISTGUN;
        // Fire points are rebuilt only when the count differs. New points sit 0.5 apart around the
        // centre at y 1, z 3; e.g. firePosCount 3 gives x of -0.5, 0 and 0.5, and a count of 1
        // gives x 0.
        if (cannon.firePosition == null || cannon.firePosition.Length != firePosCount)
        {
            cannon.firePosition = new Transform[firePosCount];
            for (int i = 0; i < firePosCount; i++)
            {
                GameObject fire = new GameObject("FirePos" + i);
                fire.transform.parent = cannon.transform;
                fire.transform.localPosition = new Vector3((i - (firePosCount - 1) * 0.5f) * 0.5f, 1f, 3f);
                cannon.firePosition[i] = fire.transform;
            }
        }
    }
}
