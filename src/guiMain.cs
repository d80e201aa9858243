/*
 * Drives the in-game touch HUD. Each frame, Update copies fields of playerScript onto GUITextures
 * and GUITexts: gold, cooldown overlays, the skills panel, the minimap and the attack buttons. It
 * then sends each new touch to the check coroutine and each ended or cancelled touch to end. check
 * finds the first button whose screen rect holds the touch and changes playerScript flags,
 * PlayerPrefs or this object's fields, and Update draws the result on the next frame. Attack
 * buttons unlock in tiers by playerScript.statusAttack. killOther keeps at most one attack
 * selected. Equipped skills occupy three slots that checkEnabled restores at Start and that
 * checkPos and checkRem keep saved.
 */
using System;
using UnityEngine;
using System.Collections;

public class guiMain : MonoBehaviour
{
    public string button;
    public GameObject player;
    /// <summary>
    /// Set to 1 when a scene load or the died-button action begins, so repeated taps on Go, Menu or
    /// the died button do nothing while it is 1. Only the died-button branch sets it back to 0
    /// here; the Go and Menu branches leave it at 1 because the scene is replaced.
    /// </summary>
    public float loadOnce;
    public playerMain playerScript;
    public selectionManager selectionManager;
    public GUITexture noLightning;
    public GUITexture noHealing;
    public GUITexture Goo;
    public GUITexture Exitt;
    public GUITexture loadingg;
    public GUITexture Menuu;
    public GUIText theText;
    /// <summary>
    /// 1 while the welcome text is on screen. hideWelcomeText, endText and endText2 each clear and
    /// move the text only when this is 1, and they set it to 0 afterwards.
    /// </summary>
    public float textOpen;
    float doOnceer1;
    public GUITexture jumpB;
    public GUITexture Attackk;
    public GUITexture Attackk2;
    public GUITexture Attackk3;
    public GUITexture Attackk4;
    public GUITexture Attackk5;
    public GUITexture Attackk6;
    public GUITexture Attackk7;
    public GUITexture Attackk8;
    public GUITexture bowAttackk;
    public GUITexture bowAttackk2;
    public GUITexture bowAttackk3;
    public GUITexture bowAttackk4;
    public GUITexture bowAttackk5;
    public GUITexture bowAttackk6;
    public GUITexture bowAttackk7;
    public GUITexture bowAttackk8;
    public GUITexture fireBallAttack;
    public GUITexture NOfireBallAttack;
    public GUITexture lifeDrainAttack;
    public GUITexture NOlifeDrainAttack;
    public GUITexture heall;
    public GUITexture lightningg;
    public GUITexture Inventoryy;
    public GUITexture Genderr;
    public GUIText goldd;
    public GUIText levelD1;
    public GUIText skillsTextt;
    public GUITexture skillsArrow;
    public GameObject skillsArrowz;
    public GUIText skillsText;
    /// <summary>
    /// 0 or 1, flipped by the skills arrow button. Update shows or hides the skills panel from it
    /// and forces it back to 0 while the player is dead.
    /// </summary>
    public float skillsOpened;
    public GUITexture skillspage1;
    public GUITexture skillspage2;
    public GUIText skillsGroup0;
    public GUITexture skillsGroup1;
    public GUITexture skillsGroup2;
    public GUITexture skillsGroup3;
    public GUITexture skillsGroup4;
    public GUITexture skillsGroup5;
    /// <summary>
    /// Raised to 1 by most button branches in check and put back to 0 in end whenever any touch
    /// ends or is cancelled.
    /// </summary>
    public float touching;
    /// <summary>
    /// While this is 1, the buttons from Exit through the skills page buttons ignore taps. Go and
    /// the stat and skill-slot buttons do not test it. end resets it to 0 together with
    /// playerScript.cantWalk and walking.
    /// </summary>
    public float touching2;
    public float speed;
    public Texture bowGrey;
    public Texture bowSelect;
    public Texture bow2Select;
    public Texture bow3Select;
    public Texture bow4Select;
    public Texture bow5Select;
    public Texture bow6Select;
    public Texture bow7Select;
    public Texture attackSelect;
    public Texture attack1Select;
    public Texture attack2Select;
    public Texture attack3Select;
    public Texture attack4Select;
    public Texture attack5Select;
    public Texture attack6Select;
    /// <summary>
    /// Unselected textures of bow buttons 2 to 8 and melee buttons 2 to 8, cached in Start. Update
    /// overwrites each button's texture with bowGrey or a select texture every frame, and these are
    /// what it uses to put the normal look back.
    /// </summary>
    Texture bowOrig;
    Texture bow2Orig;
    Texture bow3Orig;
    Texture bow4Orig;
    Texture bow5Orig;
    Texture bow6Orig;
    Texture bow7Orig;
    Texture attackOrig;
    Texture attack1Orig;
    Texture attack2Orig;
    Texture attack3Orig;
    Texture attack4Orig;
    Texture attack5Orig;
    Texture attack6Orig;
    

    Vector3 prevPos;
    Vector3 actualPos;
    /// <summary>
    /// Each ready flag is 1 only after Update found the matching button's tier unlocked. check
    /// ignores a tap on an attack button whose flag is 0. A flag stays 1 while its button is
    /// selected, so the same button can be tapped again to deselect it.
    /// </summary>
    float meleeReady2;
    float bowReady3;
    float bowReady4;
    float bowReady5;
    float bowReady6;
    float bowReady7;
    float bowReady8;
    float meleeReady3;
    float bowReady2;
    float meleeReady4;
    float meleeReady5;
    float meleeReady6;
    float meleeReady7;
    float meleeReady8;
    /// <summary>
    /// Debounce flags for the next-page and previous-page buttons. Each is held at 1 for 0.2
    /// seconds after a tap that changed the page.
    /// </summary>
    float once;
    float once1;
    /// <summary>
    /// Shared debounce for every stat button and every skill-slot button. After one of them acts,
    /// all of them ignore taps until this returns to 0: 1 second later for stats and 0.2 seconds
    /// later for slots.
    /// </summary>
    float doOneTime;
    /// <summary>
    /// Scratch value used in check to read a saved number from PlayerPrefs, adjust it and write it
    /// back.
    /// </summary>
    float thisVar;
    /// <summary>
    /// Each slot flag is 1 while that slot holds an equipped skill. The slots sit at screen
    /// positions (.86,.03), (.87,.12) and (.93,.15). checkPos fills the first free slot in that
    /// order, and checkRem frees the slot recorded in the skill's PlayerPrefs key.
    /// </summary>
    float firstPos;
    float secondPos;
    float thirdPos;
    public AudioClip healll;
    public AudioSource audioo;
    /// <summary>
    /// page picks which skills group Update shows: 1 to 4 each show their own group, and anything
    /// above 4 shows group 5. The page buttons keep it between 1 and pages, wrapping at both ends.
    /// </summary>
    public float page;
    public float pages;
    public GUITexture strengthI;
    public GUITexture stamI;
    public GUITexture wisdomI;
    public GUITexture focusI;
    public GUITexture regenI;
    public GUITexture resistI;
    public GUITexture luckI;
    public GUITexture skillPointI;
    public GUITexture flameSkillUse;
    /// <summary>
    /// Each Use field next to a skill-slot button is 1 while that skill is equipped. check reads it
    /// to choose between equipping through checkPos and unequipping through checkRem.
    /// </summary>
    float flameUse;
    public GUITexture poisonSkillUse;
    float poisonUse;
    public GUITexture rapidBowUse;
    float rapidUse;
    public GUITexture pierceBowUse;
    float pierceUse;
    public GUITexture iceBowUse;
    float iceUse;
    public GUITexture paralyzingBowUse;
    float paraUse;
    public GUITexture criticalBowUse;
    float criticalUse;
    public GUITexture doubleStrikeUse;
    float dSUse;
    public GUITexture powerStrikeUse;
    float powerUse;
    public GUITexture furiousStrike;
    float furiousUse;
    public GUITexture bleedStrike;
    float bleedUse;
    public GUITexture stunningStrike;
    float stunUse;
    public GUITexture cofusionStrike;
    float confuseUse;
    public GUITexture vampireStrike;
    float vampireUse;
    public GUITexture miniCamButton;
    public GameObject miniCam;
    public GameObject miniCamBG;
    public GUITexture miniCamBG2;
    /// <summary>
    /// 0 or 1, flipped by the minimap button. Update moves the minimap background on or off screen
    /// and enables or disables the minimap Camera to match.
    /// </summary>
    public float camOpen;
    /// <summary>
    /// Held at 1 for half a second after a zoom tap, so one tap moves the minimap zoom by only one
    /// step.
    /// </summary>
    public float zoomOnce;
    public GameObject inventarr;
    /// <summary>
    /// Transform that the died-button branch moves to y = 1 when tapped.
    /// </summary>
    public Transform diedButtonAd1;
    public GUITexture diedButtonAd;

