/*
 * Declares VipPanel as a BasePanel subclass that adds no members.
 */
using UnityEngine;

public class VipPanel : BasePanel
{
}
