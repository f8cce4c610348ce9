using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the player sheep each frame: touch and key input, three-lane movement, jumps, gravity
/// through the CharacterController, score and death.
/// </summary>
public class sheepController : MonoBehaviour {

    /// <summary>
    /// Set in Awake so that other scripts can read it from their Start.
    /// </summary>
    public static sheepController sheepControllerScript;  // availablle instance for external access

    UI UIS;
    public UnityEngine.UI.Button buttonUnlocks;
    public UnityEngine.UI.Button buttonChallenges;
    public UnityEngine.UI.Button buttonPause;

    /// sheep objects
    public GameObject sheepObjects; 
    public GameObject sheepObjectsHats; 
    public GameObject centerTopEndBone; 
    public GameObject centerBottomEndBone;
    public GameObject frontEndBone;
    public GameObject[] sheepHats;
    public GameObject sheepInnertube;
    public GameObject sheepInnertubeSplash;
    public GameObject sheepMagnet;
    public GameObject sheepWheelbarrow;
    public GameObject sheepUmbrella;

    // sheep death
    public bool sheepDead;
    public GameObject deathCloudParticle;
    bool sheepDeathCalled;

    // capsule collider
    Vector3 capsuleColliderCenterPOS;
    Vector3 capsuleColliderCenterDefault;

    // shadow
    public GameObject sheepShadow;

    // poses
    public Vector3 sheepPOS;

    // general movement
    Vector3 moveDirection; 
    bool sliding;
    bool timeSpeedUp;

    // innertube
    public bool inInnertube;  
    public bool hasUmbrella;
    public bool loweringUmbrella;

    public bool sheepOverWater;

    // aerial jumping
    public bool doAerialJump;
    public bool isAerialJumping;

    // speed, gravity
    float gravityDefault;
    float gravity;
    float vSpeed;
    public float speedDefault;
    float speed;

    // phone swipe detection
    Vector2 fingerStartPos = Vector2.zero;    // where the touch started
    public float minSwipeDist = 25; // the min. density / magnitude that I trigger gesture being swipe
    float maxSwipeTime = 0.5f;

    // components
    CharacterController cc;
    public Animator anim;
    SkinnedMeshRenderer sheepSkinnedRend;
    Renderer[] sheepRendArray;
   
    // string for key press or touch
    string strReturn;
    public string sheepDirection;

    // touch controls
    string swipeDirection;
    float fingerStartTime;
    bool isSwipe;

    // jumping
    public bool isJumping;
    bool isDoubleJumping;
    float jumpDelta = 1;

    // start of game jump
    bool gameStartJump;

    // lane change
    public int currentLane = 2;
    bool movingLeft;
    bool movingRight;
    float leftPOSx = -1.5f;
    float rightPOSx = 1.5f;
    /// <summary>
    /// Left at its default of 0, which puts the center lane at x 0.
    /// </summary>
    float centerPOSx;   
    bool changingLanes;
  
   private void Awake(){
       sheepControllerScript = this;
   }

 
   /// <summary>
   /// Needs UI.uiScript to be assigned before this runs, because Update reads UIS without a null
   /// check.
   /// </summary>
   void Start () {
       UIS = UI.uiScript;
		// cache the components
        cc = GetComponent<CharacterController>();
        capsuleColliderCenterDefault = cc.center;
        anim = GetComponent<Animator>();
        sheepSkinnedRend = GetComponentInChildren<SkinnedMeshRenderer>();

       speedDefault = 1.695f;
       speed = speedDefault;
       gravityDefault = 20f;
       gravity = gravityDefault;

       sheepObjects.SetActive(true);
	}
	
