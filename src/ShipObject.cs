/*
 * Shows the selected warship model, with the following warship beside it, as a Unity singleton
 * registered in Start, so GetInstance returns null until then. SetShipObj either re-shows the
 * current model or destroys both models and rebuilds them through CreateShip. CreateShip loads
 * each prefab asynchronously, places it under this transform and turns off its ShipAI and WarShip
 * components so it stays a static display. ChangeModle rebuilds the same way without moving the
 * camera.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShipObject : MonoBehaviour
{
	private static ShipObject instance;

	private GameObject shipObj;

	private GameObject nextShipObj;

	public AbsWarship curShip;

	/// <summary>
	/// Looked up again on every access; the 'as' cast gives null if the WARSHIP handler is not a
	/// WarshipController.
	/// </summary>
	private WarshipController warshipController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}

	public static ShipObject GetInstance()
	{
		return ShipObject.instance;
	}

	private void Start()
	{
		ShipObject.instance = this;
	}

	/// <summary>
	/// For the ship already shown, it only switches cameras, turns on smoke effects, optionally
	/// refocuses and refreshes the panel, with no reload. Otherwise it sets curShip first, tears
	/// down both models and waits for CreateShip before switching from BuildingCamera to
	/// ShipCamera.
	/// </summary>
	public IEnumerator SetShipObj(AbsWarship ship, bool ResetPos = true)
	{
		if (this.curShip != null && this.curShip == ship)
		{
			BuildingCamera.instance.enabled = false;
			ShipCamera.instance.enabled = true;
			if (this.shipObj.GetComponent<WarShip>().smokeEffect != null)
			{
				this.shipObj.GetComponent<WarShip>().smokeEffect.SetActive(true);
			}
			if (this.nextShipObj && this.nextShipObj.GetComponent<WarShip>().smokeEffect != null)
			{
				this.nextShipObj.GetComponent<WarShip>().smokeEffect.SetActive(true);
			}
			if (ResetPos)
			{
				ShipCamera.instance.SetFocusTarget(this.shipObj.GetComponent<WarShip>());
			}
			ShipHousePanel.instance.Refresh();
		}
		else
		{
			this.curShip = ship;
			if (this.shipObj != null)
			{
				// Stops the camera coroutine started under that name before the models it may be
				// working with are destroyed.
				ShipCamera.instance.StopCoroutine("RestNewTarget");
				UnityEngine.Object.DestroyImmediate(this.shipObj);
				this.shipObj = null;
				UnityEngine.Object.DestroyImmediate(this.nextShipObj);
				this.nextShipObj = null;
			}
			// Run on GameManager's coroutine host and awaited, so the camera switch below happens
			// only after the models exist.
			yield return GameManager.GetInstance().StartCoroutine(this.CreateShip(ship, ResetPos));
			BuildingCamera.instance.enabled = false;
			ShipCamera.instance.enabled = true;
		}
		yield break;
	}

	/// <summary>
	/// Loads and places the main model at the local origin, focuses the camera if asked and
	/// refreshes the panel; then, if WarshipController reports a next warship for this id, loads
	/// that model 80 units along local x. With no next warship only one model exists and
	/// nextShipObj stays null.
	/// </summary>
	public IEnumerator CreateShip(AbsWarship ship, bool ResetPos)
	{
		ResGameObject resObj = new ResGameObject();
		yield return base.StartCoroutine(ResManager.GetInstance().Load(Config.ShipPath + ship.GetModelS(), resObj));
		GameObject shipObjPrb = resObj.obj as GameObject;
		this.shipObj = (UnityEngine.Object.Instantiate(shipObjPrb) as GameObject);
		this.shipObj.transform.parent = base.transform;
		this.shipObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.shipObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		this.shipObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		// Both components are disabled, so the model neither runs AI nor updates as a live ship,
		// but Init still receives the warship data.
		this.shipObj.GetComponent<ShipAI>().enabled = false;
		this.shipObj.GetComponent<WarShip>().enabled = false;
		this.shipObj.GetComponent<WarShip>().Init(ship);
		if (this.shipObj.GetComponent<WarShip>().smokeEffect != null)
		{
			this.shipObj.GetComponent<WarShip>().smokeEffect.SetActive(true);
		}
		if (ResetPos)
		{
			ShipCamera.instance.SetFocusTarget(this.shipObj.GetComponent<WarShip>());
		}
		ShipHousePanel.instance.Refresh();
		AbsWarship nextShip = this.warshipController.GetNextWarship(ship.id);
		if (nextShip != null)
		{
			ResGameObject resObj2 = new ResGameObject();
			yield return base.StartCoroutine(ResManager.GetInstance().Load(Config.ShipPath + nextShip.GetModelS(), resObj2));
			GameObject prefab = resObj2.obj as GameObject;
			this.nextShipObj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			this.nextShipObj.transform.parent = base.transform;
			this.nextShipObj.transform.localPosition = new Vector3(80f, 0f, 0f);
			this.nextShipObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			this.nextShipObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			this.nextShipObj.GetComponent<ShipAI>().enabled = false;
			this.nextShipObj.GetComponent<WarShip>().enabled = false;
			this.nextShipObj.GetComponent<WarShip>().Init(nextShip);
			if (this.nextShipObj.GetComponent<WarShip>().smokeEffect != null)
			{
				this.nextShipObj.GetComponent<WarShip>().smokeEffect.SetActive(true);
			}
		}
		yield break;
	}

	/// <summary>
	/// Same teardown and rebuild as SetShipObj's reload path, but passes ResetPos false so the
	/// camera keeps its target and cameras are not switched.
	/// </summary>
	public IEnumerator ChangeModle(AbsWarship ship)
	{
		this.curShip = ship;
		if (this.shipObj != null)
		{
			ShipCamera.instance.StopCoroutine("RestNewTarget");
			UnityEngine.Object.DestroyImmediate(this.shipObj);
			this.shipObj = null;
			UnityEngine.Object.DestroyImmediate(this.nextShipObj);
			this.nextShipObj = null;
		}
		yield return GameManager.GetInstance().StartCoroutine(this.CreateShip(ship, false));
		yield break;
	}

	/// <summary>
	/// Null until CreateShip has instantiated the model, and again briefly during a rebuild.
	/// </summary>
	public GameObject GetShipObj()
	{
		return this.shipObj;
	}

	public GameObject GetNextShipObj()
	{
		return this.nextShipObj;
	}
}
