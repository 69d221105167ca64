/*
 * Declares an empty VipItem class with no members.
 */
using UnityEngine;

public class VipItem 
{
	
}