   void Update () {

    // dead sheep
    if (sheepDead)
    {
        // sheepDeathCalled makes sure killSheep runs only once, however many frames sheepDead
        // stays true.
        buttonPause.interactable = false;
        if(!sheepDeathCalled){
            killSheep();
            sheepDeathCalled = true;
        }
    }

    // sheep not dead
    else
    {

        // update sheep
        sheepPOS = transform.position;

        // handle paused modes, including tutorial
        if (UIS.gamePaused || UIS.tutorialInProgress){  return; }

        // suppress start
        if (UIS.suppressStart == true){

            // Skips exactly one frame of input, then clears itself.
            UIS.suppressStart = false;
            return;
        }

        // check for input
        sheepDirection = checkForTouch();

        // waiting to start
        if (UIS.gameStarted == false){

            // if in an allowed mode and pressing a start key, start it
            if (Input.GetKeyDown(KeyCode.W) || sheepDirection == "U") {
                // Start input is ignored until the fade-in has finished.
                if (UIS.gameStartFadeInCompleted) {                    
                    initSheepsFirstMove(false);
                }
            }

        }
        else{

            // always move forwards
            moveDirection = Vector3.forward * speed;

            // sliding
            if (Input.GetKeyDown(KeyCode.S) || sheepDirection == "D"){

                // if not on innertube or umbrella slide
                if(!inInnertube && !hasUmbrella)
                {
                    sliding = true;
                    anim.SetBool("sliding", true);                    
                }
                // if has umbrella, lower it
                else if(hasUmbrella && !loweringUmbrella)
                {
                    // make the user hit the ground ASAP
                    UIS.currentAmountUmbrella = 100f;
                }
            }

            // cc center at rest, lowered below while in the wheelbarrow
            cc.center = capsuleColliderCenterDefault;

            // watermelon idle animation
            if (UIS.wheelbarrowPickUpIsActive && UIS.wheelbarrowPickupPaused == false && !inInnertube)
            {
                // modify cc center
                capsuleColliderCenterPOS = cc.center;
                capsuleColliderCenterPOS.y -= 0.25f;
                cc.center = capsuleColliderCenterPOS;

                // These are runType blend values: 0 for running, 0.3333 for the wheelbarrow,
                // 0.6666 for the innertube and 1 for the umbrella. The wheelbarrow check comes
                // first, so it wins over the umbrella.
                anim.SetFloat("runType", 0.3333f);
            }
            // attempted umbrella idle animation
            else if (hasUmbrella)
            {
                anim.SetFloat("runType", 1f);
                anim.SetBool("jumping", false);
            }
            // innertube ilde animation (from water)
            else if (inInnertube)
            {
                anim.SetFloat("runType", 0.6666f);
            }
            else
            {
                anim.SetFloat("runType", 0f);
            }

            // sliding is underway
            if (sliding == true){

                // allow interruption
                if (Input.GetKeyDown(KeyCode.W) || sheepDirection == "U") {
                    sliding = false;
                    anim.SetBool("sliding", false);                    
                } else
                {
                    // slide continues
                    moveDirection = Vector3.forward * 3;
                }

            }

            // check if sheep is already moving left once per key press
            if (Input.GetKeyDown(KeyCode.A) || sheepDirection == "L"){

                // Ignored while a lane change is still under way, and at the left edge.
                if (!changingLanes && currentLane != 1)
                {
                    changingLanes = true;
                    movingLeft = true;
                }
            }

            // check if sheep is already moving right once per key press
            if (Input.GetKeyDown(KeyCode.D) || sheepDirection == "R")
            {
                if (!changingLanes && currentLane != 3)
                {
                     changingLanes = true;
                     movingRight = true;
                }
            }

            // JUMPING
            if (gameStartJump || (isJumping == false && (Input.GetKeyDown(KeyCode.W) || sheepDirection == "U")))
            {          
                if(isAerialJumping == false && doAerialJump == true)
                {                      
                    audioManager.AM.playSound("aerialJump");
                    buttonPause.interactable = false;

                    // slow time down
                    Time.timeScale = 0.200f;    

                    isAerialJumping = true;
                    anim.SetBool("aerialJumping", true);                    

                    // random aerial jump type
                    int rand = Random.Range(1, 4);
                    switch(rand){
                        case 1 :
                           anim.SetFloat("aerialJumpType", 0);                    
                           break;
                        case 2 :
                           anim.SetFloat("aerialJumpType", 0.5f);                    
                           break;
                        case 3 :
                           anim.SetFloat("aerialJumpType", 1f);                    
                           break;
                    }

                    // speed up
                    speed = speed * 1.570f;

                    // slower jump that ll be sped up
                    jumpDelta = 0.9f;
                    // With gravity 20 and delta 0.9, vSpeed starts at sqrt(18), about 4.24. A
                    // regular delta of 1 gives about 4.47.
                    vSpeed = Mathf.Sqrt(jumpDelta * gravity);
                                        
                }
                else if(isAerialJumping == false) // not already aerial jupming
                {
                    audioManager.AM.playSound("jump");

                    // get butt off the ground
                    anim.SetBool("jumping", true);                    

                    if (inInnertube == true){

                        // different hump type from innertube
                        anim.SetFloat("jumpType", 1);

                        // speed up faster
                        speed = speed * 1.285f;

                        jumpDelta = 1f;                    // regular delta for slower go
                    }
                    else{

                        anim.SetFloat("jumpType", 0);

                        // speed up if not on innertube
                        speed = speed * 1.570f;

                        // slower jump that ll be sped up
                        jumpDelta = 0.9f;
                    }

                    gameStartJump = false;
                    isJumping = true;
                    vSpeed = Mathf.Sqrt(jumpDelta * gravity);

                }

            }
            // double jump
            else if(inInnertube == false && isDoubleJumping == false)
            {
                if(Input.GetKeyDown(KeyCode.W) || sheepDirection == "U"){

                    audioManager.AM.playSound("jump");

                    isDoubleJumping = true;
                    anim.SetBool("doubleJumping", true);

                    // mid air height
                    jumpDelta = 0.5f;
                    // Replaces the current vertical speed rather than adding to it. 0.5 * 20 gives
                    // sqrt(10), about 3.16.
                    vSpeed = Mathf.Sqrt(jumpDelta * gravity);                 
                }

            }


            // moving left
            if (movingLeft == true)
            {
                if(inInnertube || hasUmbrella)
                {
                    if(hasUmbrella)
                    {
                        // The slower animation matches the umbrella's lateral speed of 0.75
                        // against 2.5.
                        anim.SetFloat("moveLeftRightSpeed", 0.4f);                 
                    }
                    else
                    {
                        // speeed depends on speedDef and speed multiplier
                        anim.SetFloat("moveLeftRightSpeed", 1f);                 
                    }

                    anim.SetBool("moveLeftWater", true);
                }
                else
                {
                    anim.SetBool("moveLeft", true);
                }

                // from center to left lane
                if (currentLane == 2)
                {
                    if (sheepPOS.x <= leftPOSx)
                    {
                        anim.SetBool("moveLeft", false);
                        anim.SetBool("moveLeftWater", false);
                        movingLeft = false;
                        currentLane = 1;
                        changingLanes = false;
                        // Arriving in a lane returns from Update, so this frame skips the move,
                        // gravity, the grounding reset, the score and the shadow update.
                        return;
                    }
                }
                else if (currentLane == 3)    // from right to center
                {
                    if (sheepPOS.x <= centerPOSx)
                    {
                        anim.SetBool("moveLeft", false);
                        anim.SetBool("moveLeftWater", false);
                        movingLeft = false;
                        currentLane = 2;
                        changingLanes = false;
                        return;
                    }

                }

                if (hasUmbrella){

                    moveDirection += Vector3.left * 0.75f;

                }
                else
                {
                    moveDirection += Vector3.left * 2.5f;

                }

            }

            // moving right
            if (movingRight == true)
            {
                if(inInnertube || hasUmbrella)
                {
                    if(hasUmbrella)
                    {
                        anim.SetFloat("moveLeftRightSpeed", 0.4f);                 
                    }
                    else
                    {
                        // speeed depends on speedDef and speed multiplier
                        anim.SetFloat("moveLeftRightSpeed", 1f);                 
                    }

                    anim.SetBool("moveRightWater", true);
                }
                else
                {
                    anim.SetBool("moveRight", true);
                }

                // from left to center
                if (currentLane == 1)
                {
                    if (sheepPOS.x >= centerPOSx)
                    {
                        anim.SetBool("moveRight", false);
                        anim.SetBool("moveRightWater", false);
                        movingRight = false;
                        currentLane = 2;
                        changingLanes = false;
                        return;
                    }
                }
                else if (currentLane == 2)    // from center to right
                {
                    if (sheepPOS.x >= rightPOSx)
                    {
                        anim.SetBool("moveRight", false);
                        anim.SetBool("moveRightWater", false);
                        movingRight = false;
                        currentLane = 3;
                        changingLanes = false;
                        return;
                    }
                }

                // move in right direction
                if (hasUmbrella){

                    moveDirection += Vector3.right * 0.75f;

                }
                else
                {
                    moveDirection += Vector3.right * 2.5f;

                }

            }

            // apply gravity
            if(hasUmbrella)
            {
                // While the umbrella is open the sheep rises at 0.5 until y reaches 4, then holds
                // there. Gravity 0 stops vSpeed from decaying.
                if(!loweringUmbrella)
                {
                    // motion from wind
                    speed = 1.2f;
                    if(sheepPOS.y >= 4)
                    {
                        vSpeed = 0;
                    }
                    else
                    {
                        vSpeed = 0.5f;                        
                    }

                    gravity = 0;
                }
                else
                {
                    speed = speedDefault;
                    gravity = 15f;
                    // vSpeed carries over between frames and only goes back to zero on grounding
                    // or in slideEnd.
                    vSpeed -= gravity * Time.deltaTime;
                }
                
            }
            else
            {
                vSpeed -= gravity * Time.deltaTime;
            }

            moveDirection.y = moveDirection.y + vSpeed;

            // move the sheep
            cc.Move(moveDirection * 5 * Time.deltaTime);


            // possibly adjust to lane position if pressed multiple buttons
            if (changingLanes == false)
            {
                adjustLanePOS();
            }

            // no jumping if grounded, can only double jump once in the air
            if (cc.isGrounded)
            {
                isJumping = false;

                anim.SetBool("jumping", false);

                isDoubleJumping = false;
                anim.SetBool("doubleJumping", false);

                isAerialJumping = false;
                anim.SetBool("aerialJumping", false);

                // reset speed !!! caused weird speed up then off
                speed = speedDefault;

                // reset vert 
                vSpeed = 0;

                // reset double jump height
                jumpDelta = 1f;

            }


            // check if sheep fell off world
            if (sheepPOS.y < -2){
                // Acted on in the next Update, where killSheep runs once.
                sheepDead = true;
            }

            // speed time back up after jump
            if(timeSpeedUp && Time.timeScale < 1){
                Time.timeScale += 2f * Time.deltaTime;
            }

            // update sheep shadow
            updateSheepShadow();

            // update score
            int distance = ((int)Mathf.Round(sheepPOS.z) * 5);
            if(distance != UIS.score){
                UIS.updateScore(distance);
            }

        }   // end alive sheep

    }

	}  // end update
    
