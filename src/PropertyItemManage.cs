/*
 * Only holds a list of PropertyTextItem components, filled in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropertyItemManage : MonoBehaviour {

    public List<PropertyTextItem> ItemList;
}
