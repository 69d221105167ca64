/*
 * Drives the blueprint-draw screen. Refresh fills the map slots, costs, stars, free-draw state and
 * red dots from ShipFactoryController, whose selectDrawMapData decides which map the detail view
 * shows. A draw button turns off both draw buttons and asks the controller for a draw. ShowResult
 * then animates the returned DrawBlueMapResult: a ten-draw reveals its items one by one, and a
 * single draw sweeps a clip window and line marker toward a target. While an animation runs,
 * isDrawing blocks new draws and closing, and isJumpDraw lets the close button skip a single-draw
 * sweep. DrawComplete and PlayAnimation finish a single draw and call Refresh, which turns the
 * buttons back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawBlueMapPanel : BasePanel
{
    public GameObject buttonDrawFree;
    public GameObject buttonDrawOnce;
    public GameObject buttonConverMap;
    public GameObject drawMapObj;
    public GameObject drawMapResultObj;
    public UILabel labCurDiamond;
    public List<DrawBlueMapItem> drawBlueMapItemList;
    public GameObject starObj;
    public GameObject noStarObj;
    public List<GameObject> starList;
    public GameObject perfectObj;
    public UILabel labDrawResult;
    public UILabel labCount;
    public UIIcon mapIcon;
	public UILabel labDrawOnceCost;
	public UILabel labDrawTenCost;
    public UILabel labStar;
    public UIPanel drawPanel;
    public UILabel labPerfectFail;
    public Transform lineTransform;
    public UITexture texture;
    public GameObject drawTenObj;
    public List<DrawTenItem> drawTenItemList;
    public Animation resultAni;
    public UILabel labFreeTime;
    public GameObject WarshipConvertRedPoint;
    public GameObject WarshipBattleRedPoint;
    public GameObject WarshipDrawMapRedPoint;
    public GameObject drawTenBtn;
    public GameObject drawOneBtn;

    /// <summary>
    /// Clip x offset captured in Init. OnCloseResult restores it, together with initPos, so each
    /// sweep starts from the same place.
    /// </summary>
    private float initOffset;
    /// <summary>
    /// End point of the sweep for a perfect draw and the base for both beat points. It is never
    /// assigned, so it stays 0.
    /// </summary>
    private float perfectOffset;
    /// <summary>
    /// The line marker sits at clipOffset.x minus this value, so a clip x of 100 places it at 456.
    /// </summary>
    private int lineOffset = -356;
    /// <summary>
    /// Exclusive upper bound for the random half-width of the BeatDraw wiggle, which gives 1 to 5
    /// units.
    /// </summary>
    private int tmpBeat = 6;
    private Vector3 initPos;
    /// <summary>
    /// True from the start of ShowResultE until the ten items are revealed or the single-draw
    /// animation ends. The draw and close handlers return early while it is set.
    /// </summary>
    private bool isDrawing;
    /// <summary>
    /// Set by OnCloseDrawDetail to cut a single-draw sweep short. It is cleared when the sweep ends
    /// and again in PlayAnimation.
    /// </summary>
    private bool isJumpDraw;
    /// <summary>
    /// Amount of the camera shake used during the second beat.
    /// </summary>
    private Vector3 shakeVec = new Vector3(0.04f, 0.04f, 0.04f);

    public override IEnumerator Init()
    {
        // Captured before any sweep moves the clip window. The targets in ShowResultE and the
        // reset in OnCloseResult both depend on these values.
        initOffset = drawPanel.clipOffset.x;
        initPos = lineTransform.localPosition;
        return base.Init();
    }

    public override IEnumerator Show()
    {
        shipFactoryController.ApplyDrawBlueMapData();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        labCurDiamond.text = GameManager.GetInstance().GetPlayer().Diamond.ToString();

        // Fills the item slots in order. Slots beyond the data count keep whatever value they had
        // before.
        List<DrawBlueMapData> dbmList = shipFactoryController.GetDrawBlueMapDataList();
        for (int i = 0; i < drawBlueMapItemList.Count; i++)
        {
            if (i < dbmList.Count)
            {
                drawBlueMapItemList[i].SetItemValue(dbmList[i]);
            }
        }

        // Turns back on the colliders that goOnDrawOne and goOnDrawTen turn off, so the buttons
        // take taps again after each Refresh. Each button object is toggled off and on after the
        // change.
        drawTenBtn.GetComponent<BoxCollider>().enabled = true;
        drawTenBtn.gameObject.SetActive(false);
        drawTenBtn.gameObject.SetActive(true);
        drawOneBtn.GetComponent<BoxCollider>().enabled = true;
        drawOneBtn.gameObject.SetActive(false);
        drawOneBtn.gameObject.SetActive(true);

        // Detail fields are filled only while the detail view is open, since they read
        // selectDrawMapData, which ShowDrawMapDetail sets.
        if (drawMapObj.activeSelf)
        {
            labStar.text = shipFactoryController.selectDrawMapData.level.ToString();
            labFreeTime.text = Config.ConfigString[990].Replace("{Time}",shipFactoryController.selectDrawMapData.freeTime.ToString());
            lineTransform.gameObject.SetActive(false);

            if (shipFactoryController.selectDrawMapData.level > 0)
            {
                starObj.SetActive(true);
                noStarObj.SetActive(false);
                // Shows the first "level" stars. For example, level 3 with five stars shows stars
                // 0 to 2 and hides stars 3 and 4.
                for (int i = 0; i < starList.Count; i++)
                {
                    if (i < shipFactoryController.selectDrawMapData.level)
                    {
                        starList[i].SetActive(true);
                    }
                    else
                    {
                        starList[i].SetActive(false);
                    }
                }
            }
            else
            {
                starObj.SetActive(false);
                noStarObj.SetActive(true);
            }

            labDrawOnceCost.text = shipFactoryController.selectDrawMapData.costDiamond.ToString();
            labDrawTenCost.text = shipFactoryController.selectDrawMapData.tenCostDiamond.ToString();

            // A remaining free count swaps the paid single-draw button for the free one.
            // OnDrawOnce checks the same count to skip the cost prompt.
            if (shipFactoryController.selectDrawMapData.freeTime > 0)
            {
                buttonDrawOnce.SetActive(false);
                buttonDrawFree.SetActive(true);
            }
            else
            {
                buttonDrawFree.SetActive(false);
                buttonDrawOnce.SetActive(true);
            }
        }

        // Each red dot is optional and is skipped when its reference is missing. Its state follows
        // the matching controller check.
        if (WarshipConvertRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointWarshipConvert())
            {
                WarshipConvertRedPoint.SetActive(true);
            }
            else
            {
                WarshipConvertRedPoint.SetActive(false);
            }
        }
       

        if (WarshipBattleRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointShipFactory())
            {
                WarshipBattleRedPoint.SetActive(true);
            }
            else
            {
                WarshipBattleRedPoint.SetActive(false);
            }
        }
        if (WarshipDrawMapRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointDrawBlueMap())
            {
                WarshipDrawMapRedPoint.SetActive(true);
            }
            else
            {
                WarshipDrawMapRedPoint.SetActive(false);
            }
        }
    }

    public void ShowDrawMapDetail(DrawBlueMapData drawBlueMapData)
    {
        // Set before Refresh, because Refresh reads the selection only while drawMapObj is active.
        shipFactoryController.selectDrawMapData = drawBlueMapData;
        buttonConverMap.SetActive(false);
        drawMapObj.SetActive(true);
        Refresh();
    }

    public void ShowResult()
    {
        // Refresh runs first so the costs and diamond count update. It turns the buttons back on,
        // but the handlers ignore taps while isDrawing, which ShowResultE sets, is true.
        Refresh();
        GameManager.GetInstance().StartCoroutine(ShowResultE());
    }

    public IEnumerator ShowResultE()
    {
        DrawBlueMapResult result = shipFactoryController.drawBlueMapResult;

        isDrawing = true;

        // More than one item takes the ten-draw path. Otherwise the first item is animated as a
        // single draw.
        if (result.resultItemDataList.Count > 1)
        {
            drawTenObj.SetActive(true);

            List<DrawResultItemData> resultList = result.resultItemDataList;

            for (int i = 0; i < drawTenItemList.Count; i++)
            {
                // The index is set before the value because DrawTenItem.Refresh uses it to look up
                // this item in perfectFailDic. Items appear one every 0.2 seconds, and unused
                // slots stay as they were.
                if (i < resultList.Count)
                {
                    drawTenItemList[i].gameObject.SetActive(true);
                    drawTenItemList[i].SetIndex((byte)i);
                    drawTenItemList[i].SetItemValue(resultList[i]);
                    yield return new WaitForSeconds(0.2f);
                }
            }

            // The ten-draw path clears isDrawing here, since it plays no result animation.
            isDrawing = false;
        }
        else
        {
            texture.color = Config.GetDrawMapColor(shipFactoryController.selectDrawMapData.level);
            DrawResultItemData drawResultItemData = result.resultItemDataList[0];

            // Worked case with initOffset -200 and perfectOffset 0: a perfect draw sweeps to 0,
            // with beat one at -100 and beat two at -40. A failed draw stops at -100 or -40 with
            // even odds. The loop only moves x upward, so this relies on initOffset being below
            // the target.
            float targetOffset = perfectOffset;
            float beatOffset1 = 0;
            float beatOffset2 = 0;

            beatOffset1 = (initOffset - perfectOffset) * 0.5f;
            beatOffset2 = (initOffset - perfectOffset) * 0.2f;

            if (!drawResultItemData.IsPerfect)
            {
                int random = UnityEngine.Random.Range(0, 100);

                if (random < 50)
                {
                    targetOffset = beatOffset1;
                }
                else
                {
                    targetOffset = beatOffset2;
                }
            }

            float distance = 0;
            // Clip units moved per frame.
            float speed = 2.0f;
            bool isMoveBeat1 = false;
            bool isMoveBeat2 = false;
            Vector2 v = Vector2.zero;
            Vector3 pos = Vector3.zero;

            lineTransform.gameObject.SetActive(true);
            MusicManager.instance.Play(AudioConfig.UI_MakeShipMap_StartBT, null);

            float waitTime = 0.2f;

            // Sweeps in bursts. Each burst moves a random distance at 2 units per frame, so 60
            // units takes 30 frames, then pauses for waitTime unless the target has been reached.
            while (drawPanel.clipOffset.x < targetOffset)
            {
                if (distance == 0)
                {
                    // The integer Range excludes its upper bound, so a burst length is 40 to 140
                    // units.
                    distance = UnityEngine.Random.Range(40, 141);
                }

                v = drawPanel.clipOffset;
                v.x += speed;
                drawPanel.clipOffset = v;

                pos.x = drawPanel.clipOffset.x - lineOffset;
                lineTransform.localPosition = pos;

                // Clamped at 0 so the next frame knows to pick a new burst length.
                distance = (distance - speed) < 0 ? 0 : distance - speed;

                // A skip request removes the pause for this step. The break below then ends the
                // loop after one more frame.
                if (isJumpDraw)
                {
                    waitTime = 0;
                }

                if (distance == 0)
                {
                    if (drawPanel.clipOffset.x < targetOffset)
                    {
                        yield return new WaitForSeconds(waitTime);
                    }
                    else
                    {
                        yield return 1;
                    }
                }
                else
                {
                    yield return 1;
                }

                // Breaking here leaves x short of the target. The snap after the loop sets it
                // exactly.
                if (isJumpDraw)
                {
                    break;
                }

                // Because of the else-if, at most one beat runs per frame, so beat two waits for a
                // later frame, and the flags keep each beat to a single run. A failed draw that
                // targets beatOffset1 plays beat one and then leaves the loop. One that targets
                // beatOffset2 plays both beats.
                if (drawPanel.clipOffset.x >= beatOffset1 && !isMoveBeat1)
                {
                    isMoveBeat1 = true;
                    yield return GameManager.GetInstance().StartCoroutine(BeatDraw(false));
                }
                else if (drawPanel.clipOffset.x >= beatOffset2 && !isMoveBeat2)
                {
                    isMoveBeat2 = true;
                    yield return GameManager.GetInstance().StartCoroutine(BeatDraw(true));
                }
            }

            // Snaps to the exact target, since the 2-unit steps and the beat wiggles can overshoot
            // or stop short.
            v = drawPanel.clipOffset;
            v.x = targetOffset;
            drawPanel.clipOffset = v;

            pos.x = drawPanel.clipOffset.x - lineOffset;
            lineTransform.localPosition = pos;

            isJumpDraw = false;

            DrawComplete(result, drawResultItemData);
        }

        yield break;
    }

    /// <summary>
    /// Wiggles the clip window around its starting x for about two seconds of frame time. Each
    /// frame picks a random half-width of 1 to 5, and the 2-unit step reverses once x is at or
    /// beyond that band, so x hovers near where it began.
    /// </summary>
    public IEnumerator BeatDraw(bool isShakeCamera)
    {
        float beatTime = 2.0f;
        float time = 0.0f;
        float speed = 2.0f;

        float curOffset = drawPanel.clipOffset.x;
        Vector2 v = Vector2.zero;
        Vector3 pos = Vector3.zero;

        while (time < beatTime)
        {
            int beat = UnityEngine.Random.Range(1, tmpBeat);
            float low = curOffset - beat;
            float high = curOffset + beat;

            if (drawPanel.clipOffset.x <= low || drawPanel.clipOffset.x >= high)
            {
                speed = -speed;
            }

            v = drawPanel.clipOffset;
            v.x += speed;
            drawPanel.clipOffset = v;

            pos.x = drawPanel.clipOffset.x - lineOffset;
            lineTransform.localPosition = pos;

            yield return 1;

            time += Time.deltaTime;

            // With camera shake on, every frame in the last second starts a new 1.5 second shake
            // of this panel's object.
            if (isShakeCamera && (beatTime - time) <= 1.0f)
            {
                iTween.ShakePosition(gameObject, shakeVec, 1.5f);
            }
        }
    }

	/// <summary>
	/// Fills the single-draw result view. The branch taken picks the outcome sound, the icon, the
	/// count and the text, and then starts the result animation.
	/// </summary>
	private void DrawComplete(DrawBlueMapResult result, DrawResultItemData drawResultItemData)
	{
		drawMapResultObj.SetActive(true);

		BackpackInfo backpackInfo = ItemPool.GetBackPackInfo(drawResultItemData.infoId);

		if (drawResultItemData.IsPerfect)
		{
            // Stops the start sound by name before the outcome sound plays.
            AudioController.Stop("UI_MakeShipMap_StartBT");
            MusicManager.instance.Play(AudioConfig.UI_MakeShipMap_Ture, null);
			perfectObj.SetActive(true);

			// failInfoId starts as the drawn item's id. If any substitution exists, it is replaced
			// by the entry at key 0, and it then selects the ship name shown below.
			ushort failInfoId = drawResultItemData.infoId;
			// With a substitution, the tip names the drawn item and its count, while the icon and
			// the count show the substitute, fixed at x1.
			if (result.perfectFailDic.Count > 0)
			{
				failInfoId = result.perfectFailDic[0];
				
				BackpackInfo backInfo = ItemPool.GetBackPackInfo(failInfoId);
				string tipString = Config.ConfigString[994].Replace("{ItemName}", Config.GetColorFormLv(shipFactoryController.selectDrawMapData.level) + (backpackInfo != null ? backpackInfo.name : string.Empty) + "[-]");
				labPerfectFail.text = tipString.Replace("{ItemCount}", drawResultItemData.itemCount.ToString());

                mapIcon.SetIcon(backInfo);

				labCount.text = "x1";
			}
			else
			{
                if (backpackInfo != null)
                {
                    mapIcon.SetIcon(backpackInfo);
                }

				// Count label in the form "x" plus the count, for example x3.
				labCount.text = "x" + drawResultItemData.itemCount;
			}


			WarshipConvertInfo warshipConvertInfo = BattleShipFactoryPool.GetWarshipConvertInfo(failInfoId);
			// Ship name comes from the convert info for failInfoId and is colored by result.level.
			labDrawResult.text = Config.ConfigString[988].Replace("{ShipName}", Config.GetColorFormLv(result.level) 
                + warshipConvertInfo.warshipName + "[-]");
        }
		else
		{
            AudioController.Stop("UI_MakeShipMap_StartBT");
            MusicManager.instance.Play(AudioConfig.UI_MakeShipMap_False, null);
			perfectObj.SetActive(false);

			// A failed draw names the drawn item, colored by result.level, and shows its count in
			// the message.
			string tipString = Config.ConfigString[989].Replace("{Name}", Config.GetColorFormLv(result.level) 
                + (backpackInfo != null ? backpackInfo.name : string.Empty) + "[-]");
			labDrawResult.text = tipString.Replace("{Count}", drawResultItemData.itemCount.ToString());

            if (backpackInfo != null)
            {
                mapIcon.SetIcon(backpackInfo);
            }

            labCount.text = "x" + drawResultItemData.itemCount;
		}
		
		GameManager.GetInstance().StartCoroutine(PlayAnimation(drawResultItemData.IsPerfect));
	}
	
	/// <summary>
	/// Plays the perfect or fail clip and checks each frame until it stops. It then clears both
	/// flags and refreshes, which is where a single draw ends isDrawing and the draw buttons come
	/// back.
	/// </summary>
	private IEnumerator PlayAnimation(bool isPerfect)
	{
		if (isPerfect)
		{
			resultAni.Play("DrawPerfect");
		}
		else
		{
			resultAni.Play("DrawPerfectFail");
		}
		
		while (resultAni.isPlaying)
		{
			yield return 1;
		}

        isDrawing = false;
        isJumpDraw = false;
        Refresh();
    }

    public void OnShowMapConver()
    {
        // Requests the player's blueprint list before opening the management panel.
        shipFactoryController.ApplyPlayerBlueMapList();
        PanelManager.GetInstance().ShowPanel(Config.ManagerBlueMapPanel, false, false);
    }

    /// <summary>
    /// With free draws left, it draws at once. Otherwise, for AreaType.Korea accounts whose
    /// NextDoTip preference is 0 (the default when unset), it shows a diamond-cost prompt and hands
    /// goOnDrawOne to UseDimTip as the confirm callback. Any other area, or a nonzero preference,
    /// draws straight away.
    /// </summary>
    public void OnDrawOnce()
    {
        if (isDrawing)
        {
            return;
        }

        if (shipFactoryController.selectDrawMapData.freeTime > 0)
        {
            goOnDrawOne();
        }
        else
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                int nextdotip = PlayerPrefs.GetInt("NextDoTip", 0);
                if (nextdotip == 0)
                {
                    TipManager.GetInstance().ShowUseDimTip(shipFactoryController.selectDrawMapData.costDiamond);
                    UseDimTip.onUseDim = goOnDrawOne;
                }
                else { goOnDrawOne(); }
            }
            else
            {
                goOnDrawOne();
            }
        }
    }

	/// <summary>
	/// Turns off both draw buttons' colliders so no second request starts before Refresh turns them
	/// back on. It then asks the controller to draw, passing false; goOnDrawTen passes true.
	/// </summary>
	public void goOnDrawOne()
	{
        drawTenBtn.GetComponent<BoxCollider>().enabled = false;
        drawTenBtn.gameObject.SetActive(false);
        drawTenBtn.gameObject.SetActive(true);
        drawOneBtn.GetComponent<BoxCollider>().enabled = false;
        drawOneBtn.gameObject.SetActive(false);
        drawOneBtn.gameObject.SetActive(true);
        shipFactoryController.ApplyDrawBlueMap(false);
    }

    /// <summary>
    /// Uses the same prompt rule as OnDrawOnce with the ten-draw cost, and has no free-draw branch.
    /// </summary>
    public void OnDrawTen()
    {
        if (isDrawing)
        {
            return;
        }

        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
        {
            int nextdotip = PlayerPrefs.GetInt("NextDoTip", 0);
            if (nextdotip == 0)
            {
                TipManager.GetInstance().ShowUseDimTip(shipFactoryController.selectDrawMapData.tenCostDiamond);
                UseDimTip.onUseDim = goOnDrawTen;
            }
            else { goOnDrawTen(); }
        }
        else
        {
            goOnDrawTen();
        }
    }
	public void goOnDrawTen()
	{
        drawTenBtn.GetComponent<BoxCollider>().enabled = false;
        drawTenBtn.gameObject.SetActive(false);
        drawTenBtn.gameObject.SetActive(true);
        drawOneBtn.GetComponent<BoxCollider>().enabled = false;
        drawOneBtn.gameObject.SetActive(false);
        drawOneBtn.gameObject.SetActive(true);
        shipFactoryController.ApplyDrawBlueMap(true);
    }

    /// <summary>
    /// Ignored during an animation. Otherwise it returns the clip window and line to the Init
    /// values so the next sweep starts from initOffset, and clears the substitution tip.
    /// </summary>
    public void OnCloseResult()
    {
        if (isDrawing)
        {
            return;
        }

        Vector2 v = drawPanel.clipOffset;
        v.x = initOffset;
        drawPanel.clipOffset = v;

        lineTransform.localPosition = initPos;

        labPerfectFail.text = string.Empty;

        drawMapResultObj.SetActive(false);
    }

    public void OnCloseDrawDetail()
    {
        // During a single-draw animation, a press only sets isJumpDraw and leaves the view open.
        // Otherwise it hides the detail view and shows the convert button again.
        if (shipFactoryController.drawBlueMapResult.resultItemDataList.Count == 1 && isDrawing)
        {
            isJumpDraw = true;
            return;
        }

        drawMapObj.SetActive(false);
        buttonConverMap.SetActive(true);
    }

    public void OnCloseDrawTen()
    {
        if (isDrawing)
        {
            return;
        }

        // Hides every slot so the next ten-draw reveals them again starting from inactive.
        for (int i = 0; i < drawTenItemList.Count; i++)
        {
            drawTenItemList[i].gameObject.SetActive(false);
        }

        drawTenObj.SetActive(false);
    }

    public void OnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    /// <summary>
    /// Fetched from the player on each access. The as-cast gives null if the handler is of another
    /// type.
    /// </summary>
    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }

    public void OnShowFactory()
    {
        PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel, false, false);
    }
}