    // if in water we gotta scale down the shadow
    void updateSheepShadow()
    {
        // watermelon scale
        if(UIS.wheelbarrowPickUpIsActive && UIS.wheelbarrowPickupPaused == false)
        {
            // watermelon pos + scale
            sheepShadow.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            sheepShadow.transform.localPosition = new Vector3(-0.2f, 0, 0.3f);
        }
        else if(inInnertube) 
        {
            sheepShadow.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            sheepShadow.transform.localPosition = new Vector3(-0.3f, 0, 0.15f);
        }
        else
        {
            // normal pos + scale
            sheepShadow.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            sheepShadow.transform.localPosition = new Vector3(-0.1f, 0, 0.2f);
        }

        // if sheep dies loop keeps sheep above ground, don't show then
        if(sheepPOS.y < -0.7f){

            sheepShadow.SetActive(false);
        }
        else
        {
            // re-enable when sheep not dead
            if(!sheepShadow.activeSelf){
                sheepShadow.SetActive(true);
            }
        }

        // track sheep
        Vector3 shadowPOS = sheepShadow.transform.position;
        // Pinned just above y 0 with zero rotation, so the shadow stays flat on the ground while
        // the sheep jumps.
        shadowPOS.y = 0.005f;
        sheepShadow.transform.position = shadowPOS;
        sheepShadow.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Marks the game as started. gameStartJump makes the next Update jump with no input.
    /// </summary>
    public void initSheepsFirstMove(bool doInnertubeDrop)
    {

        UIS.gameStarted = true;
        anim.SetBool("running", true);
        gameStartJump = true;

        // hide the menu buttons
        buttonUnlocks.gameObject.SetActive(false);
        buttonChallenges.gameObject.SetActive(false);

        // if innertube drop is called then drop me in
        if(doInnertubeDrop)
        {
            // jump is actually slower
            speed = speed * 2;

            // drop in sheep from above
            sheepPOS.z = -5;
            sheepPOS.y = 3;
            transform.position = sheepPOS;

            activateInnertube();
            inInnertube = true;

            //  time goes slow til we see the huuumps
            Time.timeScale = 0.400f;

            // then time speeds back up
            timeSpeedUp = true;
        }
    }

    public void middleAerialJump()
    {
        // Starts ramping time back toward 1, and puts the innertube on the bone.
        timeSpeedUp = true;

        // puts the sheep on its buck 
        activateInnertube();

        // protect watermelon
        if(UIS.wheelbarrowPickUpIsActive == true){
            UIS.wheelbarrowPickupPause();
        }
    }


    /// <summary>
    /// Sets timeScale straight back to 1 and sets inInnertube, which activateInnertube leaves
    /// unchanged.
    /// </summary>
    public void endAerialJump()
    {
            // from slow time
            Time.timeScale = 1;

            // end jump
            doAerialJump = false;                
            isAerialJumping = false;

            // not stop speeding up 
            timeSpeedUp = false;

            // all good now
            inInnertube = true;

            // permit pause game
            buttonPause.interactable = true;

            // posture is good
            anim.SetFloat("runType", 0.6666f);
    }


    public void exitWater()
    {
        sheepOverWater = false;
            
        // deactivate innertube
        if(inInnertube == true){
            // deactivateInnertube also clears inInnertube.
            deactivateInnertube();
        }

        // unpause watermelon
        if(hasUmbrella == false && UIS.wheelbarrowPickupPaused)
        {
            UIS.wheelbarrowPickupUnpause();
        }

        // deactivate splash
        sheepInnertubeSplash.SetActive(false);

    }

    /// <summary>
    /// call to set the sheep in desired lane if pressed multiple times
    /// </summary>
    void adjustLanePOS()
    {
        // Floats are compared exactly, so any leftover offset from a lane change is snapped to the
        // lane x.
        bool doAdjust = false;
        Vector3 sheepPOSadj = transform.position;


        // left lane
        if (currentLane == 1 && sheepPOSadj.x != leftPOSx && doAdjust == false){
                
            doAdjust = true;
            sheepPOSadj.x = leftPOSx;
        }

        // center lane
        if (currentLane == 2 && sheepPOSadj.x != centerPOSx && doAdjust == false){
            
            doAdjust = true;
            sheepPOSadj.x = centerPOSx;
        }
        // right lane
        if (currentLane == 3 && sheepPOSadj.x != rightPOSx && doAdjust == false){
           
            doAdjust = true;
            sheepPOSadj.x = rightPOSx;
        }

        if (doAdjust == true){
            doAdjust = false;

            transform.position = sheepPOSadj; 
        }
    }

    // end the slide
    void slideEnd()
    {
        anim.SetBool("sliding", false);
        sliding = false;

        // restore speed if it was slowed
        speed = speedDefault; 
        vSpeed = 0;

    }

    // read the swipe direction from touches
    string checkForTouch()
    {
        // Empty when there are no touches. Any touch phase other than Moved leaves it empty too.
        strReturn = string.Empty;

        // track a single touch as a direction control.
        if (Input.touchCount > 0)
        {

            foreach (Touch touch in Input.touches)
            {

                // One start position and one isSwipe flag are shared by all touches, so a new
                // touch restarts tracking for every finger.
                switch (touch.phase)
                {
                    // Record initial touch position.
                    case TouchPhase.Began:
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                    break;

                    // touch is over, no longer a swipe
                    // LET USER KEEP TOUCHING UNTIL TOUCH COMPLETELY COMPLETES
                    case TouchPhase.Ended:
                        isSwipe = false;

                        break;


                    // Determine direction by comparing the current touch
	                // position with the initial one
                    case TouchPhase.Moved:

                        // this touch's swipe is already read
                        if (!isSwipe) break;

                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        // A swipe must cover more than minSwipeDist pixels within maxSwipeTime
                        // seconds. Anything shorter or slower counts as up.
                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // When both axes are equal the swipe counts as vertical. For example
                            // (30, -10) gives R.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                // swipe horiz
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                // swipe vert
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            // right swipe
                            if (swipeType.x != 0.0f)
                            {
                                if (swipeType.x > 0.0f)
                                {
                                    swipeDirection = "R";
                                }
                                // left swipe
                                else
                                {
                                    swipeDirection = "L";
                                }
                            }

                            // up or down swipe
                            if (swipeType.y != 0.0f)
                            {
                                if (swipeType.y > 0.0f)
                                {
                                    swipeDirection = "U";
                                }
                                else
                                {
                                    swipeDirection = "D";
                                }
                            }

                            // one direction per swipe
                            isSwipe = false;
                        }
                        else
                        {
                            swipeDirection = "U";
                        }

                        strReturn = swipeDirection;

                        break;

                   

                }
            }

                if(swipeDirection == string.Empty){
                    strReturn = "U";
                }
                
        }

        return strReturn;
    }

