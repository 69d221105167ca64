/*
 * Wraps a native analytics SDK behind static methods on one persistent Unity component. launchApp
 * creates the shared handle iUniCloud. Until it runs, every track, enable and
 * response-registration call returns without effect, and isEnabled reports false. Most track
 * methods first write shared UCStats state (user, role, payment, partner, skill, equipment), then
 * build a string dictionary with a UCStats factory and send it through iUniCloud.trackEvent under
 * a fixed event name. Short overloads chain to full ones with null extras. SDK responses come back
 * as raw JSON through _onResponseDelegate, which wraps them in UCResponseData for the callback
 * stored by setResponseDelegate.
 */
using UnityEngine;
using System.Collections.Generic;

using com.pritadex.unicloud.unitysdk;

/// <summary>
/// Only the first instance to run Awake is kept, and nearly all members are static. The SDK handle
/// and callback therefore belong to the process, not to any one GameObject.
/// </summary>
public class UniCloud : MonoBehaviour {
    private const string sdkVersion = "UNITY API SP5";

    /// <summary>
    /// Launch settings edited in the Inspector. The static launchApp cannot read these instance
    /// fields; it takes the game ID, log level and channel as arguments instead.
    /// </summary>
    [SerializeField]
    private string unicloudGameID = "{UniCloud GameID}";
    [SerializeField]
    private UCUtil.LogLevel logLevel = UCUtil.LogLevel.Debug;
    [SerializeField]
    private string channel = "{channel name}";

    /// <summary>
    /// The shared SDK handle. It is null until launchApp runs and is replaced on every later
    /// launchApp call. Nearly every static method checks it for null before touching the SDK.
    /// </summary>
    private static IUniCloud iUniCloud;
	/// <summary>
	/// Custom ID given to launchApp. The registration, role, sign-in, logout, level, payment and
	/// coin track methods copy it into UCStats user Customid before each send.
	/// </summary>
	public static string _customID;
    public static string DeviceId;

    /// <summary>
    /// Caller's callback stored by setResponseDelegate. _onResponseDelegate invokes it once for
    /// each native response.
    /// </summary>
    private static System.Action<UCResponseData> responseDelegate;

    public bool autoStart = false;
    /// <summary>
    /// Read once in Awake. When true, the kept instance survives scene loads, so
    /// onReceiveNativeMessage still has a receiver after a scene change.
    /// </summary>
    public bool dontDestroy = true;

    /// <summary>
    /// Holds the first component that ran Awake. Nothing shown clears it, so later copies keep
    /// being rejected even if this object is destroyed.
    /// </summary>
    private static UniCloud instance = null;
    public static UniCloud Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Keeps one instance. A second copy, for example from reloading a scene that contains the
    /// prefab, is destroyed before it can run UCStats.Init again or overwrite instance.
    /// </summary>
    void Awake()
    {
		if (instance != null) {
			// Destroys the whole duplicate GameObject, not just this component, so any other
			// components on that object are lost as well.
			Destroy (gameObject);
			return;
		}

		instance = this;
		// UCStats is set up here, before any track call can build parameters from it. The
		// component must therefore be awake before the static API is used.
		_initConstantParameters();

		if (dontDestroy) {
			// Unity preserves the GameObject this component is attached to.
			DontDestroyOnLoad (this);
		}

    }

	/// <summary>
	/// Sends the same pause notification as OnApplicationPause(true), but on demand and without a
	/// lifecycle event. It builds a fresh parameter set from current UCStats state each time.
	/// </summary>
	public static void testOnPause()
	{
		if (iUniCloud == null) {
			return;
		}

		Dictionary<string, string> parameter = UCStats.CreateParameter();
		iUniCloud.onPause(parameter);
	}

