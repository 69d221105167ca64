/*
 * An empty panel type deriving from BasePanel, with no members of its own.
 */
using UnityEngine;

public class BuildShowPanel : BasePanel {
	
}