    // dead meat
    void killSheep()
    {
        audioManager.AM.pauseMusic();        
        audioManager.AM.playSound("dead");

        // game over
        sheepShadow.SetActive(false);

        // disable sheep
        disableSheepRenderers();

        // instantiate death cloud and kill it 
        GameObject deathClouds = Instantiate(deathCloudParticle, sheepPOS, Quaternion.identity);
        // The particle object is destroyed 1 second after it spawns.
        Destroy (deathClouds, 1.0f);

        // get analytic counter
        UI.sessionDeaths++;

        StartCoroutine(startGameOver());
    }

    // disable sheep renderers
    public void disableSheepRenderers()
    {
        sheepSkinnedRend.enabled = false;
        // Fetched when called. By default GetComponentsInChildren skips inactive children, so
        // renderers on hidden objects stay as they were.
        sheepRendArray = GetComponentsInChildren<Renderer>();

        // disable renderers beyond skinned renderer, need them if turn back on
        foreach (Renderer rend in sheepRendArray)
        {
            rend.enabled = false;
        }
    }

    // wait then do ui game over
    IEnumerator startGameOver(){

        // wait for sheep death to be noticeable
        yield return new WaitForSeconds(1f);

        // call UI to handle transition to next state
        UIS.evaluateGameOver();

    }
    
