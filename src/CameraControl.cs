/*
 * Drives the battle camera rig. Awake picks an opening pose depending on whether the battle uses
 * the default view, and Start begins loading and instantiating the scene prefab. StartCamera runs
 * the opening path flight, which hands off to a FollowAll mode that slides moveObj along one axis.
 * Each frame, Update routes by fight state and curViewType; ThirdPerson mode turns mouse, scroll
 * and touch input into rotate, drag, zoom and click. Skill cutscene coroutines combine iTween
 * moves (ZoomCamera*, RotateCamera, CameraMovePath) with hand-written lerp coroutines and an inset
 * camera, Camera2. The chosen viewpoint is saved in PlayerPrefs and selects the fitted position
 * and rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraControl : MonoBehaviour {
    /// <summary>
    /// Tracks the single-finger touch gesture so that a touch ending without movement or scaling
    /// counts as a click; Rotate, Drag and ChangeScale overwrite it, and Click resets it to none.
    /// </summary>
    enum GestureState{
        click,
        moved,
        scale,
        none,

    }

    
    /// <summary>
    /// Set in Awake to the component that awoke last; coroutines such as LookTarget(WarShip) and
    /// AttackAllEnemy2 call back through it.
    /// </summary>
    static public CameraControl Instance;
    public Camera cam;
    public GameObject ShakeObj;
    [HideInInspector]
    public WarShip target;
    public Animator cameraRoam;

    private AudioObject shipBurnFX;
    private AudioObject shipMoveFX;
    GestureState curState = GestureState.none;
   
    /// <summary>
    /// orgPos holds the mouse position of the previous drag step; each Drag moves by the difference
    /// from curPos, and then orgPos takes the new position.
    /// </summary>
    private Vector2 orgPos;
    private Vector2 curPos;
    
    /// <summary>
    /// Shared by overlapping ShakeCamera coroutines. shakeCount counts running shakes, and
    /// shakeOrgPosition is captured only when that count rises from zero. cancelShake ends a shake
    /// at its next loop check and is reset to false by the shake that exits.
    /// </summary>
    private bool cancelShake = false;
    private int shakeCount = 0;
    private Vector3 shakeOrgPosition;
    /// <summary>
    /// Handles to the look and scale coroutines started by SetFocusTarget, kept so that a new focus
    /// or Stop can cancel them before two copies drive the transform at once.
    /// </summary>
    private Coroutine lookTargetRoutine;
    private Coroutine changeScaleRoutine;

    /// <summary>
    /// Inspector ranges interpolated by camScale in [0,1]: 0 gives the min of each pair and 1 the
    /// max. For example, with minHeight 20 and maxHeight 80, camScale 0.5 puts the rig at height
    /// 50.
    /// </summary>
    public float minDistance, maxDistance;
    public float minField, maxField;
    public float minHeight, maxHeight;
    public float minAngle, maxAngle;
    /// <summary>
    /// scale is the target zoom written by scroll and pinch input and clamped to [0,1]; camScale is
    /// the value actually applied. ChangeScale copies scale across at once, while ChangeScaleSize
    /// eases camScale toward it.
    /// </summary>
    public float camScale = 0.5f;
    public float scale = 0.5f;

    /// <summary>
    /// Pinch sensitivity normalised to screen width in Awake, so a pinch closing by the full screen
    /// width changes scale by 2. On a 1080 px wide screen each pixel is worth 2/1080.
    /// </summary>
    float sensitive;
    /// <summary>
    /// Third-person input is ignored until SetFocusTarget first sets this to true.
    /// </summary>
    bool canOperate = false;
    /// <summary>
    /// Finger separation in pixels at the previous pinch step (orgDis) and at the current one
    /// (curDis).
    /// </summary>
    float orgDis, curDis;

    /// <summary>
    /// Camera mode dispatched in Update. Start is the initial value and does no per-frame work. End
    /// has no branch either, so only the SetCameraMove call at the bottom of Update still runs.
    /// </summary>
    public enum ViewType
    {
        God = 1,
        ThirdPerson = 2,
        Start = 3,
        FollowAll = 4,
        End = 5
    }

    ViewType curViewType = ViewType.Start;
    /// <summary>
    /// Positions and Euler rotations for the four ViewPosType viewpoints. The plain set is used
    /// when battleController.IsUseDefaultView() is true and the set ending in 2 otherwise; in the
    /// default view the Front position is further adjusted by GetFitPos.
    /// </summary>
    Vector3 frontViewPos = new Vector3(690f, 130f, 40f);
    Vector3 frontViewRot = new Vector3(30f, -88f, 0f);
    Vector3 midViewPos = new Vector3(540f, 100f, -245f);
    Vector3 midViewRot = new Vector3(30f, -27f, 0f);
    Vector3 nearViewPos = new Vector3(475f, 60f, -260f);
    Vector3 nearViewRot = new Vector3(15f, -15f, 0f);
    Vector3 enemyViewPos = new Vector3(643f, 148f, 360f);
    Vector3 enemyViewRot = new Vector3(30f, -145f, 0f);

    Vector3 frontViewPos2 = new Vector3(-25f, 250f, 830f);
    Vector3 midViewPos2 = new Vector3(607f, 140f, 466f);
    Vector3 nearViewPos2 = new Vector3(610f, 72f, 337f);
    Vector3 enemyViewPos2 = new Vector3(-533f, 194f, 566f);
    Vector3 frontViewRot2 = new Vector3(40f, 178f, 0f);
    Vector3 midViewRot2 = new Vector3(27f, -107f, 0f);
    Vector3 nearViewRot2 = new Vector3(7f, -92f, 0f);
    Vector3 enemyViewRot2 = new Vector3(34f, 118f, 0f);

    /// <summary>
    /// Position that UpdateGodView eases toward while in God mode.
    /// </summary>
    public Vector3 pos;
    public Vector3 dir;
    public bool isGodView;
    /// <summary>
    /// Pushed along one axis by UpdateFollowAll and reparented by CameraFollowShip;
    /// AttackAllMoveFitPos adds its position to the fitted viewpoint.
    /// </summary>
    public GameObject moveObj;

    /// <summary>
    /// Inset camera used for skill shots. CameraObj2 is the object placed by Camera2LookPos and
    /// Camera2MoveAndLookPos, while Camera2's viewport rect is animated by SelfSpellCamera and
    /// EnemySpellCamera.
    /// </summary>
    public Camera Camera2;
    public GameObject CameraObj2;
    /// <summary>
    /// Loop condition of RotateSelf, which keeps running only while this is true and ends at the
    /// first frame it is false.
    /// </summary>
    public bool isRotAndMove;
    public GameObject SpeedUpObj;

    /// <summary>
    /// Selectable viewpoint, cycled Front→Mid→Near→Enemy→Front by SwitchViewType. Its int value (0
    /// to 3) is what PlayerPrefs stores, so reordering the members would change what saved choices
    /// mean.
    /// </summary>
    public enum ViewPosType{
        Front,
        Mid,
        Near,
        Enemy
    }

    /// <summary>
    /// Defaults to Near. Start overwrites it from the PlayerPrefs key ViewPosType, whose fallback
    /// of 2 is also Near.
    /// </summary>
    ViewPosType curViewPosType = ViewPosType.Near;

    /// <summary>
    /// Ship whose path is given the camera transform every frame via mainPath.SetCameraMove, and
    /// which the opening flight keeps looking at. Awake swaps in lookTargetAiPvp when the
    /// non-default view is used.
    /// </summary>
    public ShipAI lookTargetAi;
    public ShipAI lookTargetAiPvp;
    public GameObject Water;
    /// <summary>
    /// How many seconds before the end of the opening look-at loop firing is enabled. With the
    /// default 8 and a 15 s opening, the loop runs 14 s, so firing opens 6 s in; in the 4 s
    /// non-default opening the loop runs only 3 s, so it opens on the first frame.
    /// </summary>
    public float StarWaitTime = 8f;

    /// <summary>
    /// Looked up again through GameManager on every access rather than cached.
    /// </summary>
    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    /// <summary>
    /// Registers the singleton, derives pinch sensitivity and hides the skill inset before anything
    /// else runs.
    /// </summary>
    void Awake(){
        CameraControl.Instance = this;
        sensitive = 2.0f / Screen.width;
        if (!cam) cam = Camera.main;
        HideCamera2();

        Vector3 rot = Vector3.zero;
        // The non-default view takes the PvP look target and a raised pose; the closing LookAt
        // replaces the Euler angles just set. The default view sits far out with a -180 yaw.
        if (!battleController.IsUseDefaultView())
        {
            lookTargetAi = lookTargetAiPvp;
            transform.localPosition = new Vector3(553f, 360f, -458f);
            rot = new Vector3(42f, -43f, 0f);
            transform.localEulerAngles = rot;
            transform.LookAt(lookTargetAi.transform);  
        }
        else
        {
            transform.localPosition = new Vector3(-350, 300, 2200f);
            rot = new Vector3(0f, -180f, 0f);
            transform.localEulerAngles = rot;
        }

        // Done after the branch so it applies to whichever lookTargetAi was chosen; Update and the
        // path callbacks rely on mainPath being set.
        lookTargetAi.mainPath = lookTargetAi.gameObject.GetComponent<MovePath>();
    }


    void Start(){
        // Forces the Start mode, begins the asynchronous scene load and restores the saved
        // viewpoint.
        curViewType = ViewType.Start;

        PlotController plotController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;

        StartCoroutine(LoadScene());

        // change settings
        int modify = PlayerPrefs.GetInt("ViewPosType", 2);
        // The stored int is cast without a range check; a value outside 0 to 3 becomes an unnamed
        // ViewPosType, which fitPos and fitRot both treat as Enemy.
        curViewPosType = (ViewPosType)modify;
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadScene()
    {
        // Loads the prefab named by battleController.SkyBoxName under Config.ScenePath through
        // ResManager, waiting for that load coroutine before reading resObj.
        string scene = battleController.SkyBoxName;
        ResGameObject resObj = new ResGameObject();
        yield return StartCoroutine(ResManager.GetInstance().Load(Config.ScenePath + scene, resObj));
        GameObject sceneObj = null;
        if (resObj.obj != null)
        {
            GameObject prefab = resObj.obj as GameObject;
            sceneObj = Instantiate(prefab) as GameObject;
        }
        // If the load failed or returned a non-GameObject, sceneObj stays null and fog and
        // rotation are skipped.
        if (sceneObj)
        {
            FogSetting fogSettingScript = sceneObj.GetComponent<FogSetting>();
            if (fogSettingScript) fogSettingScript.SetRenderSetting();

            // The default view keeps the prefab's authored orientation; other views turn the scene
            // -90 degrees about Y.
            if (battleController.IsUseDefaultView())
                yield break;

            sceneObj.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
        }
    }

    void Update(){
        // During pause, skill use or the end of the fight, no input, mode update or SetCameraMove
        // call runs.
        if (BattleController.gameState == FightStatus.Pause ||
            BattleController.gameState == FightStatus.UseSkill ||
            BattleController.gameState == FightStatus.End)
            return;

        if (curViewType == ViewType.ThirdPerson){
            // ThirdPerson handles input only after a focus target has been set.
            if (!canOperate) return;
            // Mouse handling exists only for the Windows editor and player, and the two cases are
            // identical. With a target, horizontal mouse motion orbits; without one, the change in
            // mouse position pans.
            switch (Application.platform){
            case RuntimePlatform.WindowsEditor:
                if (Input.GetMouseButton(0)){
                    if (target){
                        Rotate(Input.GetAxis("Mouse X") * 50);
                    }
                    
                    else{
                        curPos = Input.mousePosition;
                        if (orgPos != curPos){
                            Drag(curPos - orgPos);
                            orgPos = curPos;
                        }
                    }
                }
                break;
            case RuntimePlatform.WindowsPlayer:
                if (Input.GetMouseButton(0)){
                    if (target){
                        Rotate(Input.GetAxis("Mouse X") * 50);
                    }
                    
                    else{
                        curPos = Input.mousePosition;
                        if (orgPos != curPos){
                            Drag(curPos - orgPos);
                            orgPos = curPos;
                        }
                    }
                }
                break;
            }
            
            // Wheel input is subtracted, so scrolling forward lowers scale toward the min
            // distance, height and angle. ChangeScale then applies it immediately.
            if (Input.GetAxis("ScrollWheel") != 0){
                scale -= Input.GetAxis("ScrollWheel");
                scale = Mathf.Clamp01(scale);
                ChangeScale();
            }

            // A single touch counts as a click only if it began and ended with no Moved phase in
            // between, because any rotate or drag sets curState to moved.
            if (Input.touchCount == 1){
                if (Input.touches[0].phase == TouchPhase.Began){
                    curState = GestureState.click;
                }else if (Input.touches[0].phase == TouchPhase.Moved){
                    if (target){
                        Rotate(Input.touches[0].deltaPosition.x);
                    }else
                    {
                        Drag(Input.touches[0].deltaPosition);
                    }
                }else if (Input.touches[0].phase == TouchPhase.Ended){
                    if (curState == GestureState.click){
                        Click(Input.touches[0].position);
                    }
                }
            }else if (Input.touchCount == 2){
                if (Input.touches[0].phase == TouchPhase.Began ||
                   Input.touches[1].phase == TouchPhase.Began){
                    orgDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                }else if (Input.touches[0].phase == TouchPhase.Moved ||
                   Input.touches[1].phase == TouchPhase.Moved){
                    curDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    scale += (orgDis - curDis) * sensitive;
                    scale = Mathf.Clamp01(scale);
                    orgDis = curDis;
                    ChangeScale();
                }
            }

            // Following runs after input, so this frame's rotation and scale already feed
            // GetFallowPos.
            if (target){
                FallowTarget();
            }
        }else if (curViewType == ViewType.God){
            UpdateGodView();
        }else if (curViewType == ViewType.Start){

        }else if (curViewType == ViewType.FollowAll){
            UpdateFollowAll();
        }

        // Runs in every mode that is not paused, including Start and End.
        lookTargetAi.mainPath.SetCameraMove(lookTargetAi.transform);
    }

    void Rotate(float delta){
        // Orbits the target about world up, or spins the rig in place without one, at 0.3 degrees
        // per unit. A Mouse X value of 1, scaled by 50 in Update, turns 15 degrees.
        curState = GestureState.moved;
        if (target){
            transform.RotateAround(target.transform.position, Vector3.up, delta * 0.3f);
        }else{
            transform.Rotate(Vector3.up, delta * 0.3f, Space.World);
        }
    }

    void Click(Vector2 scrPos){
        // Raycasts from Camera.main rather than cam. A hit on a WarShip forwards the click to that
        // ship, a hit on any other collider keeps the target, and no hit clears target so that
        // input switches to panning.
        if (curViewType == ViewType.ThirdPerson){
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(scrPos), out hit)){
                if (hit.collider.GetComponent<WarShip>()){
                    hit.collider.GetComponent<WarShip>().OnMouseEvent();
                }
            }else{
                target = null;
            }
            print("Click");
            curState = GestureState.none;
        }
    }

    void FallowTarget(){
        // Exponential smoothing: each frame covers Time.deltaTime * 2 of the remaining gap, about
        // 3% at 60 fps, so the rig trails the ship instead of snapping to it.
        if(curViewType == ViewType.ThirdPerson){
            transform.position = Vector3.Lerp(transform.position, GetFallowPos(), Time.deltaTime * 2);
            transform.forward = Vector3.Lerp(transform.forward, GetCamForward(), Time.deltaTime * 2);
        }
    }

    public IEnumerator StartCamera()
    {
        // Fixed 15 s opening; StartCameraMovePos replaces it with 4 s in the non-default view.
        float startTime = 15f;
        yield return StartCoroutine(StartCameraMovePos(startTime));
    }

    public IEnumerator ToFollowAllPos(float time, bool isMoveAndRot)
    {
        // Moves to a fixed overview pose, either turning while moving or via ToPosThenRot, and
        // switches to FollowAll only after that coroutine has finished.
        Quaternion rot = new Quaternion();
        rot.eulerAngles = new Vector3(35, -70, 0);

       if (isMoveAndRot)
           yield return StartCoroutine(ToPosAndRot(new Vector3(270, 190, -80), rot, time));
        else
            yield return StartCoroutine(ToPosThenRot(new Vector3(270, 190, -80), rot, time, 1f));


        curViewType = ViewType.FollowAll;
    }

    /// <summary>
    /// 镜头跟随目标
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public IEnumerator LookTarget(WarShip target)
    {
        // Frames a ship from above. Ships with extents.y under 10 get a fixed height of 80 and an
        // aim height of 40; larger ones scale with extents.y. For extents (x, 20, 30) at the
        // origin, the camera goes to (0, 160, 20) and looks along (0, -80, -20). The 0.01 s time
        // is shorter than a frame, so MoveAndLookPos snaps almost at once.
        yield return new WaitForSeconds(0.1f);
        float posX = 0;
        Vector3 targetPos = target.transform.position + new Vector3(posX, target.externts.y < 10 ? 80 : target.externts.y * 8, target.externts.z / 1.5f);
        Vector3 rot = new Vector3(target.transform.position.x, target.externts.y < 10 ? 40 : target.externts.y * 4 , target.transform.position.z) - targetPos;
        yield return GameManager.GetInstance().StartCoroutine(Instance.MoveAndLookPos(targetPos, rot, 0.01f, 4f));
        yield return new WaitForSeconds(0.5f);
    }

    void ChangeScale(){
        // Applies scale immediately: height and the child camera's pitch follow camScale.
        // Horizontal distance changes only through GetFallowPos while following, and field of view
        // only in ChangeScaleSize.
        curState = GestureState.scale;
        camScale = scale;
        transform.position = new Vector3(transform.position.x, GetHeight(), transform.position.z);
        cam.transform.localEulerAngles = new Vector3(GetX_Angle(), 0, 0);
    }

    Vector3 GetFallowPos(){
        // Places the rig GetDis() behind the target along the flattened forward direction, then
        // overrides y with the height lerp. With a distance range of 50 to 150 and camScale 0.5,
        // it sits 100 units back. Without a target it returns the current position, so the follow
        // lerp leaves the rig in place.
        if (!target) return transform.position;
        Vector3 dir = target.transform.position - GetDis() * GetCamForward();
        dir.y = Mathf.Lerp(minHeight, maxHeight, camScale);
        return dir;
    }

    Vector3 GetFallowPosBack()
    {
        // With a target, returns the constant (0, 30, -120) whatever the target's position;
        // without one, returns the rig's current position.
        if (!target) return transform.position;
        Vector3 pos = new Vector3(0f, 30, -120);
        return pos;
    }

    Vector3 GetFallowPosRight()
    {
        // A point 20 along world X and 10 along world Z from the target, at the rig's current
        // height.
        if (!target) return transform.position;
        Vector3 pos = new Vector3(target.transform.position.x + 20, transform.transform.position.y, target.transform.position.z + 10);
        return pos;
    }

    float GetDis(){
        // Each of these getters maps camScale in [0,1] linearly onto its Inspector range.
        return Mathf.Lerp(minDistance,maxDistance,camScale);
    }

    float GetHeight(){
        return Mathf.Lerp(minHeight, maxHeight, camScale);
    }

    float GetFieldView(){
        return Mathf.Lerp(minHeight, maxHeight, camScale);
    }

    float GetX_Angle(){
        return Mathf.Lerp(minAngle, maxAngle, camScale);
    }
    /// <summary>
    /// 主船的前方
    /// </summary>
    /// <returns></returns>
    Vector3 GetCamForward(){
        // Returns a horizontal unit direction. Once the target's path is past its first node
        // (nextNode above 1), it works out to the ship's -right axis, so the camera looks across
        // the hull. Before that, it points from the rig toward the target. Zero without a target.
        if (target != null)
        {
            if ((target as WarShip) != null
                && (target as WarShip).selfAI.mainPath.nextNode - 1>0){
                Vector3 tempPos = target.transform.position + target.transform.right.normalized * 5f;
                tempPos = new Vector3(tempPos.x,transform.position.y, tempPos.z);
                return (target.transform.position - 
                    new Vector3(tempPos.x, target.transform.position.y, tempPos.z)).normalized;
            }
            return (target.transform.position - 
                    new Vector3(transform.position.x, target.transform.position.y, transform.position.z)).normalized;
        }
        return Vector3.zero;
    }

    //获取战斗中的摄像机朝向
    Vector3 GetGodForward()
    {
        // Faces from the rig toward the world origin, flattened to the target's height; the target
        // supplies only that height.
        if (target != null)
        {
            return (Vector3.zero -
                new Vector3(transform.position.x, target.transform.position.y, transform.position.z)).normalized;
        }
        return Vector3.zero;
    }

    IEnumerator LookTarget(){
        // Waits one frame, then lerps forward with a factor t that also grows each frame, so the
        // turn accelerates and reaches GetCamForward after about a second.
        yield return null;
        float t = 0;
        while (t < 1){
            t += Time.deltaTime;
            transform.forward = Vector3.Lerp(transform.forward, GetCamForward(), t);
            yield return null;
        }
    }

    public void Stop(){
        // Cancels only the two focus coroutines; shakes, iTween moves and other coroutines keep
        // running.
        if (lookTargetRoutine != null) StopCoroutine(lookTargetRoutine);
        if (changeScaleRoutine != null) StopCoroutine(changeScaleRoutine);
    }

    void Drag(Vector2 delta){
        // Maps the screen delta straight onto world X and Z at one unit per pixel, independent of
        // the camera's yaw.
        curState = GestureState.moved;
        Vector3 dir = new Vector3(delta.x, 0, delta.y);
        transform.position += dir;
    }

    public void PlayRoam(){
        // Plays the CameraRoam state only while the Animator still exists; SetFocusTarget destroys
        // it on the first focus.
        if (cameraRoam){
            cameraRoam.Play("CameraRoam");
        }
    }

    float GetDisOfHorizontalPlane(Vector3 P_1, Vector3 P_2){
        // Distance in the XZ plane only, ignoring height.
        Vector2 p1 = new Vector2(P_1.x, P_1.z);
        Vector2 p2 = new Vector2(P_2.x, P_2.z);
        return Vector2.Distance(p1, p2);
    }

    IEnumerator ChangeScaleSize(){
        // Eases camScale toward scale with a growing factor, applying field of view, height and
        // pitch every frame; it ends after about one second.
        float t = 0;
        while (t < 1){
            t += Time.deltaTime;
            camScale = Mathf.Lerp(camScale, scale, t);
            cam.fieldOfView = Mathf.Lerp(minField, maxField, camScale);
            transform.position = new Vector3(transform.position.x, GetHeight(), transform.position.z);
            cam.transform.localEulerAngles = new Vector3(GetX_Angle(), 0, 0);
            yield return null;
        }
    }

    public void SetFocusTarget(WarShip target)
    {
        // Enables third-person input and removes the roam Animator for good. A null target leaves
        // the current target in place but still enables input and refreshes the panel.
        canOperate = true;

        if (cameraRoam)
        {
            Destroy(cameraRoam);
        }
        if (target != null)
        {
            this.target = target;

            if (curViewType == ViewType.ThirdPerson)
            {
                // Restarting both coroutines keeps only one look and one scale routine driving the
                // transform at a time.
                if (lookTargetRoutine != null) StopCoroutine(lookTargetRoutine);
                lookTargetRoutine = StartCoroutine(LookTarget());
                if (changeScaleRoutine != null) StopCoroutine(changeScaleRoutine);
                changeScaleRoutine = StartCoroutine(ChangeScaleSize());

            }
            
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public IEnumerator ToPosAndRot(Vector3 pos, Quaternion rot, float time)
    {
        // Interpolates local position and rotation from their values at the start to the given
        // ones over time seconds. Clamping tTime makes the last frame land exactly, and a time of
        // zero skips the loop, leaving the transform unchanged.
        Vector3 pos1 = transform.localPosition;
        Quaternion rot1 = transform.localRotation;

        float tTime = 0;
        while (tTime < time)
        {
            tTime = Mathf.Min(tTime + Time.deltaTime, time);
            transform.localPosition = Vector3.Lerp(pos1, pos, tTime / time);
            transform.localRotation = Quaternion.Slerp(rot1, rot, tTime / time);
            yield return 1;
        }
    }


    /// <summary>
    /// 先设置朝向再移动镜头
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <param name="time"></param>
    /// <param name="rotTime"></param>
    /// <returns></returns>
    public IEnumerator ToPosThenRot(Vector3 pos, Quaternion rot, float time, float rotTime = 1f)
    {
        // Applies the final rotation at once and jumps 100 units below and to the -X side of the
        // goal. It then SmoothDamps x and y toward the goal for rotTime seconds, leaving z as it
        // was.
        Vector3 pos1 = transform.localPosition;
        Quaternion rot1 = transform.localRotation;
        Quaternion rotDown = rot1;
        rotDown.x = rot.x;

        float tTime = 0;
        transform.localRotation = rot;
        transform.localPosition = pos - new Vector3(100f, 100f, 0f);

        float speed = 5;
        float velocity = 0;
        float velocityY = 0;

        while (tTime < rotTime)
        {
            pos1 = transform.localPosition;
            tTime = Mathf.Min(tTime + Time.deltaTime, rotTime);

            // The smoothing time is at least rotTime/2 and then grows with elapsed time. For
            // rotTime 1 it stays 0.5 for the first half and equals tTime afterwards, so the
            // approach softens toward the end.
            float t = tTime;
            if (t <= rotTime / 2)
            {
                t = rotTime / 2;
            }

            Vector3 v = Vector3.zero;
            v.x = Mathf.SmoothDamp(pos1.x, pos.x, ref velocity, t);
            v.y = Mathf.SmoothDamp(pos1.y, pos.y, ref velocityY, t);
            v.z = pos1.z;
            transform.localPosition = v;
            yield return 1;
        }
    }

    public IEnumerator ToPos(Vector3 pos, float time)
    {
        // Moves at a constant velocity fixed at the start and counts down, so the final assignment
        // corrects any overshoot from the last frame. It also turns toward GetCamForward, which is
        // zero when there is no target.
        Vector3 posSpeed = (pos - transform.localPosition) / time;

        float tTime = time;
        while (tTime > 0)
        {
            tTime -= Time.deltaTime;
            transform.localPosition += posSpeed * Time.deltaTime;
            transform.forward = Vector3.Lerp(transform.forward, GetCamForward(), Time.deltaTime * 2);
            yield return 1;
        }
        transform.localPosition = pos;
    }

    /// <summary>
    /// Lerp Speed  Pos Dir To Destination, Stop when destination
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="dir"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator MoveAndLookPosDelat(Vector3 pos, Vector3 dir, float time, float delat)
    {
        // Waits delat seconds, then runs MoveAndLookPos with its default speed of 4 and the final
        // snap.
        yield return new WaitForSeconds(delat);
        yield return StartCoroutine(MoveAndLookPos(pos, dir, time));
    }

    public IEnumerator MoveAndLookPos2(Vector3 pos, Vector3 dir, float time, bool toAim = true)
    {
        // Unlike MoveAndLookPos, this lerps from the values captured at the start with normalised
        // time, so it moves at an even pace and finishes in exactly time seconds. With time 2 at
        // 60 fps, tTime gains about 0.0083 per frame.
        float tTime = 0;
        Vector3 orgPos = transform.position;
        Vector3 orgDir = transform.forward;

        while (tTime < 1f)
        {
            tTime = Mathf.Min(tTime + Time.deltaTime / time, 1f);
            transform.position = Vector3.Lerp(orgPos, pos, tTime);
            transform.forward = Vector3.Lerp(orgDir, dir, tTime);
            yield return 1;
        }

        transform.position = pos;
        transform.forward = dir;
    }

    public IEnumerator MoveAndLookPos(Vector3 pos, Vector3 dir, float time, float speed = 4, bool toAim = true)
    {
        // Chases the goal by exponential smoothing at speed per second, dropping to speed - 2 for
        // the final 0.2 s (4, then 2, by default). Each step covers only a fraction of what
        // remains, so the rig can still be short of the goal when time runs out; toAim snaps it
        // there.
        float v = speed;

        float tTime = 0;
        while (tTime < time)
        {
            tTime = Mathf.Min(tTime + Time.deltaTime, time);

            if (tTime >= time - 0.2f)
            {
                v = speed - 2;
            }
            else
            {
                v = speed;
            }
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * v);
            transform.forward = Vector3.Lerp(transform.forward, dir, Time.deltaTime * v);
            yield return 1;
        }

        if (toAim)
        {
            transform.position = pos;
            transform.forward = dir;
        }
    }

    public IEnumerator RotateToDir(Vector3 dir,float time, float daletTime = 0)
    {
        // Waits daletTime, then lerps forward linearly from its starting value to dir over time
        // seconds and finally sets dir exactly. Several skill shots start two of these, one
        // delayed, so the later one takes over the turn.
        yield return new WaitForSeconds(daletTime);
        float tTime = 0;
        Vector3 orgDir = transform.forward;

        while (tTime < 1f)
        {
            tTime = Mathf.Min(tTime + Time.deltaTime / time, 1f);
            transform.forward = Vector3.Lerp(orgDir, dir, tTime);
            yield return 1;
        }

        transform.forward = dir;
    }

    public IEnumerator RotateSelf(Quaternion rot, float time, bool isSelf, float backTime = 0.2f)
    {
        // Slerps to rot over time seconds, then drifts the rig along local -X (and -Z when not
        // isSelf). The goal is recomputed 15 units ahead each frame and the lerp rate rises by
        // 0.05 per frame, so the rig never arrives and keeps speeding up.
        float tTime = 0;
        Quaternion rot1 = transform.localRotation;
        float speed = 2f;
        bool bSpeedUpOn = false;

        while (isRotAndMove)
        {
            if (tTime < time)
            {
                tTime = Mathf.Min(tTime + Time.deltaTime, time);
                transform.localRotation = Quaternion.Slerp(rot1, rot, tTime / time);
            }else
            {
                // 镜头飞出去
                Vector3 pos = Vector3.zero;                

                if (isSelf)
                {
                    pos = transform.localPosition + new Vector3(-15f, 0, 0);
                }else
                {
                     pos = transform.localPosition + new Vector3(-10f, 0, -3);
                }

                speed = speed + 0.05f;

                transform.localPosition = Vector3.Lerp(transform.localPosition, pos, Time.deltaTime * speed);
            }

            yield return 1;
        }
    }

    public void HideCamera2()
    {
        // Turns off the inset camera and, when present, the fight panel's inset frame and
        // foreground. Awake calls it so the inset starts hidden.
        if (CameraObj2 != null)
            CameraObj2.SetActive(false);

        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            if (fightPanel.Camera2Obj)
                fightPanel.Camera2Obj.SetActive(false);

            if (fightPanel.Camera2Fg)
                fightPanel.Camera2Fg.gameObject.SetActive(false);
        }
    }

    public void ClearSpellCamera()
    {
        // Same steps as HideCamera2, plus restoring the main camera's viewport to the full screen.
        if (CameraObj2 != null)
            CameraObj2.SetActive(false);

        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            if (fightPanel.Camera2Obj)
                fightPanel.Camera2Obj.SetActive(false);

            if (fightPanel.Camera2Fg)
                fightPanel.Camera2Fg.gameObject.SetActive(false);
        }

        if (cam != null)
            cam.rect = new Rect(0f, 0f, 1f, 1f);
    }

    public void ShowSpellBeHit()
    {
        // Acts only while the inset is active: shows the foreground and plays the inset object's
        // legacy Animation. CameraObj2 must be assigned here, since it is read without a null
        // check.
        if (CameraObj2.activeSelf)
        {
            FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
            if (fightPanel != null)
            {
                if (fightPanel.Camera2Fg)
                    fightPanel.Camera2Fg.gameObject.SetActive(true);

                if (fightPanel.Camera2Obj)
                    fightPanel.Camera2Obj.animation.Play();
            }
        }
    }

    /// <summary>
    /// 技能镜头
    /// </summary>
    /// <returns></returns>
    public IEnumerator SelfSpellCamera()
    {
        // Shows the inset and sizes the panel's blur background and foreground to 40% by 30% of
        // the screen in UI units.
        CameraObj2.SetActive(true);

        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            fightPanel.Camera2Obj.SetActive(true);

            // 调整模糊特效的大小
            fightPanel.Camera2Bg.width = (int)(Screen.width * BasePanel.GetUIRootScale() * 0.4f);
            fightPanel.Camera2Bg.height = (int)(Screen.height * BasePanel.GetUIRootScale() * 0.3f);

            fightPanel.Camera2Fg.width = (int)(Screen.width * BasePanel.GetUIRootScale() * 0.4f);
            fightPanel.Camera2Fg.height = (int)(Screen.height * BasePanel.GetUIRootScale() * 0.3f);
        }

        // Slides the inset viewport in from the right at 1.5 viewport widths per second until its
        // left edge reaches 0.6, about 0.27 s. With the y offset of -0.7, the visible part is the
        // bottom-right 40% by 30% of the screen, matching the sizes set above.
        float off = 0f;
        while (off < 0.4f)
        {
            off += Time.deltaTime * 1.5f;
            Camera2.rect = new Rect(1f - off, -0.7f, 1f, 1f);
            yield return 1;
        }

        // Sets the exact end rect, since the loop can overshoot 0.4 on its last frame.
        Camera2.rect = new Rect(1f - 0.4f, -0.7f, 1f, 1f);
    }

    public IEnumerator EnemySpellCamera()
    {
        CameraObj2.SetActive(true);

        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            fightPanel.Camera2Obj.SetActive(true);
        }

        // Grows the inset from the left edge to 40% width at full height over about 0.27 s, then
        // sets the exact width.
        float off = 0f;
        while (off < 0.4f)
        {
            off += Time.deltaTime * 1.5f;
            Camera2.rect = new Rect(0f, 0f, off, 1f);
            yield return 1;
        }

        Camera2.rect = new Rect(0f, 0f, 0.4f, 1f);
    }

    public IEnumerator Camera2MoveAndLookPos(Vector3 pos, Vector3 dir, float time, bool toAim = true)
    {
        // Same exponential approach as MoveAndLookPos, with a fixed rate of 4, applied to
        // CameraObj2 instead of the rig.
        float tTime = 0;
        while (tTime < time)
        {
            tTime = Mathf.Min(tTime + Time.deltaTime, time);
            CameraObj2.transform.position = Vector3.Lerp(CameraObj2.transform.position, pos, Time.deltaTime * 4);
            CameraObj2.transform.forward = Vector3.Lerp(CameraObj2.transform.forward, dir, Time.deltaTime * 4);
            yield return 1;
        }

        if (toAim)
        {
            CameraObj2.transform.position = pos;
            CameraObj2.transform.forward = dir;
        }
    }


    void UpdateGodView()
    {
        // Eases toward the public pos and toward the origin-facing GetGodForward at a rate of 4
        // per second.
        if (curViewType == ViewType.God)
        {
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 4);
            transform.forward = Vector3.Lerp(transform.forward, GetGodForward(), Time.deltaTime * 4);
        }
    }

    /// <summary>
    /// 镜头跟随模式
    /// </summary>
    public void UpdateFollowAll()
    {
        // Pushes moveObj at 80 units per second along world +X in the default view and +Z
        // otherwise. The two axes differ by the same quarter turn LoadScene gives the scene in the
        // non-default view.
        if (battleController.IsUseDefaultView())
        {
            moveObj.transform.position += new Vector3(Time.deltaTime * 80f, 0f ,0f);
        }else
        {
            moveObj.transform.position += new Vector3(0f, 0f, Time.deltaTime * 80f);
        }        
    }

    public void SetCameraMoveEnd()
    {
        // Both this and GameEnd set End, which stops every per-frame mode update while
        // SetCameraMove still runs.
        curViewType = ViewType.End;
    }

    public void SwitchViewType()
    {
        // Cycles the viewpoint and saves it. MoveFitCameraPos is stopped and started by name, so a
        // second press cancels the first glide; the new glide takes 2 s.
        if (curViewPosType == ViewPosType.Front)
        {
            curViewPosType = ViewPosType.Mid;
        }else if(curViewPosType == ViewPosType.Mid)
        {
            curViewPosType = ViewPosType.Near;
        }
        else if (curViewPosType == ViewPosType.Near)
        {
            curViewPosType = ViewPosType.Enemy;
        }
        else if(curViewPosType == ViewPosType.Enemy)
        {
            curViewPosType = ViewPosType.Front;
        }

        // 保存设置
        PlayerPrefs.SetInt("ViewPosType", (int)curViewPosType);

        StopCoroutine("MoveFitCameraPos");
        StartCoroutine("MoveFitCameraPos", 2);
    }    

    public void GameEnd()
    {
        curViewType = ViewType.End;
    }

    #region tween动画

    /// <summary>
    /// 镜头摇晃
    /// </summary>
    /// <param name="shakeStrength"></param>
    /// <param name="rate"></param>
    /// <param name="shakeTime"></param>
    public void StartShake(float shakeStrength = 0.2f, float rate = 14f, float shakeTime = 0.4f)
    {
        // Each call starts an independent shake; ShakeCamera handles how overlapping shakes share
        // the rest position.
        StartCoroutine(ShakeCamera(shakeStrength, rate, shakeTime));
    }

    public void StopShake()
    {
        cancelShake = true;
    }

    private IEnumerator ShakeCamera(float shakeStrength = 0.2f, float rate = 14f, float shakeTime = 0.4f)
    {
        // Moves the child camera around a circle whose radius decays linearly from shakeStrength
        // to 0 over shakeTime. rate is in radians per unit of t, so the default 14 gives about 2.2
        // turns in 0.4 s.
        var t = 0f;
        var speed = 1f / shakeTime;
        // Only the first of several overlapping shakes records the rest position, so later ones
        // never capture an already offset position.
        if (shakeCount == 0) shakeOrgPosition = cam.transform.localPosition;
        shakeCount++;
        Vector3 orgPosition = shakeOrgPosition;
        while (t < 1f && !cancelShake)
        {
            t += Time.deltaTime * speed;
            cam.transform.localPosition = orgPosition + (new Vector3(Mathf.Sin(rate * t), Mathf.Cos(rate * t), 0f) * Mathf.Lerp(shakeStrength, 0f, t));
            yield return null;
        }
        shakeCount--;
        // Clears the cancel request and puts the camera back at the shared rest position.
        cancelShake = false;
        cam.transform.localPosition = orgPosition;
    }

    /// <summary>
    /// 显示+速
    /// </summary>
    public void ShowSpeedUp()
    {
        SpeedUpObj.SetActive(true);
    }

    /// <summary>
    /// 隐藏+速
    /// </summary>
    public void HideSpeedUp()
    {
        SpeedUpObj.SetActive(false);
    }

    public ViewType GetCurViewType()
    {
        return curViewType;
    }

    /// <summary>
    /// 镜头渐快渐慢,快到慢
    /// </summary>
    /// <param name="targetPos">Target position to zoom.</param>
    /// <param name="speed">镜头移动速度,speed为0时使用时间,由time参数控制</param>
    /// <param name="isLocalPos">镜头是否使用localPosition.</param>
    /// <param name="delay">延迟时间</param>
    public void ZoomCameraFastSlow(Vector3 targetPos, float speed, float time, bool isLocalPos, float delay, GameObject moveTarget = null, iTween.EaseType easeType = iTween.EaseType.easeInOutCirc)
    {
        // Builds an iTween MoveTo for moveTarget or, by default, this rig. Speed and time are each
        // added only when non-zero; if both are zero, an error is logged but the tween is still
        // issued.
        Hashtable initHash = new Hashtable();

        //速度与时间不能同时存在
        if (speed == 0 && time == 0)
            Debug.LogError("The param 'speed' and 'time' both equals 0!");

        if (speed != 0)
            initHash.Add("speed", speed);

        if (time != 0)
            initHash.Add("time", time);

        initHash.Add("islocal", isLocalPos);
        initHash.Add("easeType", "easeInOutCirc");
        initHash.Add("loopType", "none");
        initHash.Add("delay", delay);

        initHash.Add("x", targetPos.x);
        initHash.Add("y", targetPos.y);
        initHash.Add("z", targetPos.z);

        // iTween calls CameraMoveUpdate on this object with targetPos on every update.
        initHash.Add("onupdate", "CameraMoveUpdate");
        initHash.Add("onupdatetarget", gameObject);
        initHash.Add("onupdateparams", targetPos);

        if (moveTarget != null)
            iTween.MoveTo(moveTarget, initHash);
        else
            iTween.MoveTo(gameObject, initHash);
    }

    /// <summary>
    /// 镜头渐慢渐快慢,慢到快
    /// </summary>
    /// <param name="targetPos">Target position to zoom.</param>
    /// <param name="speed">镜头移动速度,speed为0时使用时间,由time参数控制</param>
    /// <param name="isLocalPos">镜头是否使用localPosition.</param>
    /// <param name="delay">延迟时间</param>
    public void ZoomCameraSlowFast(Vector3 targetPos, float speed, float time, bool isLocalPos, float delay)
    {
        // Same build as ZoomCameraFastSlow, but with easeInOutExpo, always moving this rig.
        Hashtable initHash = new Hashtable();

        //速度与时间不能同时存在
        if (speed == 0 && time == 0)
            Debug.LogError("The param 'speed' and 'time' both equals 0!");

        if (speed != 0)
            initHash.Add("speed", speed);

        if (time != 0)
            initHash.Add("time", time);

        initHash.Add("islocal", isLocalPos);
        initHash.Add("easeType", "easeInOutExpo");
        initHash.Add("loopType", "none");
        initHash.Add("delay", delay);

        initHash.Add("x", targetPos.x);
        initHash.Add("y", targetPos.y);
        initHash.Add("z", targetPos.z);

        initHash.Add("onupdate", "CameraMoveUpdate");
        initHash.Add("onupdatetarget", gameObject);
        initHash.Add("onupdateparams", targetPos);

        iTween.MoveTo(gameObject, initHash);
    }

    /// <summary>
    /// 镜头正常移动
    /// </summary>
    /// <param name="targetPos">Target position to zoom.</param>
    /// <param name="speed">镜头移动速度,speed为0时使用时间,由time参数控制</param>
    /// <param name="isLocalPos">镜头是否使用localPosition.</param>
    /// <param name="delay">延迟时间</param>
    public void ZoomCameraNormal(Vector3 targetPos, float speed, float time, bool isLocalPos, float delay)
    {
        // Linear variant, used by MoveFitCameraPos and the first-stage skill shots.
        Hashtable initHash = new Hashtable();

        //速度与时间不能同时存在
        if (speed == 0 && time == 0)
            Debug.LogError("The param 'speed' and 'time' both equals 0!");

        if (speed != 0)
            initHash.Add("speed", speed);

        if (time != 0)
            initHash.Add("time", time);

        initHash.Add("islocal", isLocalPos);
        initHash.Add("easeType", iTween.EaseType.linear);
        initHash.Add("loopType", "none");
        initHash.Add("delay", delay);

        initHash.Add("x", targetPos.x);
        initHash.Add("y", targetPos.y);
        initHash.Add("z", targetPos.z);

        initHash.Add("onupdate", "CameraMoveUpdate");
        initHash.Add("onupdatetarget", gameObject);
        initHash.Add("onupdateparams", targetPos);

        iTween.MoveTo(gameObject, initHash);
    }

    /// <summary>
    /// 镜头慢慢旋转
    /// </summary>
    /// <param name="targetRot"></param>
    /// <param name="speed"></param>
    /// <param name="time"></param>
    /// <param name="delay"></param>
    public void RotateCamera(Vector3 targetRot, float speed, float time, float delay)
    {
        // iTween RotateTo toward Euler angles. Unlike the zoom methods, it does not check whether
        // speed and time are both zero; CameraRotateEnd logs on completion.
        Hashtable initHash = new Hashtable();

        if (speed != 0)
            initHash.Add("speed", speed);

        if (time != 0)
            initHash.Add("time", time);

        initHash.Add("easeType", iTween.EaseType.linear);
        initHash.Add("loopType", "none");
        initHash.Add("delay", delay);

        initHash.Add("x", targetRot.x);
        initHash.Add("y", targetRot.y);
        initHash.Add("z", targetRot.z);

        initHash.Add("oncomplete", "CameraRotateEnd");

        iTween.RotateTo(gameObject, initHash);
    }

    /// <summary>
    /// 镜头沿着特定路径移动,等效NGUI的TweenPosition
    /// </summary>
    /// <param name="paths">Target move paths.</param>
    /// <param name="speed">镜头移动速度,speed为0时使用时间,由time参数控制</param>
    /// <param name="isUseSpeed">Is use speed.</param>
    /// <param name="isMoveToPath">Is move to path.</param>
    /// <param name="isOrientToPath">Is orient to path.</param>
    public void CameraMovePath(Vector3[] paths, float time, bool isMoveToPath, bool isOrientToPath, bool isUseSpeed = false, float speed = 0, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        // Flies the rig through the given points; isUseSpeed chooses speed over time, and
        // completion calls CameraMoveEnd on this object.
        Hashtable initHash = new Hashtable();
        initHash.Add("path", paths);
        initHash.Add("easetype", easeType);
        if (isUseSpeed)
            initHash.Add("speed", speed);
        else
            initHash.Add("time", time);
        initHash.Add("movetopath", isMoveToPath);
        initHash.Add("orienttopath", isOrientToPath);

        initHash.Add("oncomplete", "CameraMoveEnd");
        initHash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(gameObject, initHash);
    }

    /// <summary>
    /// 镜头旋转面向某一特定位置
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="lookTarget">Look target.</param>
    public void CameraLookAtPosition(GameObject target, Transform lookTarget, float time)
    {
        // Turns the given object, not necessarily this rig, to face lookTarget over time.
        iTween.LookTo(target, iTween.Hash("looktarget", lookTarget, "time", time));
    }

    /// <summary>
    /// 镜头淡出
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="time">Time.</param>
    public void FadeCamera(GameObject target, float time)
    {
        // Tweens the object's colour linearly to fully transparent black.
        Hashtable initHash = new Hashtable();
        initHash.Add("color", new Color(0, 0, 0, 0));
        initHash.Add("easeType", iTween.EaseType.linear);
        initHash.Add("time", time);

        iTween.ColorTo(target, initHash);
    }

    /// <summary>
    /// 镜头跟随技能轨迹.
    /// </summary>
    /// <param name="followTarget">Follow target.</param>
    /// <param name="transformPoint">Transform point.</param>
    public void CameraFollowTarget(Transform followTarget, float smoothTime, Vector3 transformPoint)
    {
        Vector3 velocity = Vector3.zero;
        float angle = 55f;

        float _length = 200f;

        Vector3 tempUpdate = Vector3.zero;
        Vector3 originalPos = followTarget.localPosition;

        if ((originalPos.x >= 0 && originalPos.z >= 0) || (originalPos.x > 0 && originalPos.z < 0))
        {
            tempUpdate.x = originalPos.x + Mathf.Cos(angle) * _length;
            tempUpdate.z = originalPos.z - Mathf.Sin(angle) * _length;
        }
        else if ((originalPos.x < 0 && originalPos.z > 0) || (originalPos.x < 0 && originalPos.z < 0))
        {
            tempUpdate.x = originalPos.x - Mathf.Cos(angle) * _length;
            tempUpdate.z = originalPos.z + Mathf.Sin(angle) * _length;
        }
        originalPos.y = 50f;
    }

    /// <summary>
    /// 镜头开始时的动画
    /// </summary>
    /// <returns>The camera move position.</returns>
    /// <param name="waitTime">Wait time.</param>
    public IEnumerator StartCameraMovePos(float waitTime)
    {
        AbsWarship flagShip = null;
        Transform lookPos = null;
        float shipLength = 0f ;
        
        if (flagShip != null)
            shipLength = flagShip.warShip.externts.z;

        // Default view: fitted positions are filled for all four viewpoints, then the rig flies a
        // fixed path to the chosen one. With the default 15 s, the turn to fitRot starts 14 s in
        // and takes 5 s.
        if (battleController.IsUseDefaultView())
        {
            // 找到距离
            frontFitPos = GetFitPos(frontViewPos);
            midFitPos = midViewPos;
            nearFitPos = nearViewPos;
            enemyFitPos = enemyViewPos;

            Vector3[] path = { new Vector3(-350f, 55, 1600f), new Vector3(-350, 55, -600f), new Vector3(400, 55, -200f), new Vector3(650, 55, -20f), fitPos };

            CameraMovePath(path, waitTime, true, false, false, 0f, iTween.EaseType.linear);
            Vector3 rot = fitRot;
            RotateCamera(rot, 0f, 5f, waitTime - 1f);
        }
        else
        {
            frontFitPos = frontViewPos2;
            midFitPos = midViewPos2;
            nearFitPos = nearViewPos2;
            enemyFitPos = enemyViewPos2;

            // Other views shorten the opening to 4 s. The route depends on the viewpoint: path2
            // for Front, path3 for Enemy, path1 for Mid and Near. The turn starts after 3 s and
            // takes 3 s.
            waitTime = 4f;

            Vector3[] path1 = { new Vector3(665, 320, -305), new Vector3(700f, 220, -98), new Vector3(697f, 160, 86), new Vector3(665f, 120f, 220f), fitPos };
            Vector3[] path2 = { new Vector3(665, 320, -305), new Vector3(690f, 300, -25f), new Vector3(665, 280, 265), new Vector3(482f, 270f, 520), new Vector3(270f, 260f, 700f), fitPos };
            Vector3[] path3 = { new Vector3(665f, 320f, -305f), new Vector3(690f, 300f, -25),new Vector3(665f, 280, 265), fitPos};

            Vector3[] path = path1;
            if (curViewPosType == ViewPosType.Front)
            {
                path = path2;
            }else if (curViewPosType == ViewPosType.Enemy)
            {
                path = path3;
            }

            CameraMovePath(path, waitTime, true, false, false, 0f, iTween.EaseType.easeOutQuint);
            Vector3 rot = fitRot;
            RotateCamera(rot, 0f, 3f, waitTime - 1);
        }

        // For waitTime - 1 seconds the rig is forced to look at lookTargetAi every frame. This
        // loop ends just as the delayed RotateCamera begins, so the two do not drive rotation
        // together.
        float time = waitTime - 1;
        while (time > 0)
        {
            // 开火
            if (time <= StarWaitTime && !battleController.isCanFire)
            {
                battleController.isCanFire = true;
                battleController.ReSetCannonTime();
            }

            transform.LookAt(lookTargetAi.transform);
            time -= Time.deltaTime;
            yield return 1;
        }

        if (battleController.IsChangeViewEnable())
        {
            string sign = string.Empty;
            if (!battleController.IsUseDefaultView())
            {
                sign = "PVP";
            }
        }
        // One more second passes before switching to FollowAll and raising the flags that
        // IsMovFitPos reports.
        yield return new WaitForSeconds(1f);

        curViewType = ViewType.FollowAll;

        isCameraMovePos = true;
        isMovFitPos = true;
    }

    private Vector3 fitPos
    {
        get
        {
            // Selects the fitted position for the current viewpoint. The fields are filled in
            // StartCameraMovePos, so before that every viewpoint reads as the zero vector.
            if(curViewPosType == ViewPosType.Front)
            {
                return frontFitPos;
            }else if(curViewPosType == ViewPosType.Mid)
            {
                return midFitPos;
            }
            else if (curViewPosType == ViewPosType.Near)
            {
                return nearFitPos;
            }
            return enemyFitPos;
        }
       
    }

    public Vector3 fitRot
    {
        get
        {
            // Reads the rotation constants directly, picking the set by view mode each time it is
            // read.
            if (battleController.IsUseDefaultView())
            {
                if (curViewPosType == ViewPosType.Front)
                {
                    return frontViewRot;
                }
                else if (curViewPosType == ViewPosType.Mid)
                {
                    return midViewRot;
                }
                else if (curViewPosType == ViewPosType.Near)
                {
                    return nearViewRot;
                }
                return enemyViewRot;
            }else
            {
                if (curViewPosType == ViewPosType.Front)
                {
                    return frontViewRot2;
                }
                else if (curViewPosType == ViewPosType.Mid)
                {
                    return midViewRot2;
                }
                else if (curViewPosType == ViewPosType.Near)
                {
                    return nearViewRot2;
                }
                return enemyViewRot2;
            }
        }
    }

    public bool IsMovFitPos
    {
        get { return isMovFitPos; }
    }
    /// <summary>
    /// 切换视角
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveFitCameraPos(float moveTime = 1)
    {
        // Glides the local position and rotation to the current viewpoint over moveTime, then
        // waits that long so callers can yield on the whole move.
        ZoomCameraNormal(fitPos, 0f, moveTime, true, 0);
        Vector3 rot = fitRot;
        RotateCamera(rot, 0f, moveTime, 0f);
        isCameraMovePos = true;
        yield return new WaitForSeconds(moveTime);
    }

    /// <summary>
    /// The camera follow ship.
    /// </summary>
    /// <returns>The follow ship.</returns>
    /// <param name="followTarget">Follow target.</param>
    /// <param name="waitTime">Wait time.</param>
    public IEnumerator CameraFollowShip(AbsWarship followTarget, float waitTime)
    {
        // Reparents moveObj at once, keeping its world pose. After waitTime it snaps to 240 units
        // along the ship's local X, with the ship's orientation.
        moveObj.transform.parent = followTarget.warShip.transform;

        yield return new WaitForSeconds(waitTime);

        moveObj.transform.localPosition = new Vector3(240f, 0f, 0);
        moveObj.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 设置镜头视野内的船只
    /// </summary>
    /// <param name="targetList"></param>
    public void SetWindowCamera(List<AbsWarship> targetList)
    {
        // Points each living ship's overhead UI at Camera2 so it tracks the ship in the inset
        // view; bloodNumText also gets a vertical correction of 40. Null entries and dead ships
        // are skipped.
        foreach (AbsWarship warShipAI in targetList)
        {
            if (warShipAI != null && warShipAI.warShip != null && warShipAI.warShip.isAlive)
            {
                if (warShipAI.warShip.bloodText)
                    warShipAI.warShip.bloodText.GetComponent<UIFollowTarget>().gameCamera = Instance.Camera2;

                if (warShipAI.warShip.bloodNumText)
                {
                    warShipAI.warShip.bloodNumText.GetComponent<UIFollowTarget>().gameCamera = Instance.Camera2;
                    warShipAI.warShip.bloodNumText.GetComponent<UIFollowTarget>().CorrectY = 40f;
                }

                if (warShipAI.warShip.fightShipItem)
                    warShipAI.warShip.fightShipItem.GetComponent<UIFollowTarget>().gameCamera = Instance.Camera2;

                if (warShipAI.warShip.fightBeAimItem)
                    warShipAI.warShip.fightBeAimItem.GetComponent<UIFollowTarget>().gameCamera = Instance.Camera2;

                if (warShipAI.warShip.bloodNumText)
                    warShipAI.warShip.bloodNumText.GetComponent<UIFollowTarget>().gameCamera = Instance.Camera2;
            }
        }
    }

    /// <summary>
    /// 设置Camera2的位置
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="dir"></param>
    /// <param name="time"></param>
    /// <param name="toAim"></param>
    public void Camera2LookPos(Vector3 pos, Vector3 dir, float time = 0, bool toAim = true)
    {
        // Places CameraObj2 at pos facing dir immediately; with toAim false, nothing happens.
        if (toAim)
        {
            CameraObj2.transform.position = pos;
            CameraObj2.transform.forward = dir;
            CameraObj2.transform.LookAt(pos);
        }
    }


    /// <summary>
    /// 单炮单炮弹
    /// </summary>
    /// <param name="sourceWarship"></param>
    /// <param name="targetList"></param>
    /// <returns></returns>
    public IEnumerator OneCannonOneShot(WarShip sourceWarship, List<AbsWarship> targetList)
    {
        // First-stage pattern shared by the OneCannon*Shot, HorizontalAttack and VerticalAttack
        // shots. The side offset depends on whether main cannon 0 sits at a smaller x than the
        // hull. For extents.x 8 with the cannon on that side, the offset is (-15, 5, 16). Here the
        // glide takes 2 s, and cannons[0] is looked at for the first 1 s.
        float time = 2f;
        Vector3 offest = Vector3.zero;
        if (sourceWarship.GetMainCannon()[0].transform.position.x < sourceWarship.transform.position.x)
        {
            offest = new Vector3(-15, 5f, sourceWarship.externts.x * 2);
        }
        else
        {
            offest = new Vector3(15, 5f, sourceWarship.externts.x * 2);
        }
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position + offest;
        ZoomCameraNormal(movePos, 0, time, false, 0);
        time -= 1;
        while (time > 0)
        {
            transform.LookAt(sourceWarship.cannons[0].transform.position);
            time -= Time.deltaTime;
            yield return 1;
        }
        // Then retargets ship UI to Camera2, puts the inset 15 above and 50 behind the first
        // target facing its -right, and slides the inset in. targetList needs at least one entry.
        SetWindowCamera(targetList);
        WarShip targetShip = targetList[0].warShip;
        Vector3 targetPos = new Vector3();
        targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
        Camera2LookPos(targetPos, -targetShip.transform.right, 0f);
        yield return GameManager.GetInstance().StartCoroutine(SelfSpellCamera());
    }

    public IEnumerator OneCannonOneShot2(WarShip sourceWarship, List<AbsWarship> targetList)
    {
        float time = 1f;
        Vector3 offest = Vector3.zero;
        offest = new Vector3(0, 25f, 0);

        WarShip targetShip = targetList[0].warShip;

        // Second-stage pattern: stand 40 units behind main cannon 0 on the line toward the target,
        // raised by 25. Then re-aim from that spot at the target; movePos2 lies 10 further back
        // along the new line.
        Vector3 dir = (targetShip.transform.position - sourceWarship.GetMainCannon()[0].transform.position).normalized;
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position - dir * 40f + offest;

        dir = (targetShip.transform.position - movePos).normalized;
        Vector3 movePos2 = movePos - dir * 10f;
        Vector3[] path = new Vector3[2];
        path[0] = movePos;
        path[1] = movePos2;

        // Turns toward the target over 0.8 s while iTween moves the rig. After time, MoveToTarget
        // starts its approach after a further 0.55 s.
        StartCoroutine(RotateToDir(dir, 0.8f));
        CameraMovePath(path, time, true, false, false, 0f, iTween.EaseType.linear);
        ZoomCameraFastSlow(movePos, 0, time, false, 0f);

        yield return new WaitForSeconds(time);
        StartCoroutine(MoveToTarget(targetShip, 0.55f));
    }

    /// <summary>
    /// 单炮两炮弹
    /// </summary>
    /// <returns>The cannon one shot.</returns>
    /// <param name="sourceWarship">Source ship.</param>
    /// <param name="targetList">Target list.</param>
    public IEnumerator OneCannonTwoShot(WarShip sourceWarship, List<AbsWarship> targetList)
    {
        // Same steps as OneCannonOneShot, but the glide takes 3 s and the look-at loop 2 s.
        float time = 3f;
        Vector3 offest = Vector3.zero;
        if (sourceWarship.GetMainCannon()[0].transform.position.x < sourceWarship.transform.position.x)
        {
            offest = new Vector3(-15, 5f, sourceWarship.externts.x * 2);
        }
        else
        {
            offest = new Vector3(15, 5f, sourceWarship.externts.x * 2);
        }
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position + offest;
        ZoomCameraNormal(movePos, 0, time, false, 0);
        time -= 1;
        while (time > 0)
        {
            transform.LookAt(sourceWarship.cannons[0].transform.position);
            time -= Time.deltaTime;
            yield return 1;
        }

        SetWindowCamera(targetList);
        WarShip targetShip = targetList[0].warShip;
        Vector3 targetPos = new Vector3();
        targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
        Camera2LookPos(targetPos, -targetShip.transform.right, 0f);
        yield return GameManager.GetInstance().StartCoroutine(SelfSpellCamera());
    }

    public IEnumerator OneCannonTwoShot2(WarShip sourceWarship, List<AbsWarship> targetList)
    {
        float time = 1f;
        Vector3 offest = Vector3.zero;
        offest = new Vector3(0, 25f, 0);

        WarShip targetShip = targetList[0].warShip;

        Vector3 dir = (targetShip.transform.position - sourceWarship.GetMainCannon()[0].transform.position).normalized;
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position - dir * 40f + offest;

        dir = (targetShip.transform.position - movePos).normalized;
        Vector3 movePos2 = movePos - dir * 10f;
        Vector3[] path = new Vector3[2];
        path[0] = movePos;
        path[1] = movePos2;

        StartCoroutine(RotateToDir(dir, 0.8f));
        // Glides to movePos over 1 s. A second tween delayed by that second pulls back to movePos2
        // over 1.2 s, and MoveToTarget's own delay of 1.2 s starts after the first second.
        ZoomCameraFastSlow(movePos, 0, time, false, 0f);
        ZoomCameraFastSlow(movePos2, 0f, 1.2f, false, time);

        yield return new WaitForSeconds(time);
        StartCoroutine(MoveToTarget(targetShip, 1.2f));
    }

    /// <summary>
    /// 单炮三炮弹
    /// </summary>
    /// <returns>The cannon one shot3.</returns>
    /// <param name="sourceWarship">Source warship.</param>
    /// <param name="targetList">Target list.</param>
    public IEnumerator OneCannonThreeShot(WarShip sourceWarship, List<AbsWarship> targetList)
    {
        // Same steps and timings as OneCannonTwoShot.
        float time = 3f;
        Vector3 offest = Vector3.zero;
        if (sourceWarship.GetMainCannon()[0].transform.position.x < sourceWarship.transform.position.x)
        {
            offest = new Vector3(-15, 5f, sourceWarship.externts.x * 2);
        }
        else
        {
            offest = new Vector3(15, 5f, sourceWarship.externts.x * 2);
        }
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position + offest;
        ZoomCameraNormal(movePos, 0, time, false, 0);
        time -= 1;
        while (time > 0)
        {
            transform.LookAt(sourceWarship.cannons[0].transform.position);
            time -= Time.deltaTime;
            yield return 1;
        }

        SetWindowCamera(targetList);
        WarShip targetShip = targetList[0].warShip;
        Vector3 targetPos = new Vector3();
        targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
        Camera2LookPos(targetPos, -targetShip.transform.right, 0f);
        yield return GameManager.GetInstance().StartCoroutine(SelfSpellCamera());
    }

    public IEnumerator OneCannonThreeShot2(WarShip sourceWarship, List<AbsWarship> targetList)
    {
        float time = 1f;
        Vector3 offest = Vector3.zero;
        offest = new Vector3(0, 25f, 0);

        WarShip targetShip = targetList[0].warShip;

        Vector3 dir = (targetShip.transform.position - sourceWarship.GetMainCannon()[0].transform.position).normalized;
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position - dir * 40f + offest;

        dir = (targetShip.transform.position - movePos).normalized;
        Vector3 movePos2 = movePos - dir * 10f;
        Vector3[] path = new Vector3[2];
        path[0] = movePos;
        path[1] = movePos2;

        StartCoroutine(RotateToDir(dir, 0.8f));
        ZoomCameraFastSlow(movePos, 0, time, false, 0f);
        ZoomCameraFastSlow(movePos2, 0f, 1.2f, false, time);

        yield return new WaitForSeconds(time);
        // Identical to OneCannonTwoShot2 apart from the 2 s hold before MoveToTarget.
        StartCoroutine(MoveToTarget(targetShip, 2f));
    }

    /// <summary>
    /// 单炮多炮弹
    /// </summary>
    /// <param name="sourceWarship"></param>
    /// <param name="targetList"></param>
    /// <param name="shotCount"></param>
    /// <returns></returns>
    public IEnumerator OneCannonMultiShot(WarShip sourceWarship, List<AbsWarship> targetList, int shotCount)
    {
        float time = 1f;
        Vector3 offest = Vector3.zero;
        offest = new Vector3(0, 25f, 0);

        WarShip targetShip = targetList[0].warShip;

        Vector3 dir = (targetShip.transform.position - sourceWarship.GetMainCannon()[0].transform.position).normalized;
        Vector3 movePos = sourceWarship.GetMainCannon()[0].transform.position - dir * 40f + offest;

        dir = (targetShip.transform.position - movePos).normalized;
        Vector3 movePos2 = movePos - dir * 10f;

        StartCoroutine(RotateToDir(dir, 0.8f));
        ZoomCameraFastSlow(movePos, 0, time, false, 0f);
        ZoomCameraFastSlow(movePos2, 0f, 1.2f, false, time);

        yield return new WaitForSeconds(time);
        // The hold scales with the shot count at 0.9 s per shot after the first. A shotCount of 4
        // gives 1 * 3 * 0.9 = 2.7 s, and a shotCount of 1 gives no hold.
        StartCoroutine(MoveToTarget(targetShip, time * (shotCount - 1) * 0.9f));
    }


    /// <summary>
    /// 左右攻击
    /// </summary>
    /// <returns>The attack.</returns>
    /// <param name="sourceWarship">Source warship.</param>
    /// <param name="targetList">Target list.</param>
    /// <param name="mainCannon">Main cannon.</param>
    /// <param name="cannonIndex">Cannon index.</param>
    public IEnumerator HorizontalAttack(WarShip sourceWarship, List<AbsWarship> targetList, List<Cannon> mainCannon, int cannonIndex)
    {
        float time = 3f;
        Vector3 movePos = Vector3.zero;
        Vector3 offest = Vector3.zero;
        // The side is still decided by main cannon 0, while the camera frames
        // mainCannon[cannonIndex].
        if (sourceWarship.GetMainCannon()[0].transform.position.x < sourceWarship.transform.position.x)
        {
            offest = new Vector3(-15, 5f, sourceWarship.externts.x * 2);
        }
        else
        {
            offest = new Vector3(15, 5f, sourceWarship.externts.x * 2);
        }

        movePos = mainCannon[cannonIndex].transform.position + offest;
        ZoomCameraNormal(movePos, 0, time, false, 0);
        time -= 1;
        while (time > 0)
        {
            transform.LookAt(mainCannon[cannonIndex].transform.position);
            time -= Time.deltaTime;
            yield return 1;
        }

        WarShip targetShip = null;
        Vector3 targetPos = new Vector3();
        // Only the first cannon opens the inset. Later cannons slide the already open inset to
        // target number cannonIndex, so targetList needs at least cannonIndex + 1 entries.
        if (cannonIndex == 0)
        {
            SetWindowCamera(targetList);
            targetShip = targetList[0].warShip;
            targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
            Camera2LookPos(targetPos, -targetShip.transform.right, 0f);
            yield return GameManager.GetInstance().StartCoroutine(SelfSpellCamera());
        }
        else
        {
            targetShip = targetList[cannonIndex].warShip;
            targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
            StartCoroutine(MoveCamera2(targetPos, targetShip));
        }

    }

    /// <summary>
    ///  左右攻击
    /// </summary>
    /// <param name="sourceWarship"></param>
    /// <param name="targetList"></param>
    /// <param name="mainCannon"></param>
    /// <param name="cannonIndex"></param>
    /// <returns></returns>
    public IEnumerator HorizontalAttack2(WarShip sourceWarship, List<AbsWarship> targetList, List<Cannon> mainCannon, int cannonIndex)
    {
        float time = 1f;
        Vector3 offest = Vector3.zero;
        offest = new Vector3(0, 25f, 0);

        WarShip targetShip = targetList[cannonIndex].warShip;
        Vector3 dir = (targetShip.transform.position - sourceWarship.GetMainCannon()[cannonIndex].transform.position).normalized;
        Vector3 movePos = sourceWarship.GetMainCannon()[cannonIndex].transform.position - dir * 40f + offest;


        dir = (targetShip.transform.position - movePos).normalized;
        Vector3 cannonDir = sourceWarship.GetMainCannon()[cannonIndex].transform.forward.normalized;
        // Only the first cannon first turns along its barrel. Every cannon then turns toward its
        // target over 0.5 s after a 1 s delay.
        if (cannonIndex == 0)
        {
            StartCoroutine(RotateToDir(cannonDir, 0.8f));
        }

        ZoomCameraFastSlow(movePos, 0, time, false, 0f);
        StartCoroutine(RotateToDir(dir, 0.5f, time));

        yield return new WaitForSeconds(time);
        // MoveToTarget starts for cannon indexes above 1, for index 1 when there are exactly two
        // targets, or whenever there is a single target. With three targets, indexes 0 and 1 skip
        // it and index 2 runs it.
        if (cannonIndex > 1 || (targetList.Count == 2 && cannonIndex == 1) || targetList.Count == 1)
        {
            StartCoroutine(MoveToTarget(targetShip, 0.5f));
        }
    }

    /// <summary>
    /// 上下攻击
    /// </summary>
    /// <returns>The attack.</returns>
    /// <param name="sourceWarship">Source warship.</param>
    /// <param name="targetList">Target list.</param>
    /// <param name="mainCannon">Main cannon.</param>
    /// <param name="cannonIndex">Cannon index.</param>
    public IEnumerator VerticalAttack(WarShip sourceWarship, List<AbsWarship> targetList, List<Cannon> mainCannon, int cannonIndex)
    {
        // Same steps as HorizontalAttack.
        float time = 3f;
        Vector3 movePos = Vector3.zero;
        Vector3 offest = Vector3.zero;
        if (sourceWarship.GetMainCannon()[0].transform.position.x < sourceWarship.transform.position.x)
        {
            offest = new Vector3(-15, 5f, sourceWarship.externts.x * 2);
        }
        else
        {
            offest = new Vector3(15, 5f, sourceWarship.externts.x * 2);
        }

        movePos = mainCannon[cannonIndex].transform.position + offest;
        ZoomCameraNormal(movePos, 0, time, false, 0);
        time -= 1;
        while (time > 0)
        {
            transform.LookAt(mainCannon[cannonIndex].transform.position);
            time -= Time.deltaTime;
            yield return 1;
        }

        WarShip targetShip = null;
        Vector3 targetPos = new Vector3();
        if (cannonIndex == 0)
        {
            SetWindowCamera(targetList);
            targetShip = targetList[0].warShip;
            targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
            Camera2LookPos(targetPos, -targetShip.transform.right, 0f);
            yield return GameManager.GetInstance().StartCoroutine(SelfSpellCamera());
        }
        else
        {
            targetShip = targetList[cannonIndex].warShip;
            targetPos = targetShip.transform.position + new Vector3(0, 15f, -50f);
            StartCoroutine(MoveCamera2(targetPos, targetShip));
        }
    }

    /// <summary>
    /// 上下攻击
    /// </summary>
    /// <param name="sourceWarship"></param>
    /// <param name="targetList"></param>
    /// <param name="mainCannon"></param>
    /// <param name="cannonIndex"></param>
    /// <returns></returns>
    public IEnumerator VerticalAttack2(WarShip sourceWarship, List<AbsWarship> targetList, List<Cannon> mainCannon, int cannonIndex)
    {
        // Same steps as HorizontalAttack2.
        float time = 1f;
        Vector3 offest = Vector3.zero;
        offest = new Vector3(0, 25f, 0);

        WarShip targetShip = targetList[cannonIndex].warShip;
        Vector3 dir = (targetShip.transform.position - sourceWarship.GetMainCannon()[cannonIndex].transform.position).normalized;
        Vector3 movePos = sourceWarship.GetMainCannon()[cannonIndex].transform.position - dir * 40f + offest;


        dir = (targetShip.transform.position - movePos).normalized;

        Vector3 cannonDir = sourceWarship.GetMainCannon()[cannonIndex].transform.forward.normalized;
        if (cannonIndex == 0)
        {
            StartCoroutine(RotateToDir(cannonDir, 0.8f));
        }

        ZoomCameraFastSlow(movePos, 0, time, false, 0f);
        StartCoroutine(RotateToDir(dir, 0.5f, time));

        yield return new WaitForSeconds(time);
        if (cannonIndex > 1 || (targetList.Count == 2 && cannonIndex == 1) || targetList.Count == 1)
        {
            StartCoroutine(MoveToTarget(targetShip, 0.5f));
        }
    }

    public IEnumerator MoveCamera2(Vector3 targetPos, WarShip targetShip)
    {
        // Tweens Camera2's GameObject toward targetPos over 0.2 s, counts the same time down frame
        // by frame, then calls Camera2LookPos for the exact pose.
        float moveTime = 0.2f;
        ZoomCameraFastSlow(targetPos, 0, moveTime, false, 0f, Camera2.gameObject);

        while (moveTime > 0)
        {
            moveTime -= Time.deltaTime;
            yield return 1;
        }

        Camera2LookPos(targetPos, -targetShip.transform.right, 0f);
    }
    /// <summary>
    /// 全体攻击
    /// </summary>
    /// <returns>The attack.</returns>
    /// <param name="sourceWarship">Source warship.</param>
    /// <param name="targetList">Target list.</param>
    /// <param name="mainCannon">Main cannon.</param>
    /// <param name="cannonIndex">Cannon index.</param>
    public IEnumerator AttackAllEnemy(WarShip sourceWarship, List<AbsWarship> targetList, List<Cannon> mainCannon, int cannonIndex)
    {
        float time = 1f;
        // Picks the target with the lowest posInTeam; on ties, the earliest in the list wins.
        AbsWarship target = targetList[0];
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].posInTeam < target.posInTeam)
                target = targetList[i];
        }
        Vector3 dir = (target.warShip.transform.position - sourceWarship.transform.position).normalized;
        // Sits behind the source on the line toward that target: 50 back and 45 up for ships with
        // extents.x under 10, otherwise 5 and 4.5 times extents.x. For extents.x 20 that is 100
        // back and 90 up.
        Vector3 offest = new Vector3(0, sourceWarship.externts.x < 10 ? 45 : sourceWarship.externts.x * 4.5f, 0);
        Vector3 targetPos = sourceWarship.transform.position - dir * (sourceWarship.externts.x < 10 ? 50f : sourceWarship.externts.x * 5) + offest;
        ZoomCameraFastSlow(targetPos, 0, time, false, 0f);
        // Second leg: 40 up and 150 along +Z from there, starting 0.4 s after the first 1 s glide.
        // A turn delayed by 1 s then aims at a point 150 short of the target on Z.
        Vector3 targetPos2 = targetPos + new Vector3(0, 40f, 150f);
        dir = (-target.warShip.transform.right).normalized;
        StartCoroutine(RotateToDir(dir, 0.5f));
        dir = (target.warShip.transform.position - new Vector3(0, 0, 150f) - targetPos2).normalized;
        ZoomCameraFastSlow(targetPos2, 0 , 1f, false, time + 0.4f);
        StartCoroutine(RotateToDir(dir, 1f, time));
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// 是一方三条战舰同时施放技能的过场镜头
    /// </summary>
    /// <returns></returns>
    public IEnumerator AttackAllEnemy2(WarShip sourceWarship, List<AbsWarship> targetList, List<Cannon> mainCannon, int cannonIndex)
    {
        // Moves to a fixed overview chosen by view mode, in local space over 0.5 s; the wait makes
        // the whole shot last 1 s.
        Vector3 targetPos = new Vector3(462f, 100f, 354f);
        Vector3 rot = new Vector3(30f, -171f, 0f);
        float moveTime = 0.5f;

        if (!battleController.IsUseDefaultView())
        {
            targetPos = new Vector3(-576f, 132f, 253f);
            rot = new Vector3(29f, 90f, 0f);
        }

        Instance.ZoomCameraNormal(targetPos, 0f, moveTime, true, 0);
        Instance.RotateCamera(rot, 0f, moveTime, 0f);

        yield return new WaitForSeconds(1f);
    }

    public IEnumerator AttackAllMoveFitPos(WarShip sourceWarship)
    {
        // Flies behind the source, then beside it (extents.z along X), then to the fitted
        // viewpoint offset by moveObj's position, all over 3 s while looking at the source each
        // frame. The rotation tween is delayed 3 s, so it starts only as the look-at loop ends.
        Vector3 firstPos = sourceWarship.transform.position + new Vector3(0f, 15, -100);
        Vector3 secondPos = sourceWarship.transform.position + new Vector3(sourceWarship.externts.z, 15f, 0f);
        Vector3 thirdPos = fitPos + moveObj.transform.position;

        float time = 3f;

        Vector3[] path = { firstPos, secondPos, thirdPos };
        CameraMovePath(path, time, true, false, false, 0f, iTween.EaseType.linear);
        Vector3 rot = new Vector3(30f, -88f, 0f);
        RotateCamera(rot, 0f, time, 3f);

        while (time > 0)
        {
           
            time -= Time.deltaTime;
            transform.LookAt(sourceWarship.transform);
            yield return 1;
        }
    }
    /// <summary>
    /// 镜头移动到目标单位
    /// </summary>
    /// <param name="targetShip"></param>
    /// <returns></returns>
    public IEnumerator MoveToTarget(WarShip targetShip, float delatTime)
    {
        // The approach line is taken from the rig's position at call time, before the delay, and
        // the rig stops 60 short of the ship and 20 above it. For a rig 100 units away, it ends
        // about 40 units along toward the ship.
        float time = 0.4f;
        Vector3 dir = (targetShip.transform.position - transform.position).normalized;
        Vector3 offest = new Vector3(0, 20, 0);
        Vector3 movePos = targetShip.transform.position - dir * 60f + offest;
        yield return new WaitForSeconds(delatTime);
        ZoomCameraFastSlow(movePos, 0, time, false, 0f);
        yield return new WaitForSeconds(time);
    }
    #endregion 

    #region CallBack
    public void CameraMoveStart()
    {
    }

    /// <summary>
    /// Updates the position.
    /// </summary>
    /// <param name="targetPos">Target position.</param>
    public void CameraMoveUpdate(Vector3 targetPos)
    {
        // iTween calls this on every update of the zoom tweens with their target; it measures the
        // remaining distance and takes no action when it is 0.1 or less.
        float tempDis = Vector3.Distance(transform.position, targetPos);
        if (tempDis <= 0.1f)
        {
        }
    }

    public void CameraMoveEnd()
    {
        Debug.Log("CameraMoveEnd!!!!");
    }

    public void CameraRotateStart()
    {
    }

    public void CameraRotateUpdate(Quaternion rot)
    {
        Quaternion curRot = transform.localRotation;
        Vector3 targetEularAngles = new Vector3(rot.x, rot.y, rot.z);
        float tempAngle = Vector3.Distance(targetEularAngles, curRot.eulerAngles);

        if (tempAngle <= 0.3f)
        {
            Quaternion tempRot = new Quaternion();
            tempRot.eulerAngles = targetEularAngles;
        }
    }

    public void CameraRotateEnd()
    {
        Debug.Log("CameraRotateEnd!!!!");
    } 
    #endregion

    /// <summary>
    /// Set by GetFitPos to the reference ship's transform.
    /// </summary>
    private Transform fitTrans;
    /// <summary>
    /// Fitted viewpoint positions filled by StartCameraMovePos and read through fitPos.
    /// </summary>
    private Vector3 frontFitPos;
    private Vector3 midFitPos;
    private Vector3 nearFitPos;
    private Vector3 enemyFitPos;
    /// <summary>
    /// Raised by the opening flight and by MoveFitCameraPos.
    /// </summary>
    private bool isCameraMovePos = false;

    /// <summary>
    /// Raised only at the end of the opening flight and exposed through IsMovFitPos.
    /// </summary>
    private bool isMovFitPos = false;

    public bool GetMin;
    public bool SetMin;
    public bool GetMax;
    public bool SetMax;
    public WarShip recordTarget;
    public float length;
    public Animation anim;

    public Vector3 GetFitPos(Vector3 pos)
    {
        // Looks for a reference ship by trying team slots in the order given by GetReferShipIndex
        // (1, 4, 3, 3, 2) until one is found.
        List<AbsWarship> myShips = battleController.selfFightCorps.GetShipList();
        List<AbsWarship> emShips = battleController.enemyFightCorps.GetShipList();
        AbsWarship referShip = null;
        int referedTime = 0;

        // 注意在战舰长度相同的时候
        while (referShip == null)
        {
            referedTime++;
            int posIndex = GetReferShipIndex(referedTime);
            // Slot 0 ends the search after all five tries, leaving no reference ship.
            if (posIndex == 0)
                break;

            // The enemy ship in the slot is taken first. An own ship in the same slot replaces it
            // only when its extents.z is larger, so an own ship alone in a slot is never picked.
            foreach (AbsWarship ship in emShips)
            {
                if (ship.posInTeam == posIndex)
                {
                    referShip = ship;
                    break;
                }
            }

            foreach (AbsWarship ship in myShips)
            {
                if (ship.posInTeam == posIndex)
                {
                    if (referShip != null)
                    {
                        // 挑选舰船高的
                        if (ship.warShip.externts.z > referShip.warShip.externts.z)
                        {
                            referShip = ship;
                        }else
                        {
                            break;
                        }
                    }                        
                }
            }
        }

        Vector3 fitWitPos = pos;

        if (referShip != null)
        {
            fitTrans = referShip.warShip.transform;
            // Shifts X by half the reference ship's extents.z; an extents.z of 60 moves the front
            // view 30 units along X.
            fitWitPos.x = fitWitPos.x + referShip.warShip.externts.z / 2f;
            return fitWitPos;
        }

        return fitWitPos;
    }


    public int GetReferShipIndex(int referedTime)
    {
        // Maps the try count to a team slot. Tries 3 and 4 both give slot 3, so that slot is
        // checked twice, and any try past 5 returns 0 to stop the search.
        switch (referedTime)
        {
            case 1:
                return 1;
            case 2:
                return 4;
            case 3:
            case 4:
                return 3;
            case 5:
                return 2;
            default:
                return 0;
        }
    }

    public ViewPosType GetCurViewPosType()
    {
        return curViewPosType;
    }

}
