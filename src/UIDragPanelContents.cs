/*
 * UIDragPanelContents adds nothing, behaving exactly as UIDragScrollView.
 */
using UnityEngine;
using XMLData;

public class UIDragPanelContents : UIDragScrollView 
{

}