    // bone 
    public void activateMagnet(){

        // Parented to the bone so it follows the animation. The offsets are in the bone's local
        // space.
        sheepMagnet.transform.SetParent (centerTopEndBone.transform );
        sheepMagnet.transform.localPosition = new Vector3(0f, -0.1365015f, -0.1370705f);
        sheepMagnet.transform.localEulerAngles = new Vector3(43.66339f, 0f, 0f);
        sheepMagnet.SetActive(true);
    }

    // bone 
    public void deactivateMagnet(){

        sheepMagnet.SetActive(false);
        // Returned to sheepObjects so the bone does not keep it.
        sheepMagnet.transform.SetParent (sheepObjects.transform );
    }

    // bone
    public void activateUmbrella()
    {
        audioManager.AM.playSound("umbrellaStart");

        // hasUmbrella switches Update to hover movement until lowerUmbrella clears it.
        hasUmbrella = true;
        sheepUmbrella.transform.SetParent(centerTopEndBone.transform);
        sheepUmbrella.transform.localPosition = new Vector3(0, 0.03547f, -0.02307f);
        sheepUmbrella.transform.localEulerAngles = new Vector3(40f, 0f, 0f);
        sheepUmbrella.SetActive(true);
    }

    public void deactivateUmbrella()
    {
        audioManager.AM.playSound("umbrellaStart");

        StartCoroutine(lowerUmbrella());
        
    }