    /// <summary>
    /// Does nothing in the scene named Menu. Elsewhere it shows the welcome text at x = .5 and
    /// starts hideWelcomeText to remove it. It finds the Player and InventoryGUI objects by name
    /// and caches the unselected textures of the attack buttons. Last, it calls checkEnabled to put
    /// saved skills back into their slots. The texture cache has to be filled before the first
    /// Update, because Update replaces those textures.
    /// </summary>
    public virtual void Start()
    {
   		if(Application.loadedLevelName != "Menu")
   		{			
			theText.text = "Welcome to Kozal City";
			Vector3 textPos = theText.transform.position;
			textPos.x = .5f;
			theText.transform.position = textPos;
			// textOpen must already be 1 when the coroutine starts, since hideWelcomeText tests it
			// straight away, before its first wait.
			textOpen = 1;
			StartCoroutine(hideWelcomeText());
			player = GameObject.Find("Player");
			// Update moves inventarr every time the skills panel opens or closes, so an object
			// with this exact name has to exist in the scene.
			inventarr = GameObject.Find("InventoryGUI");
			bowOrig = bowAttackk2.texture;
			bow2Orig = bowAttackk3.texture;
			bow3Orig = bowAttackk4.texture;
			bow4Orig = bowAttackk5.texture;
			bow5Orig = bowAttackk6.texture;
			bow6Orig = bowAttackk7.texture;
			bow7Orig = bowAttackk8.texture;
			attackOrig = Attackk2.texture;
			attack1Orig = Attackk3.texture;
			attack2Orig = Attackk4.texture;
			attack3Orig = Attackk5.texture;
			attack4Orig = Attackk6.texture;
			attack5Orig = Attackk7.texture;
			attack6Orig = Attackk8.texture;
   			checkEnabled();
   		}
    }
    
