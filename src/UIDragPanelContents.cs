/*
 * UIDragPanelContents adds nothing, behaving exactly as UIDragScrollView.
 */
using UnityEngine;

public class UIDragPanelContents : UIDragScrollView 
{

}