    IEnumerator lowerUmbrella()
    {

        // sheep starts falling as umball deflates
        anim.SetBool("spinFall", true);

        // lower umbrella until grounded
        while(!cc.isGrounded)
        {
            loweringUmbrella = true;
            yield return null;
        }

        anim.SetBool("spinFall", false);
        loweringUmbrella = false;

        hasUmbrella = false;
        // Undoes the 0 and 15 that the umbrella physics wrote into gravity.
        gravity = gravityDefault;
        sheepUmbrella.SetActive(false);
        sheepUmbrella.transform.SetParent (sheepObjects.transform );
        // Over water, the wheelbarrow pickup is left paused.
        if(!sheepOverWater && UIS.wheelbarrowPickupPaused){
            UIS.wheelbarrowPickupUnpause();
        }
    }


    
    // bone 
    public void activateInnertube(){

        sheepInnertube.transform.SetParent (centerBottomEndBone.transform );
        sheepInnertube.transform.localPosition = new Vector3(0f, -0.026f, -0.025f);
        sheepInnertube.transform.localEulerAngles = new Vector3(0f, 180f, 180f);
        sheepInnertube.transform.localScale = new Vector3(1f, 1f, 1f);
        sheepInnertube.SetActive(true);
    }

    // bone 
    public void deactivateInnertube(){        

        // Only this method clears inInnertube. activateInnertube never sets it, so callers set it
        // themselves.
        inInnertube = false;

        sheepInnertube.transform.SetParent (sheepObjects.transform );
        sheepInnertube.SetActive(false);
  
    }