    /// <summary>
    /// Runs every frame. Outside the Menu scene it syncs the HUD with playerScript in a fixed
    /// order: texts and overlays, the skills panel, the minimap, the statusAttack clamp, then the
    /// attack buttons. For the attack buttons, greying, restoring and selecting run in that order,
    /// so the last matching step sets the texture. Touch dispatch at the end runs in every scene,
    /// the Menu scene included.
    /// </summary>
    public virtual void Update()
	{
        if(Application.loadedLevelName != "Menu")
        {
            // The text is only reassigned when it differs. A frame with unchanged gold still
            // builds and compares the string but leaves the GUIText alone.
            if(goldd.text != playerScript.gold + " Gold"){
               goldd.text = playerScript.gold + " Gold";
            }
            
            // Each cooldown overlay is shown while its playerScript flag is 1 and hidden while it
            // is 0. Any other value leaves the overlay as it was. The same four flags gate the
            // heal-side and spell buttons in check.
            if(playerScript.lightningOnce == 1)
            {
                if(!noLightning.enabled)
                {
                    noLightning.enabled = true;
                }
            }
            
            if(playerScript.healed == 1)
            {
                if(!noHealing.enabled)
                {
                    noHealing.enabled = true;
                }
            }
            if(playerScript.fireBallOnce == 1)
            {
                if(!NOfireBallAttack.enabled)
                {
                    NOfireBallAttack.enabled = true;
                }
            }
            if(playerScript.lifeDrainOnce == 1)
            {
                if(!NOlifeDrainAttack.enabled)
                {
                    NOlifeDrainAttack.enabled = true;
                }
            }
            if(playerScript.lightningOnce == 0)
            {
                if(noLightning.enabled)
                {
                    noLightning.enabled = false;
                }
            }
            
            if(playerScript.healed == 0)
            {
                if(noHealing.enabled)
                {
                    noHealing.enabled = false;
                }
            }
            if(playerScript.fireBallOnce == 0)
            {
                if(NOfireBallAttack.enabled)
                {
                    NOfireBallAttack.enabled = false;
                }
            }
            if(playerScript.lifeDrainOnce == 0)
            {
                if(NOlifeDrainAttack.enabled)
                {
                    NOlifeDrainAttack.enabled = false;
                }
            }
            // With the panel closed, the arrow is parked at x = 22, well outside the 0 to 1
            // viewport range that GUITexture positions use, so it is off screen. The guard
            // compares against that spot, so the inventory is set to y = 0 only once per close
            // rather than every frame.
            if(skillsOpened == 0)
            {
                if(skillsArrowz.transform.position != new Vector3(22, .15f, 0))
                {
                    Vector3 inventPos = inventarr.transform.position;
                    inventPos.y = 0;
                    inventarr.transform.position = inventPos;
                    skillsArrowz.transform.position = new Vector3(22, .15f, 0);
                }
            }
            // The open panel is drawn only while the player is alive. The arrow and inventory
            // moves happen once per open, because the guard tests the arrow's x against .7. The
            // skill point text is rebuilt every frame so spent or bought points show at once.
            if(skillsOpened == 1 && playerScript.died == 0)
            {
                if(skillsArrowz.transform.position.x != .7f)
                {
                    Vector3 inventPos2 = inventarr.transform.position;
                    inventPos2.y = 0;
                    inventarr.transform.position = inventPos2;
                    Vector3 arrowPos = skillsArrowz.transform.position;
                    arrowPos.x = .7f;
                    skillsArrowz.transform.position = arrowPos;
                }
                if(levelD1.text != "level " + playerScript.levelDisplayed){
                    levelD1.text = "level " + playerScript.levelDisplayed;
                }
                skillsText.text = "Available skill points : " + playerScript.skillPoints;
                // A page is shown by moving its group to local (0,9,1) and the other four to x =
                // 22. The guard on the wanted group's position means the five moves run once per
                // page change. A page below 1 matches no branch and leaves the groups where they
                // are.
                if(page == 1)
                {
                    if(skillsGroup1.transform.localPosition != new Vector3(0, 9, 1))
                    {
                        skillsGroup1.transform.localPosition = new Vector3(0, 9, 1);
                        skillsGroup2.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup3.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup4.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup5.transform.localPosition = new Vector3(22, 9, 1);
                    }
                }
                if(page == 2)
                {
                    if(skillsGroup2.transform.localPosition != new Vector3(0, 9, 1))
                    {
                        skillsGroup1.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup2.transform.localPosition = new Vector3(0, 9, 1);
                        skillsGroup3.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup4.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup5.transform.localPosition = new Vector3(22, 9, 1);
                    }
                }
                if(page == 3)
                {
                    if(skillsGroup3.transform.localPosition != new Vector3(0, 9, 1))
                    {
                        skillsGroup1.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup2.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup3.transform.localPosition = new Vector3(0, 9, 1);
                        skillsGroup4.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup5.transform.localPosition = new Vector3(22, 9, 1);
                    }
                }
                // Page 4 shows group 4, and page 5 and up show group 5.
                if(page == 4)
                {
                    if(skillsGroup4.transform.localPosition != new Vector3(0, 9, 1))
                    {
                        skillsGroup1.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup2.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup3.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup4.transform.localPosition = new Vector3(0, 9, 1);
                        skillsGroup5.transform.localPosition = new Vector3(22, 9, 1);
                    }
                }
                if(page > 4)
                {
                    if(skillsGroup5.transform.localPosition != new Vector3(0, 9, 1))
                    {
                        skillsGroup1.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup2.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup3.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup4.transform.localPosition = new Vector3(22, 9, 1);
                        skillsGroup5.transform.localPosition = new Vector3(0, 9, 1);
                    }
                }
            }
            // A non-empty skillsText marks a panel that was open, so this clean-up runs once after
            // each close. It empties both texts and parks all five groups at x = 22.
            if(skillsOpened == 0)
            {
                if(skillsText.text != string.Empty)
                {
                    skillsText.text = string.Empty;
                    skillsGroup0.text = string.Empty;
                    skillsGroup1.transform.localPosition = new Vector3(22, 9, 1);
                    skillsGroup2.transform.localPosition = new Vector3(22, 9, 1);
                    skillsGroup3.transform.localPosition = new Vector3(22, 9, 1);
                    skillsGroup4.transform.localPosition = new Vector3(22, 9, 1);
                    skillsGroup5.transform.localPosition = new Vector3(22, 9, 1);
                }
            }
            // The x test makes the moves and the camera toggle happen only when camOpen changes.
            // The Camera component is fetched from miniCam each time it is needed.
            if(camOpen == 1)
            {
                if(miniCamBG.transform.position.x != 0.11f)
                {
                    miniCamBG.transform.position = new Vector3(0.11f, 0.701f, 0);
                    miniCamBG2.transform.position = new Vector3(0.18f, 0.55f, 0);
                    Camera minicamBCam1 = (Camera)miniCam.GetComponent(typeof(Camera));
                    minicamBCam1.enabled = true;
                }
            }
            if(camOpen == 0)
            {
                if(miniCamBG.transform.position.x != -4)
                {
                    miniCamBG.transform.position = new Vector3(-4, 0.701f, 0);
                    miniCamBG2.transform.position = new Vector3(-4, 0.55f, 0);
                    Camera minicamBCam2 = (Camera)miniCam.GetComponent(typeof(Camera));
                    minicamBCam2.enabled = false;
                }
            }
            // The open-panel branch above is already skipped while died is 1. This closes the
            // panel outright, and on the next frame the closed-panel branch empties the texts and
            // parks the groups.
            if(playerScript.died == 1 && skillsOpened == 1)
            {
                skillsArrowz.transform.position = new Vector3(22, .15f, 0);
                skillsOpened = 0;
            }
            // statusAttack is clamped to the range 0 to focus before it is compared with the tier
            // thresholds. Example: focus 60 and statusAttack 80 clamps to 60. That greys tier 3
            // below, because 60 is under 75, and unlocks tiers 1 and 2, because 60 is above 25 and
            // 50.
            if(playerScript.statusAttack < 0)
            {
                playerScript.statusAttack = 0;
            }
            if(playerScript.statusAttack > playerScript.focus)
            {
                playerScript.statusAttack = playerScript.focus;
            }
            // A locked button gets bowGrey, melee buttons included, and its ready flag is set to
            // 0. Its selection flag on playerScript is also cleared, so the select step at the end
            // of Update cannot light it this frame.
            if(playerScript.statusAttack < 25)
            {
                // 25 melee
                bowAttackk2.texture = bowGrey;
                bowReady2 = 0;
                playerScript.bowAttack2 = 0;
                Attackk2.texture = bowGrey;
                meleeReady2 = 0;
                playerScript.meleeAttack2 = 0;
            }
            if(playerScript.statusAttack < 50)
            {
                // 50 melee
                Attackk3.texture = bowGrey;
                meleeReady3 = 0;
                playerScript.meleeAttack3 = 0;
                Attackk4.texture = bowGrey;
                meleeReady4 = 0;
                playerScript.meleeAttack4 = 0;
                Attackk5.texture = bowGrey;
                meleeReady5 = 0;
                playerScript.meleeAttack5 = 0;
                // 50 bow
                bowAttackk3.texture = bowGrey;
                playerScript.bowAttack3 = 0;
                bowReady3 = 0;
                bowAttackk4.texture = bowGrey;
                playerScript.bowAttack4 = 0;
                bowReady4 = 0;
                bowAttackk5.texture = bowGrey;
                playerScript.bowAttack5 = 0;
                bowReady5 = 0;
            }
            if(playerScript.statusAttack < 75)
            {
                // 75 melee
                Attackk6.texture = bowGrey;
                meleeReady6 = 0;
                playerScript.meleeAttack6 = 0;
                Attackk7.texture = bowGrey;
                meleeReady7 = 0;
                playerScript.meleeAttack7 = 0;
                Attackk8.texture = bowGrey;
                meleeReady8 = 0;
                playerScript.meleeAttack8 = 0;
                // 75 bow
                bowAttackk6.texture = bowGrey;
                playerScript.bowAttack6 = 0;
                bowReady6 = 0;
                bowAttackk7.texture = bowGrey;
                playerScript.bowAttack7 = 0;
                bowReady7 = 0;
                bowAttackk8.texture = bowGrey;
                playerScript.bowAttack8 = 0;
                bowReady8 = 0;
            }
            // The restore branches only apply to unselected buttons, because a selected button
            // gets its select texture below. The meleeReady and bowReady flags set to 1
            // here are what allow check to accept a tap on that button.
            if(playerScript.statusAttack > 25)
            {
                // The lock tests use "below" and the unlock tests use "above". At exactly 25, 50
                // or 75 neither runs, and the button keeps the texture and ready flag it had on
                // the previous frame.
                if(playerScript.bowAttack2 == 0)
                {
                    bowAttackk2.texture = bowOrig;
                    bowReady2 = 1;
                }
            }
            if(playerScript.statusAttack > 50)
            {
                if(playerScript.bowAttack3 == 0)
                {
                    bowAttackk3.texture = bow2Orig;
                    bowReady3 = 1;
                }
                if(playerScript.bowAttack4 == 0)
                {
                    bowAttackk4.texture = bow3Orig;
                    bowReady4 = 1;
                }
                if(playerScript.bowAttack5 == 0)
                {
                    bowAttackk5.texture = bow4Orig;
                    bowReady5 = 1;
                }
            }
            if(playerScript.statusAttack > 75)
            {
                if(playerScript.bowAttack6 == 0)
                {
                    bowAttackk6.texture = bow5Orig;
                    bowReady6 = 1;
                }
                if(playerScript.bowAttack7 == 0)
                {
                    bowAttackk7.texture = bow6Orig;
                    bowReady7 = 1;
                }
                if(playerScript.bowAttack8 == 0)
                {
                    bowAttackk8.texture = bow7Orig;
                    bowReady8 = 1;
                }
            }
            // Melee buttons are unlocked exactly like the bow buttons above, with the same three
            // thresholds and the textures cached in Start.
            if(playerScript.statusAttack > 25)
            {
                if(playerScript.meleeAttack2 == 0)
                {
                    Attackk2.texture = attackOrig;
                    meleeReady2 = 1;
                }
            }
            if(playerScript.statusAttack > 50)
            {
                if(playerScript.meleeAttack3 == 0)
                {
                    Attackk3.texture = attack1Orig;
                    meleeReady3 = 1;
                }
                if(playerScript.meleeAttack4 == 0)
                {
                    Attackk4.texture = attack2Orig;
                    meleeReady4 = 1;
                }
                if(playerScript.meleeAttack5 == 0)
                {
                    Attackk5.texture = attack3Orig;
                    meleeReady5 = 1;
                }
            }
            if(playerScript.statusAttack > 75)
            {
                if(playerScript.meleeAttack6 == 0)
                {
                    Attackk6.texture = attack4Orig;
                    meleeReady6 = 1;
                }
                if(playerScript.meleeAttack7 == 0)
                {
                    Attackk7.texture = attack5Orig;
                    meleeReady7 = 1;
                }
                if(playerScript.meleeAttack8 == 0)
                {
                    Attackk8.texture = attack6Orig;
                    meleeReady8 = 1;
                }
            }
            // The select step runs last, so a selected button shows its select texture even though
            // the restore step skipped it. Buttons locked this frame had their flags cleared
            // above, so they never reach this step with a flag of 1.
            if(playerScript.bowAttack2 == 1)
            {
	            bowAttackk2.texture = bowSelect;
            }
            if(playerScript.bowAttack3 == 1)
            {
                bowAttackk3.texture = bow2Select;
            }
            if(playerScript.bowAttack4 == 1)
            {
                bowAttackk4.texture = bow3Select;
            }
            if(playerScript.bowAttack5 == 1)
            {
                bowAttackk5.texture = bow4Select;
            }
            if(playerScript.bowAttack6 == 1)
            {
                bowAttackk6.texture = bow5Select;
            }
            if(playerScript.bowAttack7 == 1)
            {
                bowAttackk7.texture = bow6Select;
            }
            if(playerScript.bowAttack8 == 1)
            {
                bowAttackk8.texture = bow7Select;
            }
            if(playerScript.meleeAttack2 == 1)
            {
                Attackk2.texture = attackSelect;
            }
            if(playerScript.meleeAttack3 == 1)
            {
                Attackk3.texture = attack1Select;
            }
            if(playerScript.meleeAttack4 == 1)
            {
                Attackk4.texture = attack2Select;
            }
            if(playerScript.meleeAttack5 == 1)
            {
                Attackk5.texture = attack3Select;
            }
            if(playerScript.meleeAttack6 == 1)
            {
                Attackk6.texture = attack4Select;
            }
            if(playerScript.meleeAttack7 == 1)
            {
                Attackk7.texture = attack5Select;
            }
            if(playerScript.meleeAttack8 == 1)
            {
                Attackk8.texture = attack6Select;
            }
        }
        // Each touch is handled on its own, so two fingers can press two buttons in one frame.
        // Began starts check as a coroutine because several of its branches wait. Ended and
        // Canceled both go to end.
        int i = 0; 
        while (i < Input.touchCount)
        {
            Touch a = Input.GetTouch (i);
            if (Input.GetTouch(i).phase == TouchPhase.Began)
			StartCoroutine(check(a));
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            end(a);
            if (Input.GetTouch(i).phase == TouchPhase.Canceled)
            {
            end(a);
            }
            i++; 
        }
    }
    
    
    /// <summary>
    /// Handles one new touch. It tests the button screen rects in a fixed order and acts only on
    /// the first one containing the touch, so where buttons overlap the earlier branch wins. Most
    /// HUD buttons also require touching2 == 0, and gameplay buttons require playerScript.died ==
    /// 0. The stat and skill-slot buttons instead require the skills panel to be open. Branches
    /// that wait raise a flag for the length of the wait, so repeat taps in that time are ignored.
    /// </summary>
    public virtual IEnumerator check(Touch touchObj) 
    {
        // Every tap starts endText, which removes the welcome text one second later if it is still
        // showing.
        StartCoroutine(endText());
		if(Goo.GetScreenRect().Contains(touchObj.position))
		{
			// loadOnce stops a second tap from starting a second load. The saved world name falls
			// back to "town" when the key is missing or empty, and the level is then loaded by
			// that name.
			if(loadOnce == 0)
			{
				loadOnce = 1;
				loadingg.enabled = true;

				if(String.IsNullOrEmpty(PlayerPrefs.GetString("playerWorldz")))
				{
					PlayerPrefs.SetString("playerWorldz", "town");
				}
				string level = PlayerPrefs.GetString("playerWorldz");
				Application.LoadLevel(level);
			}
		}
		else if(Exitt.GetScreenRect().Contains(touchObj.position) && touching2 == 0)
		{
            // Application.Quit ends a built player. In the editor it has no effect, so the scene
            // keeps running there.
            touching = 1;
			Application.Quit();
		}
		else if(Menuu.GetScreenRect().Contains(touchObj.position) && touching2 == 0)
		{
			// Plays the tap sound and saves the player through saveAll before loading scene index
			// 0. loadOnce stays 1 because the scene is replaced.
			if(loadOnce == 0)
            {
                audioo.PlayOneShot(healll);
                touching = 1;
                loadOnce = 1;
                playerScript.saveAll();
                Application.LoadLevel(0);
            }
		}
		else if(diedButtonAd.GetScreenRect().Contains(touchObj.position) && touching2 == 0)
		{
			if(loadOnce == 0)
            {
                audioo.PlayOneShot(healll);
                touching = 1;
                loadOnce = 1;
                // Moves diedButtonAd1 to y = 1 and keeps its x and z.
                Vector3 diedPos = diedButtonAd1.position;
                diedPos.y = 1;
                diedButtonAd1.position = diedPos;
                // No level loads here, so loadOnce is held only for the tap: Menu and the died
                // button work again after the revive.
                yield return new WaitForSeconds(.2f);
                loadOnce = 0;
            }
		}
        else if(miniCamButton.GetScreenRect().Contains(touchObj.position) && touching2 == 0)
        {
            // Flips camOpen between 0 and 1, for example 0 to 1 and back on the next tap. Update
            // does the actual show or hide on the next frame.
            touching = 1;
            camOpen = 1 - camOpen;
        }
        else if(miniCamBG2.GetScreenRect().Contains(touchObj.position) && touching2 == 0)
        {
            touching = 1;
            
            // Each zoom tap steps the orthographic size through 25, 35, 45, 55 and back to 25. A
            // size that is none of these four matches no test and is left unchanged, so the cycle
            // only works if the camera starts on one of them.
            if(zoomOnce == 0)
            {
                zoomOnce = 1;
                Camera minicammer = (Camera)miniCam.GetComponent(typeof(Camera));
                if(minicammer.orthographicSize == 25)
                {
                    minicammer.orthographicSize = 35;
                }
                else if(minicammer.orthographicSize == 35)
                {
                    minicammer.orthographicSize = 45;
                }
                else if(minicammer.orthographicSize == 45)
                {
                    minicammer.orthographicSize = 55;
                }
                else if(minicammer.orthographicSize == 55)
                {
                    minicammer.orthographicSize = 25;
                }
            }
            // After a zoom, zoomOnce is 1, so this waits half a second and then clears it. A tap
            // during that wait skips the zoom but still reaches this branch, and clears zoomOnce
            // after its own half second.
            if(zoomOnce == 1)
            {
            	yield return new WaitForSeconds(.5f);
                zoomOnce = 0;
            }
        }
		else if(jumpB.GetScreenRect().Contains(touchObj.position) && touching2 == 0)
		{
            touching = 1;
			// Only raises playerScript.jump. This code never clears it.
			playerScript.jump = 1;
		}
		else if(Attackk2.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady2 == 1)
		{
				touching = 1;
				if(playerScript.statusAttack > 25)
				{
					if(playerScript.meleeAttack2 == 1)
					{
						playerScript.meleeAttack2 = 0;
					}
					else if(playerScript.meleeAttack2 == 0)
					{
						killOther();
						playerScript.meleeAttack2 = 1;
					}
				}
				
		}
		else if(Attackk3.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady3 == 1)
		{
				// Melee buttons 3 to 5 use the 50 threshold, the same as their lock and unlock in
				// Update.
				touching = 1;
				if(playerScript.statusAttack > 50)
				{
					if(playerScript.meleeAttack3 == 1)
					{
						playerScript.meleeAttack3 = 0;
					}
					else if(playerScript.meleeAttack3 == 0)
					{
						killOther();
						playerScript.meleeAttack3 = 1;
					}
				}
		}
		else if(Attackk4.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady4 == 1)
		{
				touching = 1;
				if(playerScript.statusAttack > 50)
				{
					if(playerScript.meleeAttack4 == 1)
					{
						playerScript.meleeAttack4 = 0;
					}
					else if(playerScript.meleeAttack4 == 0)
					{
						killOther();
						playerScript.meleeAttack4 = 1;
					}
				}
		}
		else if(Attackk5.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady5 == 1)
		{
				touching = 1;
				if(playerScript.statusAttack > 50)
				{
					if(playerScript.meleeAttack5 == 1)
					{
						playerScript.meleeAttack5 = 0;
					}
					else if(playerScript.meleeAttack5 == 0)
					{
						killOther();
						playerScript.meleeAttack5 = 1;
					}
				}
		}
		else if(Attackk6.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady6 == 1)
		{
				// Melee buttons 6 to 8 use the 75 threshold.
				touching = 1;
				if(playerScript.statusAttack > 75)
				{
					if(playerScript.meleeAttack6 == 1)
					{
						playerScript.meleeAttack6 = 0;
					}
					else if(playerScript.meleeAttack6 == 0)
					{
						killOther();
						playerScript.meleeAttack6 = 1;
					}
				}
		}
		else if(Attackk7.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady7 == 1)
		{
				touching = 1;
				if(playerScript.statusAttack > 75)
				{
					if(playerScript.meleeAttack7 == 1)
					{
						playerScript.meleeAttack7 = 0;
					}
					else if(playerScript.meleeAttack7 == 0)
					{
						killOther();
						playerScript.meleeAttack7 = 1;
					}
				}
		}
		else if(Attackk8.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && meleeReady8 == 1)
		{
				touching = 1;
				if(playerScript.statusAttack > 75)
				{
					if(playerScript.meleeAttack8 == 1)
					{
						playerScript.meleeAttack8 = 0;
					}
					else if(playerScript.meleeAttack8 == 0)
					{
						killOther();
						playerScript.meleeAttack8 = 1;
					}
				}
		}
		else if(bowAttackk2.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady2 == 1)
		{
			// Bow buttons work like the melee buttons, but touching is raised only when the tier
			// test passes.
			if(playerScript.statusAttack > 25)
			{
				touching = 1;
				if(playerScript.bowAttack2 == 1)
				{
					playerScript.bowAttack2 = 0;
				}
				else if(playerScript.bowAttack2 == 0)
				{
					killOther();
					playerScript.bowAttack2 = 1;
				}
			}
		}
		else if(bowAttackk3.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady3 == 1)
		{
			// Bow buttons 3 to 5 need statusAttack above 50, and 6 to 8 need it above 75.
			if(playerScript.statusAttack > 50)
			{
				touching = 1;
				if(playerScript.bowAttack3 == 1)
				{
					playerScript.bowAttack3 = 0;
				}
				else if(playerScript.bowAttack3 == 0)
				{
					killOther();
					playerScript.bowAttack3 = 1;
				}
			}
		}
		else if(bowAttackk4.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady4 == 1)
		{
			if(playerScript.statusAttack > 50)
			{
				touching = 1;
				if(playerScript.bowAttack4 == 1)
				{
					playerScript.bowAttack4 = 0;
				}
				else if(playerScript.bowAttack4 == 0)
				{
					killOther();
					playerScript.bowAttack4 = 1;
				}
			}
		}
		else if(bowAttackk5.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady5 == 1)
		{
			if(playerScript.statusAttack > 50)
			{
				touching = 1;
				if(playerScript.bowAttack5 == 1)
				{
					playerScript.bowAttack5 = 0;
				}
				else if(playerScript.bowAttack5 == 0)
				{
					killOther();
					playerScript.bowAttack5 = 1;
				}
			}
		}
		else if(bowAttackk6.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady6 == 1)
		{
			if(playerScript.statusAttack > 75)
			{
				touching = 1;
				if(playerScript.bowAttack6 == 1)
				{
					playerScript.bowAttack6 = 0;
				}
				else if(playerScript.bowAttack6 == 0)
				{
					killOther();
					playerScript.bowAttack6 = 1;
				}
			}
		}
		else if(bowAttackk7.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady7 == 1)
		{
			if(playerScript.statusAttack > 75)
			{
				touching = 1;
				if(playerScript.bowAttack7 == 1)
				{
					playerScript.bowAttack7 = 0;
				}
				else if(playerScript.bowAttack7 == 0)
				{
					killOther();
					playerScript.bowAttack7 = 1;
				}
			}
		}
		else if(bowAttackk8.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && bowReady8 == 1)
		{
			if(playerScript.statusAttack > 75)
			{
				touching = 1;
				if(playerScript.bowAttack8 == 1)
				{
					playerScript.bowAttack8 = 0;
				}
				else if(playerScript.bowAttack8 == 0)
				{
					killOther();
					playerScript.bowAttack8 = 1;
				}
			}
		}
		else if(heall.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0)
		{
			// healing stays 1 while the finger is down. end sets it back to 0 when a touch ends or
			// is cancelled.
			touching = 1;
			playerScript.healing = 1;
		}
		else if(lightningg.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && playerScript.lightningOnce == 0)
		{
			// Available only while lightningOnce is 0, the same flag that hides the noLightning
			// overlay. It stops walking, raises lightningAttack and shows a target prompt. end
			// clears lightningAttack when a touch ends.
			playerScript.walking = 0;
			touching = 1;
			playerScript.lightningAttack = 1;			
			StartCoroutine(playerScript.displayStatusText("Select a target."));
		}
		else if(fireBallAttack.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && playerScript.fireBallOnce == 0)
		{
			// Works like lightning but raises castFireBall, which end does not clear. The life
			// drain branch below works the same way with castlifeDrain.
			playerScript.walking = 0;
			touching = 1;
			playerScript.castFireBall = 1;
			StartCoroutine(playerScript.displayStatusText("Select a target."));
		}
		else if(lifeDrainAttack.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0 && playerScript.lifeDrainOnce == 0)
		{
			playerScript.walking = 0;
			touching = 1;
			playerScript.castlifeDrain = 1;
			StartCoroutine(playerScript.displayStatusText("Select a target."));
		}
		else if(skillsArrow.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0)
		{
			// Flips the panel between 0 and 1; Update shows or hides it on the next frame.
			skillsOpened = 1 - skillsOpened;
		}
		else if(skillspage1.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0)
		{
			if(skillsOpened == 1)
			{
				// Next page, wrapping at the end: with pages = 5, page 5 becomes 6 and is then
				// reset to 1. It only works while the panel is open, and it is debounced for 0.2
				// seconds by once.
				if(once == 0)
				{
					audioo.PlayOneShot(healll);
					once = 1;
					page++;
					if(page > pages)
					{
						page = 1;
					}
					yield return new WaitForSeconds(.2f);
					once = 0;
				}
			}
		}
		else if(skillspage2.GetScreenRect().Contains(touchObj.position) && touching2 == 0 && playerScript.died == 0)
		{
			if(skillsOpened == 1)
			{
				// Previous page, wrapping at the start: page 1 becomes 0 and is then set to pages.
				// The second test also brings a page above pages back to 1. It is debounced
				// separately by once1.
				if(once1 == 0)
				{
					audioo.PlayOneShot(healll);
					once1 = 1;
					page--;
					if(page < 1)
					{
						page = pages;
					}
					if(page > pages)
					{
						page = 1;
					}
					yield return new WaitForSeconds(.2f);
					once1 = 0;
				}
			}
		}
		else if(strengthI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            // The stat buttons only need the panel open. They do not test touching2 or died. Costs
            // are 1 point for strength, stamina and wisdom, 2 for focus and regen, and 3 for
            // resist and luck. The saved "playerSkillPoint" and the in-memory skillPoints are each
            // lowered by the cost from their own current value. Example: 4 points and a resist tap
            // leave 1 in both, if they matched before.
            touching = 1;
			if(playerScript.skillPoints >= 1)
			{
				// While doOneTime is 1, a tap with enough points does nothing at all and does not
				// show the "Not enough!" message.
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 1;
					playerScript.skillPoints -= 1;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					// Shows the gain, plays the particle, then updates and saves both stats. The 1
					// second wait that follows keeps every stat and slot button blocked.
					StartCoroutine(playerScript.displayStatusText("+5 Strength!" + "\n" + "+10 MaxHP!"));
					playerScript.aParticle("healParticle");
					playerScript.strength += 5;
					playerScript.statusMaxHP += 10;
					PlayerPrefs.SetFloat("statusMaxHP", playerScript.statusMaxHP);
					PlayerPrefs.SetFloat("playerStrength", playerScript.strength);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(stamI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.skillPoints >= 1)
			{
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
				    audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 1;
					playerScript.skillPoints -= 1;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					// The stamina button adds 2 strength and 10 statusMaxDex and saves both under
					// their own keys.
					StartCoroutine(playerScript.displayStatusText("+2 Strength!" + "\n" + "+10 MaxDex!"));
					playerScript.aParticle("healParticle");
					playerScript.strength += 2;
					playerScript.statusMaxDex += 10;
					PlayerPrefs.SetFloat("statusMaxDex", playerScript.statusMaxDex);
					PlayerPrefs.SetFloat("playerStrength", playerScript.strength);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(wisdomI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.skillPoints >= 1)
			{
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
					audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 1;
					playerScript.skillPoints -= 1;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					StartCoroutine(playerScript.displayStatusText("+5 Wisdom!" + "\n" + "+10 MaxMP!"));
					playerScript.aParticle("healParticle");
					playerScript.wisdom += 5;
					playerScript.statusMaxMana += 10;
					PlayerPrefs.SetFloat("statusMaxMana", playerScript.statusMaxMana);
					PlayerPrefs.SetFloat("playerWisdom", playerScript.wisdom);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(focusI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			// Focus costs 2 points and adds 10. Focus is also the upper bound for statusAttack in
			// Update and the threshold for the skill-slot buttons, so raising it can unlock higher
			// tiers.
			if(playerScript.skillPoints >= 2)
			{
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
					audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 2;
					playerScript.skillPoints -= 2;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					StartCoroutine(playerScript.displayStatusText("+10 focus!"));
					playerScript.aParticle("healParticle");
					playerScript.focus += 10;
					PlayerPrefs.SetFloat("playerFocus", playerScript.focus);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(regenI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			// Adds 0.002 to regen and saves it under the key "Pregen".
			if(playerScript.skillPoints >= 2)
			{
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
					audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 2;
					playerScript.skillPoints -= 2;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					StartCoroutine(playerScript.displayStatusText("+0.002 Regeneration!"));
					playerScript.aParticle("healParticle");
					playerScript.regen += 0.002f;
					PlayerPrefs.SetFloat("Pregen", playerScript.regen);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(resistI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			// Resist costs 3 points and adds 5.
			if(playerScript.skillPoints >= 3)
			{
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
					audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 3;
					playerScript.skillPoints -= 3;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					StartCoroutine(playerScript.displayStatusText("+5 Resist!"));
					playerScript.aParticle("healParticle");
					playerScript.resist += 5;
					PlayerPrefs.SetFloat("playerResist", playerScript.resist);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(luckI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			// Luck costs 3 points and adds 5, the same as resist.
			if(playerScript.skillPoints >= 3)
			{
				if(playerScript.skillPoints > 0 && doOneTime == 0)
				{
					audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar -= 3;
					playerScript.skillPoints -= 3;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					StartCoroutine(playerScript.displayStatusText("+5 Luck!"));
					playerScript.aParticle("healParticle");
					playerScript.luck += 5;
					PlayerPrefs.SetFloat("playerLuck", playerScript.luck);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(skillPointI.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			// Buying a point reads the saved "PlayerGold" instead of playerScript.gold. Example: a
			// saved 25000 becomes 15000, and that value is copied into playerScript.gold, so the
			// gold text changes next frame. The skill point count is then read from its saved key,
			// raised by 1 and assigned to both places.
			if(PlayerPrefs.GetFloat("PlayerGold") >= 10000)
			{
				if(PlayerPrefs.GetFloat("PlayerGold") > 0 && doOneTime == 0)
				{
					audioo.PlayOneShot(healll);
					doOneTime = 1;
					thisVar = PlayerPrefs.GetFloat("PlayerGold");
					thisVar -= 10000;
					playerScript.gold = thisVar;
					PlayerPrefs.SetFloat("PlayerGold", thisVar);
					
					StartCoroutine(playerScript.displayStatusText("+1 skill point!"));
					playerScript.aParticle("healParticle");
					thisVar = PlayerPrefs.GetFloat("playerSkillPoint");
					thisVar += 1;
					playerScript.skillPoints = thisVar;
					PlayerPrefs.SetFloat("playerSkillPoint", thisVar);
					
					yield return new WaitForSeconds(1);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough!"));
			}
        }
        else if(flameSkillUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			// Skill slot toggles need a focus of 25 for flame and double strike, 50 for the mid-tier
			// skills and 75 for the top tier. Focus is not spent. An unused skill is placed in the
			// first free slot, and a used one is removed from its slot.
			if(playerScript.focus >= 25)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(flameUse == 0)
					{
						// With all three slots full it shows "No Space!", clears the debounce
						// after 0.2 seconds, and yield break ends the coroutine before the shared
						// wait below.
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Each skill button moves one attack button into a slot. Flame, poison,
						// rapid, pierce, ice, para and critical move bow buttons 2 to 8. Double,
						// power, furious, bleed, stun, confuse and vampire move melee buttons 2 to
						// 8.
						checkPos(bowAttackk2, "flame");
						}
					}
					else if(flameUse == 1)
					{
						// Unequipping always works, whatever the slots hold, as long as focus
						// meets the threshold and the debounce is clear.
						checkRem(bowAttackk2, "flame");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(doubleStrikeUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 25)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(dSUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Double strike moves melee button 2.
						checkPos(Attackk2, "double");
						}
					}
					else if(dSUse == 1)
					{
						checkRem(Attackk2, "double");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(powerStrikeUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 50)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(powerUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Power strike moves melee button 3. Furious and bleed below move buttons
						// 4 and 5 under the same 50 focus rule.
						checkPos(Attackk3, "power");
						}
					}
					else if(powerUse == 1)
					{
						checkRem(Attackk3, "power");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(furiousStrike.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 50)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(furiousUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(Attackk4, "furious");
						}
					}
					else if(furiousUse == 1)
					{
						checkRem(Attackk4, "furious");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(bleedStrike.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 50)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(bleedUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(Attackk5, "bleed");
						}
					}
					else if(bleedUse == 1)
					{
						checkRem(Attackk5, "bleed");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(stunningStrike.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 75)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(stunUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Stun, confuse and vampire use the top threshold of 75 and move melee
						// buttons 6, 7 and 8.
						checkPos(Attackk6, "stun");
						}
					}
					else if(stunUse == 1)
					{
						checkRem(Attackk6, "stun");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(cofusionStrike.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 75)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(confuseUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(Attackk7, "confuse");
						}
					}
					else if(confuseUse == 1)
					{
						checkRem(Attackk7, "confuse");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(vampireStrike.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 75)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(vampireUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(Attackk8, "vampire");
						}
					}
					else if(vampireUse == 1)
					{
						checkRem(Attackk8, "vampire");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(poisonSkillUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 50)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(poisonUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Poison moves bow button 3 and needs focus 50, the same as rapid and
						// pierce after it.
						checkPos(bowAttackk3, "poison");
						}
					}
					else if(poisonUse == 1)
					{
						checkRem(bowAttackk3, "poison");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(rapidBowUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 50)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(rapidUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(bowAttackk4, "rapid");
						}
					}
					else if(rapidUse == 1)
					{
						checkRem(bowAttackk4, "rapid");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(pierceBowUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 50)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(pierceUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(bowAttackk5, "pierce");
						}
					}
					else if(pierceUse == 1)
					{
						checkRem(bowAttackk5, "pierce");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(iceBowUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 75)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(iceUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Ice moves bow button 6. Para and critical below also need focus 75 and
						// move buttons 7 and 8.
						checkPos(bowAttackk6, "ice");
						}
					}
					else if(iceUse == 1)
					{
						checkRem(bowAttackk6, "ice");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(paralyzingBowUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 75)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(paraUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						checkPos(bowAttackk7, "para");
						}
					}
					else if(paraUse == 1)
					{
						checkRem(bowAttackk7, "para");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
        else if(criticalBowUse.GetScreenRect().Contains(touchObj.position) && skillsOpened == 1)
		{
            touching = 1;
			if(playerScript.focus >= 75)
			{
            if(playerScript.focus > 0 && doOneTime == 0)
				{
                    audioo.PlayOneShot(healll);
					doOneTime = 1;
                    if(criticalUse == 0)
					{
						if(firstPos == 1 && secondPos == 1 && thirdPos == 1)
						{
							StartCoroutine(playerScript.displayStatusText("No Space!"));
							yield return new WaitForSeconds(.2f);
							doOneTime = 0;
							yield break;
						}
						else
						{
						// Critical is the last branch in the chain, so a touch outside every rect
						// tested above does nothing.
						checkPos(bowAttackk8, "critical");
						}
					}
					else if(criticalUse == 1)
					{
						checkRem(bowAttackk8, "critical");
					}
					yield return new WaitForSeconds(.2f);
					doOneTime = 0;
				}
			}
			else
			{
				StartCoroutine(playerScript.displayStatusText("Not enough focus!"));
			}
        }
	}
	
	
	/// <summary>
	/// Started once from Start with textOpen already 1. After one second it empties the text and
	/// moves it to x = -2, outside the viewport, then waits another half second. If textOpen is 0
	/// when it starts, it goes straight to the half-second wait.
	/// </summary>
	public virtual IEnumerator hideWelcomeText() 
	{
	    if(textOpen == 1)
		{
			yield return new WaitForSeconds(1);
			textOpen = 0;
			theText.text = string.Empty;
			Vector3 textPos = theText.transform.position;
			textPos.x = -2;
			theText.transform.position = textPos;
		}
		yield return new WaitForSeconds(.5f);
		// playerScript.meleeAttack is cleared 1.5 seconds after Start, or half a second after
		// start if the text was already closed.
		playerScript.meleeAttack = 0;
	}
	
	/// <summary>
	/// Rebuilds slot state from fourteen PlayerPrefs string keys, one per skill. The first pass
	/// writes "n" into any key that is missing or empty, so later reads compare against a known
	/// value. The second pass maps "firstPos", "secondPos" and "thirdPos" to a slot flag, the
	/// skill's use flag and a button position. Any other value leaves the skill unequipped. If two
	/// keys name the same slot, both buttons are placed on that spot and the slot flag is simply
	/// set to 1 again.
	/// </summary>
	public virtual void checkEnabled() 
	{
	    if(String.IsNullOrEmpty(PlayerPrefs.GetString("doubleString")))
		{
			PlayerPrefs.SetString("doubleString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("powerString")))
		{
			PlayerPrefs.SetString("powerString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("furiousString")))
		{
			PlayerPrefs.SetString("furiousString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("bleedString")))
		{
			PlayerPrefs.SetString("bleedString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("stunString")))
		{
			PlayerPrefs.SetString("stunString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("confuseString")))
		{
			PlayerPrefs.SetString("confuseString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("vampireString")))
		{
			PlayerPrefs.SetString("vampireString", "n");
		}
		
		
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("bowString")))
		{
			PlayerPrefs.SetString("bowString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("poisonString")))
		{
			PlayerPrefs.SetString("poisonString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("rapidString")))
		{
			PlayerPrefs.SetString("rapidString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("pierceString")))
		{
			PlayerPrefs.SetString("pierceString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("iceString")))
		{
			PlayerPrefs.SetString("iceString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("paraString")))
		{
			PlayerPrefs.SetString("paraString", "n");
		}
		if(String.IsNullOrEmpty(PlayerPrefs.GetString("criticalString")))
		{
			PlayerPrefs.SetString("criticalString", "n");
		}
		
		
		// Melee-side skills. Example: "doubleString" = "secondPos" sets secondPos and dSUse to 1
		// and puts melee button 2 at (.87,.12,1).
		if(PlayerPrefs.GetString("doubleString") != "n")
		{
			if(PlayerPrefs.GetString("doubleString") == "firstPos")
			{
				firstPos = 1;
				dSUse = 1;
				Attackk2.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("doubleString") == "secondPos")
			{
				secondPos = 1;
				dSUse = 1;
				Attackk2.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("doubleString") == "thirdPos")
			{
				thirdPos = 1;
				dSUse = 1;
				Attackk2.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("powerString") != "n")
		{
			if(PlayerPrefs.GetString("powerString") == "firstPos")
			{
				firstPos = 1;
				powerUse = 1;
				Attackk3.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("powerString") == "secondPos")
			{
				secondPos = 1;
				powerUse = 1;
				Attackk3.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("powerString") == "thirdPos")
			{
				thirdPos = 1;
				powerUse = 1;
				Attackk3.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("furiousString") != "n")
		{
			if(PlayerPrefs.GetString("furiousString") == "firstPos")
			{
				firstPos = 1;
				furiousUse = 1;
				Attackk4.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("furiousString") == "secondPos")
			{
				secondPos = 1;
				furiousUse = 1;
				Attackk4.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("furiousString") == "thirdPos")
			{
				thirdPos = 1;
				furiousUse = 1;
				Attackk4.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("bleedString") != "n")
		{
			if(PlayerPrefs.GetString("bleedString") == "firstPos")
			{
				firstPos = 1;
				bleedUse = 1;
				Attackk5.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("bleedString") == "secondPos")
			{
				secondPos = 1;
				bleedUse = 1;
				Attackk5.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("bleedString") == "thirdPos")
			{
				thirdPos = 1;
				bleedUse = 1;
				Attackk5.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("stunString") != "n")
		{
			if(PlayerPrefs.GetString("stunString") == "firstPos")
			{
				firstPos = 1;
				stunUse = 1;
				Attackk6.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("stunString") == "secondPos")
			{
				secondPos = 1;
				stunUse = 1;
				Attackk6.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("stunString") == "thirdPos")
			{
				thirdPos = 1;
				stunUse = 1;
				Attackk6.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("confuseString") != "n")
		{
			if(PlayerPrefs.GetString("confuseString") == "firstPos")
			{
				firstPos = 1;
				confuseUse = 1;
				Attackk7.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("confuseString") == "secondPos")
			{
				secondPos = 1;
				confuseUse = 1;
				Attackk7.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("confuseString") == "thirdPos")
			{
				thirdPos = 1;
				confuseUse = 1;
				Attackk7.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("vampireString") != "n")
		{
			if(PlayerPrefs.GetString("vampireString") == "firstPos")
			{
				firstPos = 1;
				vampireUse = 1;
				Attackk8.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("vampireString") == "secondPos")
			{
				secondPos = 1;
				vampireUse = 1;
				Attackk8.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("vampireString") == "thirdPos")
			{
				thirdPos = 1;
				vampireUse = 1;
				Attackk8.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		
		
		
		
		// Bow-side skills. "bowString" belongs to the flame skill and places bow button 2.
		if(PlayerPrefs.GetString("bowString") != "n")
		{
			if(PlayerPrefs.GetString("bowString") == "firstPos")
			{
				firstPos = 1;
				flameUse = 1;
				bowAttackk2.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("bowString") == "secondPos")
			{
				secondPos = 1;
				flameUse = 1;
				bowAttackk2.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("bowString") == "thirdPos")
			{
				thirdPos = 1;
				flameUse = 1;
				bowAttackk2.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("poisonString") != "n")
		{
			if(PlayerPrefs.GetString("poisonString") == "firstPos")
			{
				firstPos = 1;
				poisonUse = 1;
				bowAttackk3.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("poisonString") == "secondPos")
			{
				secondPos = 1;
				poisonUse = 1;
				bowAttackk3.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("poisonString") == "thirdPos")
			{
				thirdPos = 1;
				poisonUse = 1;
				bowAttackk3.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("rapidString") != "n")
		{
			if(PlayerPrefs.GetString("rapidString") == "firstPos")
			{
				firstPos = 1;
				rapidUse = 1;
				bowAttackk4.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("rapidString") == "secondPos")
			{
				secondPos = 1;
				rapidUse = 1;
				bowAttackk4.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("rapidString") == "thirdPos")
			{
				thirdPos = 1;
				rapidUse = 1;
				bowAttackk4.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("pierceString") != "n")
		{
			if(PlayerPrefs.GetString("pierceString") == "firstPos")
			{
				firstPos = 1;
				pierceUse = 1;
				bowAttackk5.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("pierceString") == "secondPos")
			{
				secondPos = 1;
				pierceUse = 1;
				bowAttackk5.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("pierceString") == "thirdPos")
			{
				thirdPos = 1;
				pierceUse = 1;
				bowAttackk5.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("iceString") != "n")
		{
			if(PlayerPrefs.GetString("iceString") == "firstPos")
			{
				firstPos = 1;
				iceUse = 1;
				bowAttackk6.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("iceString") == "secondPos")
			{
				secondPos = 1;
				iceUse = 1;
				bowAttackk6.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("iceString") == "thirdPos")
			{
				thirdPos = 1;
				iceUse = 1;
				bowAttackk6.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("paraString") != "n")
		{
			if(PlayerPrefs.GetString("paraString") == "firstPos")
			{
				firstPos = 1;
				paraUse = 1;
				bowAttackk7.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("paraString") == "secondPos")
			{
				secondPos = 1;
				paraUse = 1;
				bowAttackk7.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("paraString") == "thirdPos")
			{
				thirdPos = 1;
				paraUse = 1;
				bowAttackk7.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
		if(PlayerPrefs.GetString("criticalString") != "n")
		{
			if(PlayerPrefs.GetString("criticalString") == "firstPos")
			{
				firstPos = 1;
				criticalUse = 1;
				bowAttackk8.transform.position = new Vector3(.86f, .03f, 1);
			}
			else if(PlayerPrefs.GetString("criticalString") == "secondPos")
			{
				secondPos = 1;
				criticalUse = 1;
				bowAttackk8.transform.position = new Vector3(.87f, .12f, 1);
			}
			else if(PlayerPrefs.GetString("criticalString") == "thirdPos")
			{
				thirdPos = 1;
				criticalUse = 1;
				bowAttackk8.transform.position = new Vector3(.93f, .15f, 1);
			}
		}
	}
	
	
	/// <summary>
	/// Equips one skill: which1 names it and gameobj is its attack button. The first part sets the
	/// skill's use flag and saves it under its own float key. The second part puts the button into
	/// the first free slot, marks that slot, saves the slot flag and records the slot name under
	/// which1 + "String". check only calls this after confirming a free slot, so the free-slot
	/// tests pass there. A which1 that matches no name sets no use flag, but its button still takes
	/// a slot.
	/// </summary>
	public virtual void checkPos(GUITexture gameobj, string which1) 
	{
		if(which1 == "double")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				dSUse = 1;
				PlayerPrefs.SetFloat("dSUse", 1);
			}
		}
		else if(which1 == "power")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				powerUse = 1;
				PlayerPrefs.SetFloat("powerUse", 1);
			}
		}
		else if(which1 == "furious")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				furiousUse = 1;
				PlayerPrefs.SetFloat("furiousUse", 1);
			}
		}
		else if(which1 == "bleed")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				bleedUse = 1;
				PlayerPrefs.SetFloat("bleedUse", 1);
			}
		}
		else if(which1 == "stun")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				stunUse = 1;
				PlayerPrefs.SetFloat("stunUse", 1);
			}
		}
		else if(which1 == "confuse")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				confuseUse = 1;
				PlayerPrefs.SetFloat("confuseUse", 1);
			}
		}
		else if(which1 == "vampire")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				vampireUse = 1;
				PlayerPrefs.SetFloat("vampireUse", 1);
			}
		}
		
		else if(which1 == "flame")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				flameUse = 1;
				PlayerPrefs.SetFloat("flameUse", 1);
			}
			// The flame skill's slot is saved under "bowString", the key that checkEnabled and
			// checkRem read.
			which1 = "bow";
		}
		else if(which1 == "poison")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				poisonUse = 1;
				PlayerPrefs.SetFloat("poisonUse", 1);
			}
		}
		else if(which1 == "rapid")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				rapidUse = 1;
				PlayerPrefs.SetFloat("rapidUse", 1);
			}
		}
		else if(which1 == "pierce")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				pierceUse = 1;
				PlayerPrefs.SetFloat("pierceUse", 1);
			}
		}
		else if(which1 == "ice")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				iceUse = 1;
				PlayerPrefs.SetFloat("iceUse", 1);
			}
		}
		else if(which1 == "para")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				paraUse = 1;
				PlayerPrefs.SetFloat("paraUse", 1);
			}
		}
		else if(which1 == "critical")
		{
			if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
			{
				criticalUse = 1;
				PlayerPrefs.SetFloat("criticalUse", 1);
			}
		}

		// Example: the first slot is taken, the second is free, and which1 is "poison". The button
		// moves to (.87,.12,1), "SPos" is saved as 1, and "poisonString" becomes "secondPos". For
		// flame the name was changed to "bow" above, so the key written is "bowString".
		if(firstPos != 1 || secondPos != 1 || thirdPos != 1)
		{
			if(firstPos != 1)
			{
				firstPos = 1;
				PlayerPrefs.SetFloat("FPos", 1);
				gameobj.transform.position = new Vector3(.86f, .03f, 1);
				PlayerPrefs.SetString(which1 + "String", "firstPos");
			}
			else if(secondPos != 1)
			{
				secondPos = 1;
				PlayerPrefs.SetFloat("SPos", 1);
				gameobj.transform.position = new Vector3(.87f, .12f, 1);
				PlayerPrefs.SetString(which1 + "String", "secondPos");
			}
			else if(thirdPos != 1)
			{
				thirdPos = 1;
				PlayerPrefs.SetFloat("TPos", 1);
				gameobj.transform.position = new Vector3(.93f, .15f, 1);
				PlayerPrefs.SetString(which1 + "String", "thirdPos");
			}
		}
	}
	
	
	/// <summary>
	/// Unequips one skill. It clears the use flag and its saved value, and moves the button to
	/// (-1,.56,1), left of the viewport. It then frees the slot named in the skill's key and sets
	/// that key back to "n". For flame the key is again "bowString".
	/// </summary>
	public virtual void checkRem(GUITexture gameobj, string which1) 
	{
		if(which1 == "double")
		{
			dSUse = 0;
			PlayerPrefs.SetFloat("dSUse", 0);
		}
		else if(which1 == "power")
		{
			powerUse = 0;
			PlayerPrefs.SetFloat("powerUse", 0);
		}
		else if(which1 == "furious")
		{
			furiousUse = 0;
			PlayerPrefs.SetFloat("furiousUse", 0);
		}
		else if(which1 == "bleed")
		{
			bleedUse = 0;
			PlayerPrefs.SetFloat("bleedUse", 0);
		}
		else if(which1 == "stun")
		{
			stunUse = 0;
			PlayerPrefs.SetFloat("stunUse", 0);
		}
		else if(which1 == "confuse")
		{
			confuseUse = 0;
			PlayerPrefs.SetFloat("confuseUse", 0);
		}
		else if(which1 == "vampire")
		{
			vampireUse = 0;
			PlayerPrefs.SetFloat("vampireUse", 0);
		}
		
		else if(which1 == "flame")
		{
			flameUse = 0;
			PlayerPrefs.SetFloat("flameUse", 0);
			which1 = "bow";
		}
		else if(which1 == "poison")
		{
			poisonUse = 0;
			PlayerPrefs.SetFloat("poisonUse", 0);
		}
		else if(which1 == "rapid")
		{
			rapidUse = 0;
			PlayerPrefs.SetFloat("rapidUse", 0);
		}
		else if(which1 == "pierce")
		{
			pierceUse = 0;
			PlayerPrefs.SetFloat("pierceUse", 0);
		}
		else if(which1 == "ice")
		{
			iceUse = 0;
			PlayerPrefs.SetFloat("iceUse", 0);
		}
		else if(which1 == "para")
		{
			paraUse = 0;
			PlayerPrefs.SetFloat("paraUse", 0);
		}
		else if(which1 == "critical")
		{
			criticalUse = 0;
			PlayerPrefs.SetFloat("criticalUse", 0);
		}
		gameobj.transform.position = new Vector3(-1, .56f, 1);
		
		
		// The three tests run in sequence, but the first match writes "n", so the later tests fail
		// and only one slot is freed. If the key is already "n", no slot flag changes, though the
		// button has still been moved off screen.
		if(PlayerPrefs.GetString(which1 + "String") != "n")
		{
			if(PlayerPrefs.GetString(which1 + "String") == "firstPos")
			{
				firstPos = 0;
				PlayerPrefs.SetFloat("FPos", 0);
				PlayerPrefs.SetString(which1 + "String", "n");
			}
			if(PlayerPrefs.GetString(which1 + "String") == "secondPos")
			{
				secondPos = 0;
				PlayerPrefs.SetFloat("SPos", 0);
				PlayerPrefs.SetString(which1 + "String", "n");
			}
			if(PlayerPrefs.GetString(which1 + "String") == "thirdPos")
			{
				thirdPos = 0;
				PlayerPrefs.SetFloat("TPos", 0);
				PlayerPrefs.SetString(which1 + "String", "n");
			}
		}
	}

    /// <summary>
    /// Does nothing in the Menu scene. Elsewhere, any touch that ends or is cancelled clears
    /// touching, healing and lightningAttack, whichever finger set them. When touching2 is 1, it
    /// also clears touching2, playerScript.cantWalk and walking.
    /// </summary>
    public virtual void end(Touch touchObj) 
    {
        if(Application.loadedLevelName != "Menu")
        {
		touching = 0;
		playerScript.healing = 0;
		playerScript.lightningAttack = 0;
		if(touching2 == 1)
        {
       		touching2 = 0;
       		playerScript.cantWalk = 0;
       		playerScript.walking = 0;
       	}
        }
	}
	
	/// <summary>
	/// Clears the selection flags of all seven melee and all seven bow buttons. check calls it just
	/// before setting one flag, so at most one attack is selected, and Update draws the new
	/// selection on the next frame.
	/// </summary>
	public virtual void killOther() 
	{
	    playerScript.meleeAttack2 = 0;
	    playerScript.meleeAttack3 = 0;
	    playerScript.meleeAttack4 = 0;
	    playerScript.meleeAttack5 = 0;
	    playerScript.meleeAttack6 = 0;
	    playerScript.meleeAttack7 = 0;
	    playerScript.meleeAttack8 = 0;
	    
	    playerScript.bowAttack2 = 0;
	    playerScript.bowAttack3 = 0;
	    playerScript.bowAttack4 = 0;
	    playerScript.bowAttack5 = 0;
	    playerScript.bowAttack6 = 0;
	    playerScript.bowAttack7 = 0;
	    playerScript.bowAttack8 = 0;
	}
	
	
	/// <summary>
	/// Started on every tap. If the welcome text is showing, it waits one second, empties the text
	/// and moves it to x = -1. textOpen becomes 0 after that wait, or at once if the text was
	/// already closed. Several taps within the second start several copies, and each does the same
	/// thing.
	/// </summary>
	public virtual IEnumerator endText() 
    {
		if(textOpen == 1)
		{
			yield return new WaitForSeconds(1);
			if(theText.text != string.Empty)
			{
				theText.text = string.Empty;
			}
			Vector3 textPos = theText.transform.position;
			textPos.x = -1;
			theText.transform.position = textPos;
		}
		textOpen = 0;
		
    }
    
    /// <summary>
    /// Same as endText but with a 0.15 second wait before the text is emptied and moved to x = -1.
    /// </summary>
    public virtual IEnumerator endText2() 
    {
		if(textOpen == 1)
		{
			yield return new WaitForSeconds(.15f);
			if(theText.text != string.Empty)
			{
				theText.text = string.Empty;
			}
			Vector3 textPos = theText.transform.position;
			textPos.x = -1;
			theText.transform.position = textPos;
		}
		textOpen = 0;
	}
}
