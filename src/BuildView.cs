/*
 * Connects one clickable island building to its Construction data. Clicks pass a guide check, then
 * go to the IslandPanel, play a click animation and a per-type sound, and raise ClickOnMe for any
 * subscribers. ShowEffect spawns a temporary smoke effect, and BuildViewManager runs it during the
 * intro sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildView : MonoBehaviour {
	public int id;
	public GameObject model;
	/// <summary>
	/// Set by BuildViewManager.Init; OnClick and PlayAni read it, so they expect Init to have run
	/// first.
	/// </summary>
	private Construction buildingData;
	/// <summary>
	/// BuildViewManager.Init casts this to a byte to look up the matching Construction.
	/// </summary>
	public BuildingType Type = BuildingType.MAINBASE;

	public Transform effectPos;

	public Transform NameTarget;

	public Animation showBuildingAni;

	public delegate void EventHandler(GameObject e);
	public event BuildView.EventHandler ClickOnMe;

	private GuideController guideController{
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;}
	}

	void Update()
	{
		// Pressing V replays the ShowBuild2 intro animation on this object.
		if(Input.GetKeyDown(KeyCode.V))
		{
			this.GetComponent<Animation>().Play("ShowBuild2");
		}
	}

	public void SetBuildingData(Construction data)
	{
		buildingData = data;
	}

	public void SetId(int tId)
	{
		id = tId;
	}

	public Construction GetBuilding()
	{
		return buildingData;
	}

	public void OnClick()
	{
		// Clicks are ignored while the intro animation is still playing.
		if(this.showBuildingAni.IsPlaying("ShowBuild2"))
			return;
		// A building the guide does not allow shows tip 40013 and stops here, so the panel,
		// animation and event are all skipped.
		if(!guideController.CheckBuilding(buildingData))
		{
			TipManager.GetInstance().ShowTip(40013);
			return;
		}
		bool handled = false;
		if(BuildingCamera.instance.CanClick && IslandPanel.GetInstance() != null)
		{
			// A closed building returns before ClickOnMe is raised, so subscribers get no event
			// for it on this path.
			if(buildingData.GetBuildingState() == BuildingState.CLOSED)
			{
				return;
			}
			IslandPanel.GetInstance().ClickBuildView(this);
			handled = true;
			PlayAni();
		}
		
		if(ClickOnMe != null)
		{
			// When the camera blocks clicks, subscribers still get the event, and the panel is
			// told first unless the building is closed.
			if(!handled && IslandPanel.GetInstance() != null && buildingData.GetBuildingState() != BuildingState.CLOSED)
				IslandPanel.GetInstance().ClickBuildView(this);
			ClickOnMe(this.gameObject);
		}
	}

	void PlayAni()
	{
		Animation ani = this.GetComponent<Animation>();
		// A click animation that is already playing is not restarted, and no sound plays either.
		if(ani && ani.isPlaying)
			return;
		
		if(ani)
		{
			ani.Play("ClickOnBuilding");
		}

		if(MusicManager.instance != null)
		{
			// Building types not listed here play no sound.
			switch(buildingData.getBuildingType())
			{
			case BuildingType.MAINBASE:
				MusicManager.instance.Play(AudioConfig.commanderCenter);
				break;
			case BuildingType.SHIPHOUSE:
				MusicManager.instance.Play(AudioConfig.shipHall);
				break;
			case BuildingType.GOLDMINE:
				MusicManager.instance.Play(AudioConfig.forge);
				break;
			case BuildingType.OILMINE:
				MusicManager.instance.Play(AudioConfig.refinery);
				break;
			case BuildingType.PRECISIONPARTMINE:
				MusicManager.instance.Play(AudioConfig.siliconFactory);
				break;
			case BuildingType.COLORMETALMINE:
				MusicManager.instance.Play(AudioConfig.Build_Metal_Factory);
				break;
			case BuildingType.STEELMINE:
				MusicManager.instance.Play(AudioConfig.ironOre);
				break;
			case BuildingType.BAR:
				MusicManager.instance.Play(AudioConfig.Build_Activity);
				break;
			case BuildingType.CAPTAINSCHOOL:
				MusicManager.instance.Play(AudioConfig.Build_Academy);
				break;
			case BuildingType.SHOP:
				MusicManager.instance.Play(AudioConfig.Build_Shop);
				break;
			case BuildingType.GRADUATESCHOOL:
				MusicManager.instance.Play(AudioConfig.Build_Institute);
				break;
			case BuildingType.FIGHTHOUSE:
				MusicManager.instance.Play(AudioConfig.Build_FightCenter);
				break;
			}
		}
	}

	/// <summary>
	/// Run as a coroutine. It plays the build-up sound, waits for the smoke prefab to load on
	/// GameManager, and spawns it at effectPos. If the load returns nothing, no effect appears.
	/// </summary>
	public IEnumerator ShowEffect()
	{
		MusicManager.instance.Play(AudioConfig.Build_buildUp2);
		ResGameObject obj = new ResGameObject();
		yield return GameManager.GetInstance().StartCoroutine(ResManager.GetInstance().Load("Prefabs/ParticleEffect/" +EffectConfig.BuildingSmoke, obj));
		if(obj.obj != null)
		{
			GameObject effect = obj.obj as GameObject;
			GameObject go = Instantiate(effect, effectPos.transform.position, effect.transform.rotation) as GameObject;
			// The spawned effect removes itself after 8 seconds.
			Destroy(go, 8);
		}
	}
}