    // bone 
    public void activateWheelbarrow(){

        sheepWheelbarrow.transform.SetParent (centerBottomEndBone.transform );
        sheepWheelbarrow.transform.localPosition = new Vector3(0f, 0.436f, -0.225f);
        sheepWheelbarrow.transform.localEulerAngles = new Vector3(0f, 180f, 180f);
        sheepWheelbarrow.SetActive(true);
    }

    // bone 
    public void deactivateWheelbarrow(){

        sheepWheelbarrow.SetActive(false);
        sheepWheelbarrow.transform.SetParent (sheepObjects.transform );
    }

    ////////////////
    /// HATS


    // bone
    public void activateHat(string theHat){

        // handle random hat request, just cycle through available hats
        if(theHat == "random")
        {
            List<string> availableHats = new List<string>();

            // see what hats are unlocked
            for(int i = 0; i < sheepHats.Length; i++){
                // A hat counts as unlocked when the key for its GameObject name holds 1.
                if (PlayerPrefs.HasKey("hat_unlocked_" + sheepHats[i].name) && PlayerPrefs.GetInt("hat_unlocked_" + sheepHats[i].name) == 1) {
                    availableHats.Add(sheepHats[i].name);
                }
            }

            // get a random hat
            theHat = availableHats[Random.Range(0, availableHats.Count)];
        }

        // Every hat is hidden and reparented, and only a name match goes to the front bone. An
        // unknown name leaves all hats hidden.
        for(int i = 0; i < sheepHats.Length; i++){

            sheepHats[i].SetActive(false);

            if(theHat == sheepHats[i].name ){

                sheepHats[i].transform.SetParent (frontEndBone.transform );
                positionActivatedHat(sheepHats[i]);
                sheepHats[i].SetActive(true);
                
            }else{
                sheepHats[i].transform.SetParent (sheepObjectsHats.transform );                
            }

        }
    }   // end activate hat

