/// <summary>
/// Carries a role-progress snapshot to ISDK.UpdateRoleData; sceneType is the one typed field, and
/// the rest are strings copied straight from FenvonexSDK.UpdataRoleData.
/// </summary>
public class RoleData
{
	public SceneType sceneType;
	public string accoutId;

	public string createRoleTime;
	public string roleId;
	public string roleName;
	public string level;
	public string vip;
	public string logicId;
	public string logicName;
	public string partyName;
	public string extra;
	public RoleData(SceneType scene, string accoutId, string createRoleTime, string roleId, string roleName, string lv, string vip, string logicId, string logicName, string partyName, string extra)
	{
		this.sceneType = scene;
		this.accoutId = accoutId;
		this.createRoleTime = createRoleTime;
		this.roleId = roleId;
		this.roleName = roleName;
		// The lv parameter is stored under the field name level.
		this.level = lv;
		this.vip = vip;
		this.logicId = logicId;
		this.logicName = logicName;
		this.partyName = partyName;
		this.extra = extra;
	}

}
