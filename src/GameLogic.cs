/*
 * Runs a per-frame state machine for a throw-and-catch round. A thrower's animation launches a
 * soap, and the player must put the catcher into the matching state inside the soap's timing
 * window. On success the catcher becomes the next thrower, a new person is spawned ahead, and the
 * background scrolls left. Four flags (isFirstThrow, isSoapInit, isBGMove, isSpawn) make each step
 * fire once per throw cycle, and ResetParameter re-arms them with the score, gold and speed before
 * each round. Fail moves the round to End, and EndUpdate shows the result panel once the fail
 * animation has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance returns the most recently awakened GameLogic; GiftManager reads it
    /// in its Start.
    /// </summary>
    private static GameLogic instance;
    public GameStates State;
    public TextBubble bubbleManager;
    public GoldManager goldManager;
    public Transform backGround;
    private BackGroundSpawn bgSpawn;
    public AudioManager audioManager;
    public UIManager uiManager;
    public TutorialManager tutorialManager;
    public SoapManager soapManager;
    public GiftManager giftManager;
    public UserInfo userInfo;
    public AchiManager achiManager;
    private SoapClass soapUsed;
    private int soapID;

    public RankControl rankControl;

    private GameObject peopleNext;
    public Tweener BGmove;
    /// <summary>
    /// Global speed multiplier passed to the soap velocity and used to shorten the scroll tween;
    /// for example, at 2 the 1.25 s scroll takes 0.625 s.
    /// </summary>
    private float speedWhole = 1f;
    /// <summary>
    /// Persons spawned since the last bathroom; it cycles 1, 2, then resets to 0 with a new
    /// bathroom, so a bathroom is added every second person.
    /// </summary>
    private int peopleCount;
    private bool isEndBGMove = true;
    private Animator peopleThrow;
    private Animator peopleCatch;
    private int pointThis;
    private int goldThis;

    /// <summary>
    /// One-shot gates: first-throw setup, soap creation per throw, background scroll per throw, and
    /// the catcher-to-thrower handover per catch.
    /// </summary>
    private bool isFirstThrow = true;
    private bool isBGMove = true;
    private bool isSoapInit = true;
    private bool isSpawn = true;

    private int tutorialID;
    
    public static GameLogic Instance{
        get {
            return instance;
        }
    }

    public SoapClass GetSoapUsed{
        get{
            return soapUsed;
        }
    }

    public Animator GetPeopleThrow{
        get{
            return peopleThrow;
        }
        set {
            peopleThrow = value;
        }
    }

    public Animator GetPeopleCatch{
        get{
            return peopleCatch;
        }
        set{
            peopleCatch = value;
        }
    }

    public int GetTotalPoint{
        get{
            return pointThis;
        }
    }

    public enum GameStates
    {
        Ready,
        Start,
        Tutorial,
        Game,
        End,
        Empty,
    }

    void Awake(){
        instance = this;
    }
    void Start()
    {
        bgSpawn = backGround.GetComponent<BackGroundSpawn>();
        uiManager.ReadyGame();
        
        bgSpawn.InitRoom();
        tutorialManager.FirstTutorial();
        
        rankControl.RankInit();

        //make the soapInit
        soapUsed = soapManager.GetSoap(0);
        audioManager.StartingAudioSource.Play();
    }

    
    void Update()
    {
        switch (State)
        {
            case GameStates.Ready:
                ReadyUpdate();
                break;
            case GameStates.Start:
                StartUpdate();
                break;
            case GameStates.Tutorial:
                TutorialUpdate();
                break;
            case GameStates.Game:
                GameUpdate();
                break;
            case GameStates.End:
                EndUpdate();
                break;
            case GameStates.Empty:
                break;
        }
    }

    /// <summary>
    /// Waits until the loading animation's first pass completes (normalizedTime reaches 1), shows
    /// the start UI, then parks in Empty so this runs only once.
    /// </summary>
    private void ReadyUpdate(){
       if(uiManager.loading.GetLoading().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >=1){
           
           uiManager.startButtons.SetActive(true);
           uiManager.downUI.SetActive(true);
           uiManager.upUI.SettingModeOpen();
           uiManager.upUI.GoldUpdate(userInfo.GetGold);
           State = GameStates.Empty;
       }
    }

    private void StartUpdate(){
        if(uiManager.IsAllowStart){
            if(Input.GetMouseButtonUp(0)){
                // The PlayerPrefs key persists between sessions, so the mode 2 tutorial is forced
                // only on the first start with that background.
                if(userInfo.GetCurrentBg == "background2" && !PlayerPrefs.HasKey("tutorial2")){
                    tutorialManager.IsTutorial = true;
                    PlayerPrefs.SetInt("tutorial2", 1);
                    
                    tutorialManager.GetMode = 2;
                }
                if(tutorialManager.IsTutorial){
                    soapManager.SetTutorialMode();
                    State = GameStates.Tutorial;
                    // Cleared here so the next start goes straight to Game unless something sets
                    // it again.
                    tutorialManager.IsTutorial = false;
                }else {
                    State = GameStates.Game;
                }
                uiManager.ResetStartBool();
                // ResetParameter puts speedWhole back to 1 before it is handed to the soap manager
                // on the next line.
                ResetParameter();
                soapManager.SetVelocity(speedWhole);
                
            }
        }
    }

    private void TutorialUpdate(){
        // First-cycle setup: gives the catcher control, spawns a bathroom and the next person, and
        // starts the thrower's animation.
        if(isFirstThrow){
            isFirstThrow = false;
            peopleCatch.GetComponent<PersonControl>().IsControl = true;
            bgSpawn.AddBathrooms();
            peopleNext = bgSpawn.AddPersons();
            peopleCount ++;

            peopleThrow.SetBool("isStart",true);
        }

        // The soap is created once the throw animation passes 65 percent and is tagged throw;
        // isSoapInit stops it being recreated on later frames.
        if(peopleThrow.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.65f){
            if(peopleThrow.GetCurrentAnimatorStateInfo(0).IsTag("throw") && isSoapInit){
                
                //get the soap
                soapUsed = soapManager.GetSoapTutorial();
                tutorialID = soapManager.GetTutorialNum;
                isSoapInit = false;
                soapUsed.SoapInit();
            }
        }

        // The tutorial freezes the soap (animator speed 0) and shows a hint until the catcher's
        // state equals the tutorial soap's number, then resumes it and does a quick 0.1 s scroll.
        if(soapUsed.SoapTutorial()){
            soapUsed.getAnimator.speed = 0f;
            tutorialManager.TutorialHintOpen(tutorialID);
            
            if(peopleCatch.GetComponent<PersonControl>().GetPersonState == tutorialID){
                soapUsed.getAnimator.speed = 1f;
                
                if(isBGMove){
                    BGmove = backGround.DOMove(backGround.position+new Vector3(-1.08f,0,0),0.1f).SetEase(Ease.InOutCubic);
                    isBGMove = false;
                }
                soapUsed.SoapClose();
                tutorialManager.TutorialHintClose(tutorialID);

                peopleCatch.SetBool("isThrow",true);
                audioManager.ThrowAudioSource.Play();
                isSpawn = true;
            }
        }

        // normalizedTime is never negative, so this effectively waits for the catcher to enter a
        // throw-tagged state while isSpawn is armed, then hands the roles forward.
        if(peopleCatch.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0f){
            if(peopleCatch.GetCurrentAnimatorStateInfo(0).IsTag("throw") && isSpawn){
                isSpawn = false;
                isBGMove = true;
                isSoapInit = true;
                peopleThrow = peopleCatch;
                peopleCatch = peopleNext.GetComponent<Animator>();
                peopleCatch.GetComponent<PersonControl>().IsControl = true;
                if(peopleCount == 2){
                    bgSpawn.AddBathrooms();
                    peopleCount = 0;
                }
                peopleNext = bgSpawn.AddPersons();
                peopleCount ++;
                
                // The tutorial ends when the soap just handled is the last tutorial soap; the next
                // frame runs GameUpdate with the flags already re-armed.
                if(tutorialID == soapManager.GetEndNum){
                    State = GameStates.Game;
                }
            }
        }

    }

    private void GameUpdate()
    {
        if(isFirstThrow){
            isFirstThrow = false;
            peopleCatch.GetComponent<PersonControl>().IsControl = true;
            bgSpawn.AddBathrooms();
            peopleNext = bgSpawn.AddPersons();
            peopleCount ++;

            peopleThrow.SetBool("isStart",true);
        }

        if(peopleThrow.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.65f){
            if(peopleThrow.GetCurrentAnimatorStateInfo(0).IsTag("throw") && isSoapInit){
                
                // Each throw scrolls 1.08 units left over 1.25/speedWhole seconds, so the scroll
                // keeps pace as the speed rises.
                if(isBGMove){
                    BGmove = backGround.DOMove(backGround.position+new Vector3(-1.08f,0,0),1.25f/speedWhole).SetEase(Ease.InOutCubic);
                    isBGMove = false;
                }
                
                // The gift roll happens once per soap. A gift soap uses soapID 1, so the catcher
                // checks below treat it like ID 1.
                if(giftManager.GiftSoap(pointThis)){
                    soapID = 1; //common
                    soapUsed = soapManager.GetGift();
                }else {
                    soapID = soapManager.GetSoapID(pointThis);
                    soapUsed = soapManager.GetSoap(soapID);
                }

                isSoapInit = false;
                soapUsed.SoapInit();
            }
        }

        // The checks run in priority order: auto-catch gift, pending gift with the catcher in
        // state 4, right soap, wrong soap, then too late. Within a match, catching too early fails
        // before the right window is tested.
        if(soapUsed.SoapIsValid()){
            
          if(giftManager.isAuto>0){
                SetAutoSoap();
                
            }else if(giftManager.IsGift && peopleCatch.GetComponent<PersonControl>().GetPersonState == 4){ //gift
                if(soapUsed.SoapIsFast())
                    Fail("early");
                else if (soapUsed.SoapIsRight()){
                    GiftRightUpdate();
                    peopleCatch.GetComponent<PersonControl>().GiftHappen();
                    giftManager.GetGift(giftManager.GiftAppear(peopleCatch.transform));
                }
            }else if(peopleCatch.GetComponent<PersonControl>().IsRight(soapID)){ //right soap
                if(soapUsed.SoapIsFast())
                    Fail("early");
                else if (soapUsed.SoapIsRight()){
                    
                    RightUpdate();
                    giftManager.IsGift = false;
                    bubbleManager.BubbleAppear(peopleCatch.transform);

                    // Speed rises only when the playing track has stopped, and the track is then
                    // restarted, so each increase is tied to one full play of the track.
                    if(!audioManager.GetPlayingAudioSource().isPlaying){
                        SpeedUp();
                        audioManager.GetPlayingAudioSource().Play();
                    }
                    // Each correct catch during a slow gift calls SetVelocitySlow, which counts
                    // the effect down.
                    if(giftManager.isSlow > 0){
                        SetVelocitySlow();
                    }
                }
            }else if(peopleCatch.GetComponent<PersonControl>().IsError(soapID)){ //error soap for other
                Fail("error");
            }else if(soapUsed.SoapIsSlow()){ //failed
                Fail("late");
            }
        }

        // Same handover as in the tutorial: the catcher becomes the thrower, the spawned person
        // becomes the catcher, and a new person (plus a bathroom every second time) is added
        // ahead.
        if(peopleCatch.GetCurrentAnimatorStateInfo(0).normalizedTime>=0f){
            if(peopleCatch.GetCurrentAnimatorStateInfo(0).IsTag("throw") && isSpawn){
                isSpawn = false;
                isBGMove = true;
                isSoapInit = true;
                    
                //change the people anim
                peopleThrow = peopleCatch;
                peopleCatch = peopleNext.GetComponent<Animator>();
                peopleCatch.GetComponent<PersonControl>().IsControl = true;
                if(peopleCount == 2){
                    bgSpawn.AddBathrooms();
                    peopleCount = 0;
                }
                peopleNext = bgSpawn.AddPersons();
                peopleCount ++;
                
            }
        }
    }

    private void EndUpdate(){
        
        // One-time end setup: switches to the laugh sound, pauses the running scroll, and shifts
        // the background by the catcher's x; for example, a catcher at x 1.5 moves it 1.5 units
        // left.
        if(isEndBGMove){
            audioManager.GetPlayingAudioSource().Stop();
            audioManager.LaughAudioSource.Play();
            BGmove.Pause();
            float d = peopleCatch.transform.position.x;
            backGround.DOMove(backGround.position+new Vector3(-d,0,0),0.5f).SetEase(Ease.InOutCubic);
            isEndBGMove = false;
        }
        // The result panel appears only once the fail-tagged animation has fully played
        // (normalizedTime 1). Moving to Empty then stops this from repeating.
        if(peopleCatch.GetCurrentAnimatorStateInfo(0).normalizedTime >=1f){
            if(peopleCatch.GetCurrentAnimatorStateInfo(0).IsTag("fail")){
                uiManager.endPanel.SetActive(true);
                uiManager.endPanel.transform.Find("point").GetComponent<Text>().text = "得分："+pointThis.ToString();
                uiManager.endPanel.transform.Find("gold").GetComponent<Text>().text = "金币："+goldThis.ToString();
                rankControl.RankUpdate(pointThis, goldThis);
                uiManager.endPanel.transform.DOMove(Vector3.zero,1f).SetEase(Ease.OutBounce);
                State = GameStates.Empty;
                achiManager.UpdateAchi("playgametimes");
                achiManager.UpdateAchi("oncepasscount", pointThis);
            }
        }
    }

    /// <summary>
    /// Sets End at once so GameUpdate stops on the next frame. The fail string picks bubble 0, 1 or
    /// 2; any other string shows no bubble.
    /// </summary>
    private void Fail(string failState){
        State = GameStates.End;

        uiManager.PauseButton.interactable = false;
        uiManager.upUI.point.gameObject.SetActive(false);
        
        peopleCatch.GetComponent<PersonControl>().IsControl = false;
        switch (failState)
        {
            case "early":
                bubbleManager.FailBubble(peopleCatch.transform,0);
                break;
            case "error":
                bubbleManager.FailBubble(peopleCatch.transform,1);
                break;
            case "late":
                bubbleManager.FailBubble(peopleCatch.transform,2);
                break;
            default:
                break;
        }

        // Soap 3 uses a hurt animation. An early catch waits in FastFail for the catch animation
        // to reach 80 percent first, while the other cases clear the catcher's state to -1 and
        // play hurt immediately.
        if(soapID == 3){
            if(failState == "early"){
                StartCoroutine(FastFail());
            }else {
                peopleCatch.SetInteger("catchID",-1);
                peopleCatch.GetComponent<PersonControl>().GetPersonState = -1;
                peopleCatch.Play("hurt");
                soapUsed.SoapClose();
            }
        }else {
            // For other soaps, the animator state played has the same name as the fail reason.
            peopleCatch.Play(failState);
            soapUsed.SoapClose();

        }
    }

    /// <summary>
    /// Lets the catch animation reach 80 percent before switching to hurt, so the early catch is
    /// visible first.
    /// </summary>
    IEnumerator FastFail(){
         yield return new WaitUntil(()=>peopleCatch.GetCurrentAnimatorStateInfo(0).normalizedTime >=0.8f 
            && peopleCatch.GetCurrentAnimatorStateInfo(0).IsTag("catch"));
        peopleCatch.Play("hurt");
        soapUsed.SoapClose();
    }

    /// <summary>
    /// Starts a fresh round: re-arms every one-shot flag, clears the gift counters, score, gold and
    /// person count, and restores speed 1, music pitch 1 and the pause button.
    /// </summary>
    private void ResetParameter(){
        isFirstThrow = true;
        isBGMove = true;
        isSoapInit = true;
        isEndBGMove = true;
        isSpawn = true;
        giftManager.ResetGift();

        peopleCount = 0;
        pointThis = 0;
        goldThis = 0;
        speedWhole = 1f;

        audioManager.GetPlayingAudioSource().pitch = 1f;
        uiManager.PauseButton.interactable = true;
        audioManager.GetPlayingAudioSource().Play();
        soapManager.SetSpeedBasic();
    }

    /// <summary>
    /// Animators drop to 0.8 on every call. The speed multiplier and pitch change only while the
    /// counter is exactly 6, which happens on the first call after GetGift sets it, so the scaling
    /// is applied once per gift. The counter then drops by one per call.
    /// </summary>
    public void SetVelocitySlow(){
        peopleThrow.speed = 0.8f;
        peopleCatch.speed = 0.8f;
        if(giftManager.isSlow == 6){
            audioManager.GetPlayingAudioSource().pitch = 0.8f;
            speedWhole *= 0.8f;
            soapManager.SetVelocity(speedWhole);

            StartCoroutine(ResetVelocity());
        }

        giftManager.isSlow --;
        
        
    }

    IEnumerator ResetVelocity(){
        // Undoes the slow-down once the counter reaches 0 or the round ends or restarts. Dividing
        // by 0.8 reverses the multiplication; for example, 1.5 becomes 1.2 and then returns to
        // 1.5.
        yield return new WaitUntil(()=>(giftManager.isSlow == 0 || State == GameStates.End || State == GameStates.Start));
        peopleThrow.speed = 1f;
        peopleCatch.speed = 1f;
        speedWhole/=0.8f;
        soapManager.SetVelocity(speedWhole);
        audioManager.GetPlayingAudioSource().pitch = 1f;
    }

    /// <summary>
    /// While auto-catch charges remain, a correct catch is scored as soon as the soap reports it,
    /// and the catcher's state is set to the soap's ID to match. Each such catch uses one charge.
    /// </summary>
    void SetAutoSoap(){
        if(soapUsed.SoapIsAuto()){
            RightUpdate();
            
            peopleCatch.GetComponent<PersonControl>().SetPeopleState(soapID);
            bubbleManager.BubbleAppear(peopleCatch.transform);
            giftManager.isAuto--;
        }
    }

    /// <summary>
    /// Scores a correct catch. Gold comes from the catcher and is doubled while double charges
    /// remain (7 becomes 14, using one charge), then added to the round total and the saved total.
    /// isSpawn arms the handover.
    /// </summary>
    private void RightUpdate(){
          
        //right soap
        soapUsed.SoapClose();
        peopleCatch.SetBool("isThrow",true);
        audioManager.ThrowAudioSource.Play();
        
        int theGoldNum = peopleCatch.GetComponent<PersonControl>().GetGoldNum();
        if(giftManager.isDouble >0){
            theGoldNum *= 2;
            giftManager.isDouble --;
        }
        goldManager.GoldAppear(peopleCatch.transform,theGoldNum);
        pointThis ++;
        goldThis += theGoldNum;
        userInfo.TotalGoldAdd(theGoldNum);
        uiManager.upUI.PointUpdate(pointThis);
        isSpawn = true;
    }

    /// <summary>
    /// A gift catch adds a point but no gold; its reward comes from GiftManager.GetGift instead.
    /// </summary>
    private void GiftRightUpdate(){
        soapUsed.SoapClose();
        peopleCatch.SetBool("isThrow",true);
        audioManager.ThrowAudioSource.Play();
        pointThis ++;
        uiManager.upUI.PointUpdate(pointThis);
        isSpawn = true;

    }

    public void CommonGift(){
        // The integer Range excludes its upper bound, so this awards 5 to 19 gold.
        int theGoldNum = Random.Range(5,20);
        goldManager.GoldAppear(peopleCatch.transform,theGoldNum);
        goldThis += theGoldNum;
        userInfo.TotalGoldAdd(theGoldNum);
    }

    public void SpeedUp(){
        // speedWhole is passed by ref so VelocityUp can update the shared multiplier in place.
        soapManager.VelocityUp(ref speedWhole, giftManager.isSlow);
    }
}