    // unique pos for each hat cause by bone (!!)
    void positionActivatedHat(GameObject theHat){

        // Matched on GameObject name. SetParent keeps the world pose by default, so an unlisted
        // hat keeps whatever local transform that gives.
        switch(theHat.name){

            case "flatty":   
                theHat.transform.localPosition = new Vector3(0f, -0.1089997f, -0.114f);
                theHat.transform.localEulerAngles = new Vector3(-57.94223f, -180f, 180f);
                break;
            case "tallboy": 
                theHat.transform.localPosition = new Vector3(0f, -0.1077f, -0.1287f);
                theHat.transform.localEulerAngles = new Vector3(-74.90198f, -180f, 180f);
                break;
            case "berserker": 
                theHat.transform.localPosition = new Vector3(0f, -0.109f, -0.134f);
                theHat.transform.localEulerAngles = new Vector3(-73.24573f, -180f, 180f);
                break;
            case "beanie": 
                theHat.transform.localPosition = new Vector3(0f, -0.098f, -0.135f);
                theHat.transform.localEulerAngles = new Vector3(-73.13919f, -180f, 180f);
                break;

            case "emperor": 
                theHat.transform.localPosition = new Vector3(0f, -0.106f, -0.1466f);
                theHat.transform.localEulerAngles = new Vector3(78.48233f, 0, -180f);
                break;
            case "bubba": 
                theHat.transform.localPosition = new Vector3(0f, -0.06681f, -0.12229f);
                theHat.transform.localEulerAngles = new Vector3(81.27649f, 0, 180f);
                break;
            case "drifter": 
                theHat.transform.localPosition = new Vector3(0f, -0.08078f, -0.12428f);
                theHat.transform.localEulerAngles = new Vector3(-75.5108f, -180f, 180f);
                break;

            case "carrera": 
                theHat.transform.localPosition = new Vector3(0f, -0.08675f, -0.13875f);
                theHat.transform.localEulerAngles = new Vector3(-99.178f, 0, 0);
                break;    

            case "bonanza": 
                theHat.transform.localPosition = new Vector3(0f, -0.10278f, -0.15293f);
                theHat.transform.localEulerAngles = new Vector3(99.17599f, -172.377f, 7.81098f);
                break;   

            case "spartan": 
                theHat.transform.localPosition = new Vector3(0f, -0.09434f, -0.1028f);
                theHat.transform.localEulerAngles = new Vector3(-98.917f, -1.52587f, 0);
                break;  

            case "cattleman": 
                theHat.transform.localPosition = new Vector3(0f, -0.1077f, -0.1287f);
                theHat.transform.localEulerAngles = new Vector3(-74.90198f, -180f, 180f);
                break;   

            case "trucker": 
                theHat.transform.localPosition = new Vector3(0f, -0.06681f, -0.12229f);
                theHat.transform.localEulerAngles = new Vector3(81.27649f, 0, 180f);
                break;     

            case "hugger": 
                theHat.transform.localPosition = new Vector3(0f, -0.098f, -0.135f);
                theHat.transform.localEulerAngles = new Vector3(-73.13919f, -180f, 180f);
                break;           


        }

    }
    
}