    /// <summary>
    /// Unity calls this with true when the app loses focus to the background and false when it
    /// returns. The pause call carries a parameter dictionary; the resume call carries none.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (iUniCloud == null) {
            return;
        }

        if (pause) {
            Dictionary<string, string> parameter = UCStats.CreateParameter();
            iUniCloud.onPause(parameter);
            Debug.Log("test onPause");
        }
        else {
            iUniCloud.onResume();
        }
    }

	/// <summary>
	/// Launches with a fixed game ID, the Debug log level and the channel "Google Play". Only
	/// customId comes from the caller.
	/// </summary>
	public static void UnicLanunchApp(string customId)
	{
        Debug.Log("niCloud.launchApp ——————————>");
        UniCloud.launchApp ("{UniCloud GameID}", UCUtil.LogLevel.Debug, "Google Play", customId);
	}

	/// <summary>
	/// Each call drops any existing handle and creates a new UCAndroid one, so calling it twice
	/// restarts the SDK. The environment is always Production here. The channel is first written
	/// into UCStats user state and then read back from there for the SDK call.
	/// </summary>
	public static void launchApp (string unicloudGameID, UCUtil.LogLevel logLevel, string channel, string customId) {
		if (iUniCloud != null) {
			Debug.Log ("UniCloud: restarting");
		}

		iUniCloud = null;
		iUniCloud = new UCAndroid();

		if (iUniCloud == null) {
			Debug.Log ("UniCloud: SDK unsupport current platform");
			return;
		}

		// Storing the channel in shared UCStats makes it part of the user state that later
		// parameter builders can see.
		UCStats.TrackContent.user.Channel = channel;

		UCUtil.Environment environment = UCUtil.Environment.Production;

		// Set before the SDK call, so track calls made after launch copy this ID into Customid.
		_customID = customId;

		iUniCloud.launchApp(unicloudGameID, environment, logLevel, UCStats.TrackContent.user.Channel, customId);
	}

    /// <summary>
    /// Returns false before launchApp; afterwards it asks the SDK.
    /// </summary>
    public static bool isEnabled()
    {
        if (iUniCloud == null) {
            return false;
        }

        return iUniCloud.isEnabled();
    }

    /// <summary>
    /// Before launchApp this call is dropped rather than remembered, so enabling or disabling must
    /// happen after launch.
    /// </summary>
    public static void setEnabled(bool enabled)
    {
        if (iUniCloud == null) {
            return;
        }

        iUniCloud.setEnable(enabled);
    }

    /// <summary>
    /// Generic event path. The parameter dictionary goes to the SDK exactly as given, possibly
    /// null. No UCStats builder is applied and Customid is not updated.
    /// </summary>
    public static void trackEvent(string eventToken, Dictionary<string, string> parameter = null)
    {
        if (iUniCloud == null) {
            return;
        }

        iUniCloud.trackEvent(eventToken, parameter);
    }

    /// <summary>
    /// Revenue, event token and parameters go straight to the SDK; both optional arguments may be
    /// null.
    /// </summary>
    public static void trackRevenue(double revenue, string eventToken = null, Dictionary<string, string> parameter = null)
    {
        if (iUniCloud == null) {
            return;
        }

        iUniCloud.trackRevenue(revenue, eventToken, parameter);
    }

    /// <summary>
    /// Must be called after launchApp; before that it returns without storing the callback. The SDK
    /// receives listenerName and the private _onResponseDelegate, which converts raw JSON before
    /// calling the stored callback.
    /// </summary>
    public static void setResponseDelegate(System.Action<UCResponseData> responseDelegate, string listenerName = "UniCloud")
    {
        if (iUniCloud == null) {
            return;
        }

        UniCloud.responseDelegate = responseDelegate;
        iUniCloud.setResponseDelegateListener(listenerName);
        iUniCloud.setResponseDelegate(_onResponseDelegate);
    }

    /// <summary>
    /// The short overloads from here to trackObtainCoin forward null extras to their full versions,
    /// which do the handle check.
    /// </summary>
    public static void trackRegistration(string uuid, string userID, int userAge, int userGender)
    {
        trackRegistration(uuid, userID, userAge, userGender, null);
    }

    public static void trackRoleCreate(string uuid, string roleID, string server, int level, string nickname)
    {
        trackRoleCreate(uuid, roleID, server, level, nickname, null);
    }

    public static void trackSignin(string uuid, string roleID, string server, int level)
    {
        trackSignin(uuid, roleID, server, level, null);
    }

    public static void trackLogout()
    {
        trackLogout(null);
    }

    public static void trackLevelUp(int newLevel)
    {
        trackLevelUp(newLevel, null);
    }

    public static void trackPayment(string orderNum, string item, double money, int coin, string provide, string currency)
    {
        trackPayment(orderNum, item, money, coin, provide, currency, null);
    }

    public static void trackConsumeCoin(string coinType, long coinAmount, long balance, string itemType, string item)
    {
        trackConsumeCoin(coinType, coinAmount, balance, itemType, item, null);
    }

    public static void trackObtainCoin(string coinType, long coinAmount, long balance, string itemType, string item)
    {
        trackObtainCoin(coinType, coinAmount, balance, itemType, item, null);
    }

    /// <summary>
    /// Short partner form. Parameters come only from identifier, type and nickname, and Customid is
    /// not updated here.
    /// </summary>
    public static void trackPartnerCreate(string identifier, string type, string nickname)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreatePartnerParameter(identifier, type, nickname);
        iUniCloud.trackEvent("partner_create", parameter);
    }

    public static void trackPartnerAdvanced(string identifier, string type, string nickname)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreatePartnerParameter(identifier, type, nickname);
        iUniCloud.trackEvent("partner_advanced", parameter);
    }

    /// <summary>
    /// Same as the other short partner forms, but the level is also passed to the parameter
    /// builder.
    /// </summary>
    public static void trackPartnerLevelUp(string identifier, string type, string nickname, int level)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreatePartnerParameter(identifier, type, nickname, level);
        iUniCloud.trackEvent("partner_levelup", parameter);
    }

    public static void trackPartnerStrengthen(string identifier, string type, string nickname)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreatePartnerParameter(identifier, type, nickname);
        iUniCloud.trackEvent("partner_strengthen", parameter);
    }

    public static void trackUsePartner(string identifier, string type, string nickname)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreatePartnerParameter(identifier, type, nickname);
        iUniCloud.trackEvent("use_partner", parameter);
    }





    /// <summary>
    /// Short skill forms build parameters from identifier and type only, plus the level for
    /// skill_levelup.
    /// </summary>
    public static void trackLearnSkill(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateSkillParameter(identifier, type);
        iUniCloud.trackEvent("learn_skill", parameter);
    }

    public static void trackSkillLevelUp(string identifier, string type, int level)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateSkillParameter(identifier, type, level);
        iUniCloud.trackEvent("skill_levelup", parameter);
    }

    public static void trackSkillAdvanced(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateSkillParameter(identifier, type);
        iUniCloud.trackEvent("skill_advanced", parameter);
    }

    public static void trackSkillStrengthen(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateSkillParameter(identifier, type);
        iUniCloud.trackEvent("skill_strengthen", parameter);
    }

    public static void trackUseSkill(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateSkillParameter(identifier, type);
        iUniCloud.trackEvent("use_skill", parameter);
    }






    /// <summary>
    /// Short equipment forms build parameters from identifier and type only, plus the level for
    /// equipment_levelup. The event name here is "abort_equipment".
    /// </summary>
    public static void trackEquipmentAbort(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateEquipmentParameter(identifier, type);
        iUniCloud.trackEvent("abort_equipment", parameter);
    }

    public static void trackEquipmentAdvanced(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateEquipmentParameter(identifier, type);
        iUniCloud.trackEvent("equipment_advanced", parameter);
    }

    public static void trackGetEquipment(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateEquipmentParameter(identifier, type);
        iUniCloud.trackEvent("get_equipment", parameter);
    }

    public static void trackEquipmentLevelUp(string identifier, string type, int level)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateEquipmentParameter(identifier, type, level);
        iUniCloud.trackEvent("equipment_levelup", parameter);
    }

    public static void trackEquipmentStrengthen(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateEquipmentParameter(identifier, type);
        iUniCloud.trackEvent("equipment_strengthen", parameter);
    }

    public static void trackUseEquipment(string identifier, string type)
    {
        if (iUniCloud == null) {
            return;
        }

        var parameter = UCStats.CreateEquipmentParameter(identifier, type);
        iUniCloud.trackEvent("use_equipment", parameter);
    }

    /// <summary>
    /// The long partner, skill and equipment overloads from here to trackUseEquipment forward a
    /// null extraParameter to the version that takes one.
    /// </summary>
    public static void trackPartnerCreate(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes)
    {
        trackPartnerCreate(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, null);
    }

    public static void trackPartnerAdvanced(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes)
    {
        trackPartnerAdvanced(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, null);
    }

    /// <summary>
    /// In the level-up overloads, level is a plain int rather than int?, so a level must always be
    /// supplied.
    /// </summary>
    public static void trackPartnerLevelUp(string identifier, string type, string nickname, int level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes)
    {
        trackPartnerLevelUp(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, null);
    }

    public static void trackPartnerStrengthen(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes)
    {
        trackPartnerStrengthen(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, null);
    }

    public static void trackUsePartner(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes)
    {
        trackUsePartner(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, null);
    }






    public static void trackLearnSkill(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes)
    {
        trackLearnSkill(identifier, type, level, isLeader, experience, source, attributes, null);
    }

    public static void trackSkillLevelUp(string identifier, string type, int level, bool? isLeader, int? experience, string source, List<string> attributes)
    {
        trackSkillLevelUp(identifier, type, level, isLeader, experience, source, attributes, null);
    }

    public static void trackSkillAdvanced(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes)
    {
        trackSkillAdvanced(identifier, type, level, isLeader, experience, source, attributes, null);
    }

    public static void trackSkillStrengthen(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes)
    {
        trackSkillStrengthen(identifier, type, level, isLeader, experience, source, attributes, null);
    }

    public static void trackUseSkill(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes)
    {
        trackUseSkill(identifier, type, level, isLeader, experience, source, attributes, null);
    }






    public static void trackEquipmentAbort(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes)
    {
        trackEquipmentAbort(identifier, type, level, isLeader, experience, fray, source, attributes, null);
    }

    public static void trackEquipmentAdvanced(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes)
    {
        trackEquipmentAdvanced(identifier, type, level, isLeader, experience, fray, source, attributes, null);
    }

    public static void trackGetEquipment(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes)
    {
        trackGetEquipment(identifier, type, level, isLeader, experience, fray, source, attributes, null);
    }

    public static void trackEquipmentLevelUp(string identifier, string type, int level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes)
    {
        trackEquipmentLevelUp(identifier, type, level, isLeader, experience, fray, source, attributes, null);
    }

    public static void trackEquipmentStrengthen(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes)
    {
        trackEquipmentStrengthen(identifier, type, level, isLeader, experience, fray, source, attributes, null);
    }

    public static void trackUseEquipment(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes)
    {
        trackUseEquipment(identifier, type, level, isLeader, experience, fray, source, attributes, null);
    }

    /// <summary>
    /// Writes the user fields into shared UCStats, so they persist for later calls such as the
    /// no-argument trackRegisteration. Reassigning extraParameter replaces only the local
    /// reference; the caller's dictionary variable is unchanged.
    /// </summary>
    public static void trackRegistration(string uuid, string userID, int userAge, int userGender, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

        UCStats.TrackContent.user.UUID = uuid;
        UCStats.TrackContent.user.ID = userID;
        UCStats.TrackContent.user.Age = userAge;
        UCStats.TrackContent.user.Gender = userGender;
		UCStats.TrackContent.user.Customid = _customID;
	
        // The builder's result, not the caller's dictionary, is what gets sent.
        extraParameter = UCStats.CreateParameter(extraParameter);
        iUniCloud.trackEvent("registration", extraParameter);
    }

    /// <summary>
    /// Updates both role and user state. Nickname is stored on the user, while role ID, server and
    /// level are stored on the role.
    /// </summary>
    public static void trackRoleCreate(string uuid, string roleID, string server, int level, string nickname, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

        UCStats.TrackContent.user.UUID = uuid;
        UCStats.TrackContent.role.RoleID = roleID;
        UCStats.TrackContent.role.Server = server;
        UCStats.TrackContent.role.Level = level;
        UCStats.TrackContent.user.Nickname = nickname;

		UCStats.TrackContent.user.Customid = _customID;

		extraParameter = UCStats.CreateParameter(extraParameter);
        iUniCloud.trackEvent("role_create", extraParameter);
    }

    /// <summary>
    /// Sign-in stores role ID, server and level but leaves the nickname as last set.
    /// </summary>
    public static void trackSignin(string uuid, string roleID, string server, int level, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

        UCStats.TrackContent.user.UUID = uuid;
        UCStats.TrackContent.role.RoleID = roleID;
        UCStats.TrackContent.role.Server = server;
        UCStats.TrackContent.role.Level = level;

		UCStats.TrackContent.user.Customid = _customID;

		extraParameter = UCStats.CreateParameter(extraParameter);
        iUniCloud.trackEvent("signin", extraParameter);
    }

    /// <summary>
    /// Sends under the event name "game_time"; no user or role fields are changed apart from
    /// Customid.
    /// </summary>
    public static void trackLogout(Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		UCStats.TrackContent.user.Customid = _customID;
		extraParameter = UCStats.CreateParameter(extraParameter);
        iUniCloud.trackEvent("game_time", extraParameter);
    }

    /// <summary>
    /// Stores the new level on the shared role, so a later no-argument trackSignin or
    /// trackRoleCreate reports this level.
    /// </summary>
    public static void trackLevelUp(int newLevel, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

        UCStats.TrackContent.role.Level = newLevel;

		UCStats.TrackContent.user.Customid = _customID;

		extraParameter = UCStats.CreateParameter(extraParameter);


        iUniCloud.trackEvent("role_levelup", extraParameter);
    }

    /// <summary>
    /// Parameters are built from the arguments before the send. ResetPayment on the shared payment
    /// state runs only after trackEvent, so it cannot change what was just sent.
    /// </summary>
    public static void trackPayment(string orderNum, string item, double money, int coin, string provide, string currency, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

        // All six payment values plus the extras go through CreatePaymentParameter, and the event
        // is sent as "purchase_coin".
        extraParameter = UCStats.CreatePaymentParameter(orderNum, item, money, coin, provide, currency, extraParameter);

		UCStats.TrackContent.user.Customid = _customID;

		iUniCloud.trackEvent("purchase_coin", extraParameter);
		UCStats.PurchaseCoin.ResetPayment();
    }

    /// <summary>
    /// The same builder serves both consume_coin and obtain_coin; only the event name tells the two
    /// apart.
    /// </summary>
    public static void trackConsumeCoin(string coinType, long coinAmount, long balance, string itemType, string item, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		UCStats.TrackContent.user.Customid = _customID;

		// Amount and balance are long, so large coin totals need no narrowing before they reach
		// the builder.
		extraParameter = UCStats.CreateGameCoinParameter(coinType, coinAmount, balance, itemType, item, extraParameter);
        iUniCloud.trackEvent("consume_coin", extraParameter);
    }

    public static void trackObtainCoin(string coinType, long coinAmount, long balance, string itemType, string item, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		UCStats.TrackContent.user.Customid = _customID;

        extraParameter = UCStats.CreateGameCoinParameter(coinType, coinAmount, balance, itemType, item, extraParameter);
        iUniCloud.trackEvent("obtain_coin", extraParameter);
    }



    /// <summary>
    /// Full partner forms pass every optional attribute to CreatePartnerParameter. Customid is not
    /// updated on this path.
    /// </summary>
    public static void trackPartnerCreate(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreatePartnerParameter(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, extraParameter);
        iUniCloud.trackEvent("partner_create", extraParameter);
    }

    public static void trackPartnerAdvanced(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreatePartnerParameter(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, extraParameter);
        iUniCloud.trackEvent("partner_advanced", extraParameter);
    }

    public static void trackPartnerLevelUp(string identifier, string type, string nickname, int level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreatePartnerParameter(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, extraParameter);
        iUniCloud.trackEvent("partner_levelup", extraParameter);
    }

    public static void trackPartnerStrengthen(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreatePartnerParameter(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, extraParameter);
        iUniCloud.trackEvent("partner_strengthen", extraParameter);
    }

    public static void trackUsePartner(string identifier, string type, string nickname, int? level, bool? isLeader, string myLeader, int? experience, int? combat, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreatePartnerParameter(identifier, type, nickname, level, isLeader, myLeader, experience, combat, source, attributes, extraParameter);
        iUniCloud.trackEvent("use_partner", extraParameter);
    }






    /// <summary>
    /// Full skill forms pass level, leader flag, experience, source and attributes to
    /// CreateSkillParameter; nullable values are handed on as they are.
    /// </summary>
    public static void trackLearnSkill(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateSkillParameter(identifier, type, level, isLeader, experience, source, attributes, extraParameter);
        iUniCloud.trackEvent("learn_skill", extraParameter);
    }

    public static void trackSkillLevelUp(string identifier, string type, int level, bool? isLeader, int? experience, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateSkillParameter(identifier, type, level, isLeader, experience, source, attributes, extraParameter);
        iUniCloud.trackEvent("skill_levelup", extraParameter);
    }

    public static void trackSkillAdvanced(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateSkillParameter(identifier, type, level, isLeader, experience, source, attributes, extraParameter);
        iUniCloud.trackEvent("skill_advanced", extraParameter);
    }

    public static void trackSkillStrengthen(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateSkillParameter(identifier, type, level, isLeader, experience, source, attributes, extraParameter);
        iUniCloud.trackEvent("skill_strengthen", extraParameter);
    }

    public static void trackUseSkill(string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateSkillParameter(identifier, type, level, isLeader, experience, source, attributes, extraParameter);
        iUniCloud.trackEvent("use_skill", extraParameter);
    }






    /// <summary>
    /// Full equipment forms add fray to the skill-style fields and use CreateEquipmentParameter.
    /// </summary>
    public static void trackEquipmentAbort(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateEquipmentParameter(identifier, type, level, isLeader, experience, fray, source, attributes, extraParameter);
        iUniCloud.trackEvent("abort_equipment", extraParameter);
    }

    public static void trackEquipmentAdvanced(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateEquipmentParameter(identifier, type, level, isLeader, experience, fray, source, attributes, extraParameter);
        iUniCloud.trackEvent("equipment_advanced", extraParameter);
    }

    public static void trackGetEquipment(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateEquipmentParameter(identifier, type, level, isLeader, experience, fray, source, attributes, extraParameter);
        iUniCloud.trackEvent("get_equipment", extraParameter);
    }

    public static void trackEquipmentLevelUp(string identifier, string type, int level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateEquipmentParameter(identifier, type, level, isLeader, experience, fray, source, attributes, extraParameter);
        iUniCloud.trackEvent("equipment_levelup", extraParameter);
    }

    public static void trackEquipmentStrengthen(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateEquipmentParameter(identifier, type, level, isLeader, experience, fray, source, attributes, extraParameter);
        iUniCloud.trackEvent("equipment_strengthen", extraParameter);
    }

    public static void trackUseEquipment(string identifier, string type, int? level, bool? isLeader, int? experience, int? fray, string source, List<string> attributes, Dictionary<string, string> extraParameter)
    {
        if (iUniCloud == null) {
            return;
        }

		extraParameter = UCStats.CreateEquipmentParameter(identifier, type, level, isLeader, experience, fray, source, attributes, extraParameter);
        iUniCloud.trackEvent("use_equipment", extraParameter);
    }

    /// <summary>
    /// The partner setters only write shared UCStats.Partner fields. They skip the handle check, so
    /// they work before launchApp, and nothing is sent to the SDK.
    /// </summary>
    public static void setPartnerLevel(int? level)
    {
        UCStats.Partner.level = level;
    }

    public static void setPartnerIsLeader(bool? isLeader)
    {
        UCStats.Partner.isLeader = isLeader;
    }

    public static void setPartnerMyLeader(string myLeader)
    {
        UCStats.Partner.myLeader = myLeader;
    }

    public static void setPartnerExperience(int? experience)
    {
        UCStats.Partner.experience = experience;
    }

    public static void setPartnerCombat(int? combat)
    {
        UCStats.Partner.combat = combat;
    }

    public static void setPartnerSource(string source)
    {
        UCStats.Partner.source = source;
    }

    /// <summary>
    /// Adds a value through Insert on the shared partner attribute collection. Repeated calls add
    /// more values; nothing here removes them.
    /// </summary>
    public static void insertPartnerValue(string value)
    {
        UCStats.Partner.attribute.Insert(value);
    }

    /// <summary>
    /// Skill setters write shared UCStats.Skill fields only; nothing is sent.
    /// </summary>
    public static void setSkillLevel(int? level)
    {
        UCStats.Skill.level = level;
    }

    public static void setSkillIsLeader(bool? isLeader)
    {
        UCStats.Skill.isLeader = isLeader;
    }

    public static void setSkillExperience(int? experience)
    {
        UCStats.Skill.experience = experience;
    }

    public static void setSkillSource(string source)
    {
        UCStats.Skill.source = source;
    }

    /// <summary>
    /// Inserts into the shared skill attribute collection in the same way as insertPartnerValue.
    /// </summary>
    public static void insertSkillValue(string value)
    {
        UCStats.Skill.attribute.Insert(value);
    }

    /// <summary>
    /// Equipment setters write shared UCStats.Equipment fields only. fray exists only on equipment.
    /// </summary>
    public static void setEquipmentLevel(int? level)
    {
        UCStats.Equipment.level = level;
    }

    public static void setEquipmentIsLeader(bool? isLeader)
    {
        UCStats.Equipment.isLeader = isLeader;
    }

    public static void setEquipmentExperience(int? experience)
    {
        UCStats.Equipment.experience = experience;
    }

    public static void setEquipmentFray(int? fray)
    {
        UCStats.Equipment.fray = fray;
    }

    public static void setEquipmentSource(string source)
    {
        UCStats.Equipment.source = source;
    }

    /// <summary>
    /// Inserts into the shared equipment attribute collection.
    /// </summary>
    public static void insertEquipmentValue(string value)
    {
        UCStats.Equipment.attribute.Insert(value);
    }

    /// <summary>
    /// Provide and currency are stored on the shared payment state that the no-argument
    /// trackPayment reads.
    /// </summary>
    public static void setPaymentProvide(string provide)
    {
        UCStats.PurchaseCoin.Provide = provide;
    }

    public static void setPaymentCurrency(string currency)
    {
        UCStats.PurchaseCoin.Currency = currency;
    }
        
        



    /// <summary>
    /// Marked obsolete with error set to true, so any call fails to compile. The empty body is
    /// never reached.
    /// </summary>
    [System.Obsolete("Use launchApp(unicloudGameID, logLevel, channel", true)]
    public static void launchApp(string unicloudGameID, UCUtil.Environment environment, UCUtil.LogLevel logLevel)
    {

    }

    [System.Obsolete("Use launchApp(unicloudGameID, logLevel, channel", true)]
    public static void launchApp(string unicloudGameID, UCUtil.LogLevel logLevel)
    {

    }


    /// <summary>
    /// Marked obsolete as a warning only. It sends whatever user UUID, ID, age and gender are
    /// currently stored, set earlier through setUserUUID, setUserID, setUserAge and setUserGender
    /// or by a previous trackRegistration.
    /// </summary>
    [System.Obsolete("Use trackRegistration(uuid, userID, userAge, userGender)")]
    public static void trackRegisteration()
    {
        var user = UCStats.TrackContent.user;
        trackRegistration(user.UUID, user.ID, user.Age, user.Gender);
    }

    /// <summary>
    /// Sends the stored role ID, server and level together with the stored user UUID and nickname.
    /// Set these first with setRoleID, setRoleServer, setRoleLevel, setUserUUID and
    /// setUserNickname.
    /// </summary>
    public static void trackRoleCreate()
    {
        var role = UCStats.TrackContent.role;
        var user = UCStats.TrackContent.user;
        trackRoleCreate(user.UUID, role.RoleID, role.Server, role.Level, user.Nickname);
    }

    /// <summary>
    /// Like trackRoleCreate() but without the nickname; it reads the same shared role and user
    /// state.
    /// </summary>
    public static void trackSignin()
    {
        var role = UCStats.TrackContent.role;
        var user = UCStats.TrackContent.user;
        trackSignin(user.UUID, role.RoleID, role.Server, role.Level);
    }

    /// <summary>
    /// Sends the six stored payment fields. Because trackPayment calls ResetPayment after each
    /// send, set the fields again before the next use.
    /// </summary>
    public static void trackPayment()
    {
        var purchaseCoin = UCStats.PurchaseCoin;
        trackPayment(purchaseCoin.OrderNum, purchaseCoin.Item, purchaseCoin.Money, purchaseCoin.Coin, purchaseCoin.Provide, purchaseCoin.Currency);
    }

    /// <summary>
    /// The user and role setters only write shared UCStats state, with no handle check and no
    /// event. The no-argument track methods read that state later.
    /// </summary>
    public static void setUserID(string id)
    {
        UCStats.TrackContent.user.ID = id;
    }

    public static void setUserUUID(string uuid)
    {
        UCStats.TrackContent.user.UUID = uuid;
    }

    public static void setUserAge(int age)
    {
        UCStats.TrackContent.user.Age = age;
    }

    public static void setUserGender(int gender)
    {
        UCStats.TrackContent.user.Gender = gender;
    }

    public static void setUserNickname(string nickname)
    {
        UCStats.TrackContent.user.Nickname = nickname;
    }

    /// <summary>
    /// Marked obsolete with error set to true, so callers fail to compile. The channel now comes
    /// only from launchApp.
    /// </summary>
    [System.Obsolete("Deprecated after SDK version 'SP4 1.0.0'", true)]
    public static void setUserChannel(string channel)
    {
        
    }

    public static void setRoleID(string id)
    {
        UCStats.TrackContent.role.RoleID = id;
    }

    public static void setRoleLevel(int level)
    {
        UCStats.TrackContent.role.Level = level;
    }

    public static void setRoleServer(string server)
    {
        UCStats.TrackContent.role.Server = server;
    }

    /// <summary>
    /// The payment setters fill the shared PurchaseCoin fields that the no-argument trackPayment
    /// sends.
    /// </summary>
    public static void setPaymentOrderNum(string orderNum)
    {
        UCStats.PurchaseCoin.OrderNum = orderNum;
    }

    public static void setPaymentItem(string item)
    {
        UCStats.PurchaseCoin.Item = item;
    }

    public static void setPaymentMoney(double value)
    {
        UCStats.PurchaseCoin.Money = value;
    }

    public static void setPaymentCoin(int coin)
    {
        UCStats.PurchaseCoin.Coin = coin;
    }

    /// <summary>
    /// Shared exit point for native responses. With no handle it returns silently. With no stored
    /// callback it logs and drops the response. Otherwise it parses the JSON into UCResponseData
    /// and passes it to the callback.
    /// </summary>
    private static void _onResponseDelegate(string responseJSONString)
    {
        if (iUniCloud == null) {
            return;
        }

        if (responseDelegate == null) {
            Debug.Log("UniCloud: no delegate callback");
            return;
        }

        UCResponseData responseData = new UCResponseData(responseJSONString);
        responseDelegate(responseData);
    }

    /// <summary>
    /// Instance entry point that hands the raw string to the static handler. The instance Awake
    /// kept is the one that remains alive to receive it.
    /// </summary>
    public void onReceiveNativeMessage(string parameter)
    {
        _onResponseDelegate(parameter);
    }

    /// <summary>
    /// Called once from Awake, on the first kept instance only.
    /// </summary>
    private static void _initConstantParameters()
    {
		UCStats.Init();
    }

}
