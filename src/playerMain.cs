/*
 * Runs one player character: it loads stats and position from PlayerPrefs at start, then each
 * frame handles movement, animation, regeneration, level-ups and attacks, draws stat bars in
 * OnGUI, and writes stats back to PlayerPrefs. Attacks, spells, jumps and heals are requested by
 * setting public float fields to 1 from other scripts. Update starts checkStats and checkAttack
 * every frame; these read the requests, act on them, and call clearFlag, which resets the matching
 * lock field after a fixed delay. Most on/off state is held in float fields compared against 0 and
 * 1. Death goes through hasDied and is undone by comeAlive, and the dead state is stored under the
 * "dead" key so a reload brings it back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[Serializable]
public class playerMain : MonoBehaviour
{
	//stat variables
	public float statusHP;
	/// <summary>
	/// Upper bound for statusHP. OnGUI and checkStats clamp statusHP to it, and a level-up refills
	/// statusHP to this value.
	/// </summary>
	public float statusMaxHP;
	public float statusDex;
	public float statusMaxDex;
	public float statusMana;
	public float statusMaxMana;
	/// <summary>
	/// Attack meter, kept between 0 and focus. Basic attacks and spells add 5, special moves
	/// subtract 25, 50 or 75, and it decays by 0.02 on each checkStats call. OnGUI colours its bar
	/// by how full it is.
	/// </summary>
	public float statusAttack;
	public float attackSpeed; //not applied
	public float strength;
	public float wisdom;
	public float focus;
	public float resist;
	public float regen;
	/// <summary>
	/// Experience toward the next level. Most actions add Random.Range(levelDisplayed / 10,
	/// levelDisplayed * 2), which is 0.1 to 2 at level 1. It resets to 15, not 0, after a level-up.
	/// </summary>
	public float expCur;
	/// <summary>
	/// Threshold for a level-up, which happens once expCur is strictly greater than this. Each
	/// level-up adds Mathf.Round(exptoGo * 0.7f), so the default 150 becomes 255.
	/// </summary>
	public float exptoGo;
	public float gold;
	public float levelDisplayed;
	public float skillPoints;

	//action variables
	public float walking;
	/// <summary>
	/// checkStats sets this back to 0 once no melee, bow or jump is in progress.
	/// </summary>
	public float cantWalk; //set true, so uses melee or bow attack doesnt animate incorrectly
	public float jump;
	public float died;
	public float killcount;
	public float male;
	/// <summary>
	/// Every skill-gain roll is Random.Range(0, 1000) &lt; luck. With the default luck of 3, each
	/// roll succeeds 3 times in 1000.
	/// </summary>
	public float luck;
	/// <summary>
	/// Set to 1 by gethit and cleared 0.5 s later by the "endhurt" timer. While it is 1, OnGUI
	/// draws damageAmo and checkStats moves that label upward.
	/// </summary>
	public float hurt;

	/// <summary>
	/// Chooses between the idle and combatmode animations. Death forces it to 1, and the "combat"
	/// timer started from checkStats sets it back to 0 after 25 s.
	/// </summary>
	public float combatt;

	/// <summary>
	/// Lock that stops a second melee swing from starting until clearFlag("meleeOnce") clears it
	/// 0.5 s later. bowOnce works the same way for bow shots.
	/// </summary>
	public float meleeOnce;
	public float bowOnce;
	/// <summary>
	/// Amount of the most recent incoming hit, stored even when the hit is resisted or ignored, and
	/// shown by OnGUI while hurt is 1.
	/// </summary>
	public float damageAmo;
	/// <summary>
	/// Heal request. While it is 1, checkStats starts checkHealing on every call.
	/// </summary>
	public float healing;
	/// <summary>
	/// Set to 1 while a heal is running; it holds back the run and idle animations. The "healing"
	/// timer clears it after 1 s.
	/// </summary>
	public float healer;
	/// <summary>
	/// Blocks another mana heal until the "healing" timer clears it, 16 s after that timer starts.
	/// </summary>
	public float healed;

	/// <summary>
	/// Lightning request. checkAttack drops it if the cooldown flag lightningOnce is still set.
	/// </summary>
	public float lightningAttack;
	/// <summary>
	/// Lightning cooldown, cleared 15.1 s after the cast finishes.
	/// </summary>
	public float lightningOnce;
	public float lightFight;
	/// <summary>
	/// Trigger for any bow attack. bowAttack2 to bowAttack8 choose a special shot, and checkAttack
	/// acts on them only while this is 1.
	/// </summary>
	public float bowAttack;
	public float bowAttack2;
	public float bowAttack3;
	public float bowAttack4;
	public float bowAttack5;
	public float bowAttack6;
	public float bowAttack7;
	public float bowAttack8;
	/// <summary>
	/// Trigger for any melee attack. meleeAttack2 to meleeAttack8 choose a special move, and the
	/// "meleeOnce" timer clears this trigger.
	/// </summary>
	public float meleeAttack;
	public float meleeAttack2;
	public float meleeAttack3;
	public float meleeAttack4;
	public float meleeAttack5;
	public float meleeAttack6;
	public float meleeAttack7;
	public float meleeAttack8;
	public float castFireBall;
	public float fireBallOnce;
	public float fireBallFight;
	public float castlifeDrain;
	public float lifeDrainOnce;
	public float lifeDrainFight;
	
	//Objects
	public GameObject transformArrow;
	/// <summary>
	/// Moved to y 10 on Random.Range(0, 100) &gt; 65 at death, which is 34 rolls out of 100.
	/// </summary>
	public GameObject diedAd;
	/// <summary>
	/// Projectile prefabs. Each spawned copy must carry an arrowMain component, because its
	/// damageAmount is set right after Instantiate.
	/// </summary>
	public Rigidbody arrowZ;
	public Rigidbody arrowZ2;
	public Rigidbody arrowZ3;
	public Rigidbody arrowZ4;
	public Rigidbody arrowZ5;
	public Rigidbody arrowZ6;
	public Rigidbody fireBall;
	public Rigidbody lifeDrain;
	public AudioClip getHittt;
	public AudioClip attackkk;
	public AudioClip Dieee;
	public AudioClip healll;
	public AudioClip lightningggg;
	public AudioClip goldSS;
	public AudioSource audioo;
	public Animation ani;

	/// <summary>
	/// Message line written by displayStatusText. statusText1 is shown along with it and hidden
	/// when the message is cleared.
	/// </summary>
	public GUIText statusText;
	public GUITexture statusText1;
	/// <summary>
	/// Used as a signal through its y position. At y &gt;= 1 a stone heal is pending; checkHealing
	/// applies it and moves the object back to y 0.
	/// </summary>
	public GameObject healingStone;
	public GUISkin guiSkinn;
	/// <summary>
	/// Shader put back on every child material by comeAlive; hasDied switches them all to
	/// ghostShader.
	/// </summary>
	public Shader oldshader;
	public Shader ghostShader;
	/// <summary>
	/// Its y position picks the movement animation in checkGrounded: 1 plays run, 0 plays walk, and
	/// any other value plays neither.
	/// </summary>
	public GameObject thisthing;

	public float jumpHt;
	/// <summary>
	/// Set by checkGrounded and by collisions. Jumping, the idle animations and position saving in
	/// saveAll depend on it.
	/// </summary>
	private bool isgrounded;
	/// <summary>
	/// Set to 1 when a hit lands and cleared by the "endhit" timer. While it is 1, further hits are
	/// ignored and checkAttack does nothing.
	/// </summary>
	private float gettingHit;
	/// <summary>
	/// Set to 1 when a jump starts; OnCollisionEnter clears it on the next contact and plays the
	/// land animation.
	/// </summary>
	private float jumping;
	/// <summary>
	/// Time after which the falling animation may play while airborne; 0 means no fall is pending.
	/// A jump sets it to now + 1, and leaving terrain sets it to now + 6.
	/// </summary>
	private float fallTime;
	/// <summary>
	/// Stops a second "combat" timer from starting while one is already running.
	/// </summary>
	private float checkedCE;
	private float doOneTime;
	private float doOnce1;
	/// <summary>
	/// Lock held for 1 s by comeAlive so a revive cannot run twice.
	/// </summary>
	private float justOnce;
	private GUITexture bloodEff;
	private float waiting;
	/// <summary>
	/// Collision and jump locks, each cleared by its own clearFlag case; most clear after 0.1 s and
	/// onlyOnce7 after 25 s. onlyOnce1 is shared by jumping and fall damage, and onlyOnce6 by
	/// revive and the Knighttele teleport.
	/// </summary>
	private float onlyOnce1, onlyOnce2, onlyOnce3, onlyOnce4, onlyOnce5, onlyOnce6, onlyOnce7;
	/// <summary>
	/// Limits the heal and lightning sounds in aParticle to one every 0.5 s.
	/// </summary>
	private float doitOnce;
	/// <summary>
	/// Vertical offset of the damage label. It rests at -50 and grows by 2 on each checkStats call
	/// while hurt is 1.
	/// </summary>
	private float targetPos1;
	/// <summary>
	/// Position recorded at the end of the previous checkGrounded call. Comparing against it is how
	/// walking, landing and falling are detected.
	/// </summary>
	private Vector3 old_pos;
	
	//abilities
	public selectionManager selectionScript;
	/// <summary>
	/// Current target. Its tag decides the outcome of an action: "npc" can be hit, while "Player"
	/// and "quest" are refused.
	/// </summary>
	public Transform selectedTarget;
	/// <summary>
	/// Added to the top of the melee damage range. Each successful "strength" skill roll adds 0.1;
	/// archeryAbility does the same for arrows.
	/// </summary>
	public float meleeAbility;
	public float archeryAbility;
	/// <summary>
	/// Parent for the hand effects (lightningParticle2, healParticle2, fireBall2 and lifeDrain2) in
	/// aParticle.
	/// </summary>
	public GameObject rightHand;
	/// <summary>
	/// Kept at y -5 while alive and moved to (.50, .75, 0) while dead by Update.
	/// </summary>
	public Transform diedButtonAd;
	/// <summary>
	/// While the player is dead, Update revives the player once this object's y reaches 1, then
	/// moves it back to y 0.
	/// </summary>
	public GameObject adsShow;

	//start, sets up saved stats
	public virtual void Start()
	{
		// Later code reads Camera.main (for bow aim and for the OnGUI damage label), so an object
		// named MainCamera is given that tag if no camera has it.
		if (Camera.main == null)
		GameObject.Find("MainCamera").tag = "MainCamera";
		rightHand = GameObject.Find("rightHandPoint");
		// PlayerPrefs.GetFloat returns 0 for a missing key, so each "== 0" check writes a default
		// for the stat and then reads it back. A stored 0 is treated the same as a missing key:
		// for example, a strength saved as 0 loads as 5.
		if (PlayerPrefs.GetFloat("killCount") == 0) // made it first
		PlayerPrefs.SetFloat("killCount", 0);
		
		killcount = PlayerPrefs.GetFloat("killCount");
		// bloodEffect must exist in the scene; gethit enables it and the "endhit" timer disables
		// it.
		bloodEff = GameObject.Find("bloodEffect").GetComponent< GUITexture >();
		audioo = (AudioSource)GetComponent(typeof(AudioSource));
		
		if (PlayerPrefs.GetFloat("playerSex") == 0) // made it first
		PlayerPrefs.SetFloat("playerSex", 0);
		male = PlayerPrefs.GetFloat("playerSex");
		
		if (PlayerPrefs.GetFloat("playermeleeAbility") == 0) // made it first
		PlayerPrefs.SetFloat("playermeleeAbility", 0);
		meleeAbility = PlayerPrefs.GetFloat("playermeleeAbility");
		if (PlayerPrefs.GetFloat("playerarcheryAbility") == 0) // made it first
		PlayerPrefs.SetFloat("playerarcheryAbility", 0);
		archeryAbility = PlayerPrefs.GetFloat("playerarcheryAbility");
		
		if (PlayerPrefs.GetFloat("playerSex") == 0) // made it first
		PlayerPrefs.SetFloat("playerSex", 0);
		male = PlayerPrefs.GetFloat("playerSex");
		
		if (PlayerPrefs.GetFloat("playerStrength") == 0) // made it first
		PlayerPrefs.SetFloat("playerStrength", 5);
		strength = PlayerPrefs.GetFloat("playerStrength");

		if (PlayerPrefs.GetFloat("playerWisdom") == 0) // made it first
		PlayerPrefs.SetFloat("playerWisdom", 5);
		wisdom = PlayerPrefs.GetFloat("playerWisdom");

		if (PlayerPrefs.GetFloat("playerFocus") == 0) // made it first
		PlayerPrefs.SetFloat("playerFocus", 5);
		focus = PlayerPrefs.GetFloat("playerFocus");

		if (PlayerPrefs.GetFloat("playerResist") == 0) // made it first
		PlayerPrefs.SetFloat("playerResist", 5);
		resist = PlayerPrefs.GetFloat("playerResist");

		if (PlayerPrefs.GetFloat("playerLuck") == 0) // made it first
		PlayerPrefs.SetFloat("playerLuck", 3);
		luck = PlayerPrefs.GetFloat("playerLuck");

		if (PlayerPrefs.GetFloat("PlayerGold") == 0) // made it first
		PlayerPrefs.SetFloat("PlayerGold", 0);
		gold = PlayerPrefs.GetFloat("PlayerGold");

		// A new save starts at level 1 with expCur 15 and exptoGo 150, the same 15 that a level-up
		// resets expCur to.
		if (PlayerPrefs.GetFloat("PlayerLevel") == 0) // made it first
		PlayerPrefs.SetFloat("PlayerLevel", 1);
		levelDisplayed = PlayerPrefs.GetFloat("PlayerLevel");

		if (PlayerPrefs.GetFloat("expCur") == 0) // made it first
		PlayerPrefs.SetFloat("expCur", 15);
		expCur = PlayerPrefs.GetFloat("expCur");

		if (PlayerPrefs.GetFloat("exptoGo") == 0) // made it first
		PlayerPrefs.SetFloat("exptoGo", 150);
		exptoGo = PlayerPrefs.GetFloat("exptoGo");

		if (PlayerPrefs.GetFloat("Pregen") == 0) // made it first
		PlayerPrefs.SetFloat("Pregen", 0);
		regen = PlayerPrefs.GetFloat("Pregen");

		if (PlayerPrefs.GetFloat("playerSkillPoint") == 0) // made it first
		PlayerPrefs.SetFloat("playerSkillPoint", 0);
		skillPoints = PlayerPrefs.GetFloat("playerSkillPoint");

		// hasDied saves statusHPCur as 0, so after a reload while dead this check restores it to
		// 100. The replayed hasDied further below then sets it back to 0.
		if (PlayerPrefs.GetFloat("statusMaxHP") == 0) // made it first
		PlayerPrefs.SetFloat("statusMaxHP", 100);
		if (PlayerPrefs.GetFloat("statusHPCur") == 0) // made it first
		PlayerPrefs.SetFloat("statusHPCur", 100);
		statusMaxHP = PlayerPrefs.GetFloat("statusMaxHP");
		statusHP = PlayerPrefs.GetFloat("statusHPCur");

		if (PlayerPrefs.GetFloat("statusMaxDex") == 0) // made it first
		PlayerPrefs.SetFloat("statusMaxDex", 100);
		if (PlayerPrefs.GetFloat("statusDexCur") == 0) // made it first
		PlayerPrefs.SetFloat("statusDexCur", 100);
		statusMaxDex = PlayerPrefs.GetFloat("statusMaxDex");
		statusDex = PlayerPrefs.GetFloat("statusDexCur");

		if (PlayerPrefs.GetFloat("statusMaxMana") == 0) // made it first
		PlayerPrefs.SetFloat("statusMaxMana", 100);
		if (PlayerPrefs.GetFloat("statusManaCur") == 0) // made it first
		PlayerPrefs.SetFloat("statusManaCur", 100);
		statusMaxMana = PlayerPrefs.GetFloat("statusMaxMana");
		statusMana = PlayerPrefs.GetFloat("statusManaCur");

		if (PlayerPrefs.GetFloat("dead") == 0) // made it first
		PlayerPrefs.SetFloat("dead", 0);
		died = PlayerPrefs.GetFloat("dead");
		// A saved death is replayed on load, which runs hasDied again: the dead state and a corpse
		// come back (the level load removed the old one), but the gold drop is not repeated.
		if (died == 1)
		StartCoroutine(hasDied());
		
		// On first run, the current level name is saved so the check below treats this level as
		// the saved one.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("playerWorldz"))) // made it first
		PlayerPrefs.SetString("playerWorldz", Application.loadedLevelName);
		// old_pos is taken before the 2-unit lift, so the first checkGrounded sees only a change
		// in y, which does not count as walking.
		old_pos = transform.position;
		Vector3 lifted = transform.position;
		lifted.y += 2;
		transform.position = lifted;
		//position saving with worlds
		if (!string.IsNullOrEmpty(PlayerPrefs.GetString("playerWorldz")))
		if (PlayerPrefs.GetString("playerWorldz") != Application.loadedLevelName)
		{
			PlayerPrefs.SetString("playerWorldz", Application.loadedLevelName);
			PlayerPrefs.SetFloat("playerX", -14);
			PlayerPrefs.SetFloat("playerY", 7);
			PlayerPrefs.SetFloat("playerZ", -37);
		}else
		if (PlayerPrefs.GetString("playerWorldz") == Application.loadedLevelName)
                if (PlayerPrefs.GetFloat("playerX") != 0)
                {
                	Vector3 pos = transform.position;
					pos.x = PlayerPrefs.GetFloat("playerX");
					transform.position = pos;
                	Vector3 pos1 = transform.position;
					pos1.y = PlayerPrefs.GetFloat("playerY");
					transform.position = pos1;
                	Vector3 pos2 = transform.position;
					pos2.z = PlayerPrefs.GetFloat("playerZ");
					transform.position = pos2;
                }
	}
	
	//main update function
	public virtual void Update()
	{
		// Update starts checkStats and checkAttack as new coroutines every frame. Any step that
		// must not repeat relies on the once-flags, which clearFlag clears after a delay.
		CheckforIdle();
		StartCoroutine(checkStats());
		StartCoroutine(checkAttack());
		checkGrounded();
		
		// The death button is parked at y -5 while alive and shown at y .75 while dead; checking
		// the current y first avoids reassigning the position every frame.
		if (died == 0)
		if (diedButtonAd.position.y != -5){
			Vector3 buttonPos = diedButtonAd.position;
			buttonPos.y = -5;
			diedButtonAd.position = buttonPos;
		}
		
		if (died == 1) {
			if (diedButtonAd.position.y != .75f)
			diedButtonAd.position = new Vector3(.50f,.75f,0);
			if (adsShow.transform.position.y >= 1){
				StartCoroutine(comeAlive());
				Vector3 adsPos = adsShow.transform.position;
				adsPos.y = 0;
				adsShow.transform.position = adsPos;
			}
		}
		// Ranged casters turn to face a target within 95 units while standing still. Zeroing the
		// quaternion's x and z components keeps only the turn about the vertical axis, so the body
		// stays upright.
		if(selectedTarget != null)
		if (walking == 0){
			float curDistance = Vector3.Distance(selectedTarget.transform.position, transform.position);
			if (curDistance < 95)
			if (bowAttack == 1 || castFireBall == 1 || castlifeDrain == 1)
			if (meleeAttack == 0){
				Quaternion rotation = Quaternion.LookRotation( selectedTarget.transform.position - transform.position );
				transform.rotation = rotation;
				Quaternion rotation1 = transform.rotation;
				rotation1.x = 0;
				transform.rotation = rotation1;
				Quaternion rotation2 = transform.rotation;
				rotation2.z = 0;
				transform.rotation = rotation2;
			}
		}
	}

	/// <summary>
	/// Works out walking, grounded and falling by comparing the current position with old_pos from
	/// the previous frame, then stores the current position for the next call.
	/// </summary>
	public virtual void checkGrounded()
	{
		// Horizontal movement, along x or z, counts as walking here.
		if (old_pos.x > transform.position.x || old_pos.x < transform.position.x || old_pos.z > transform.position.z || old_pos.z < transform.position.z)
		{
			// Any such movement during melee, bow or cantWalk is undone by snapping back to old_pos.
			// This keeps attack animations in place.
			if (cantWalk == 1 || meleeAttack == 1 || bowAttack == 1){
				transform.position = old_pos;
				walking = 0;
				return;
			}else{
				// Moving cancels a pending bow shot.
				bowAttack = 0;
				walking = 1;
				// The run or walk animation starts only when no attack, landing, heal, lightning
				// or jump animation is in progress, so movement does not cut those off.
				if (!ani.IsPlaying("run"))
				if (!ani.IsPlaying("attack"))
				if (!ani.IsPlaying("attack2"))
				if (!ani.IsPlaying("attack3"))
				if (!ani.IsPlaying("land"))
				if (healer == 0)
				if (lightFight == 0)
				if (jumping == 0){
					if (thisthing.transform.position.y == 1)
					AnimationPlay("run");
					if (thisthing.transform.position.y == 0)
					AnimationPlay("walk");
				}
			}
		}
		// No change on any axis means standing still and grounded.
		if (old_pos == transform.position){
			walking = 0;
			isgrounded = true;
		}
		if (old_pos.y == transform.position.y)
		if (jumping == 0)
		isgrounded = true;
		// Moving downward outside melee marks the player as airborne. The falling animation waits
		// until fallTime has passed and stays off while fallTime is 0.
		if (old_pos.y > transform.position.y){
			if (meleeAttack == 0){
				isgrounded = false;
				if (fallTime < Time.time)
				if (fallTime != 0)
				if (!ani.IsPlaying("falling"))
				AnimationPlay("falling");
			}
		}
		old_pos = transform.position;
	}
	
	public virtual void OnGUI()
	{
		// Returning on every event except Repaint means the clamping and the hasDied call below
		// run once per repaint and not once for each layout or input event.
		if (Event.current.type != EventType.Repaint) return;
	
		GUI.skin = guiSkinn;
		// Colour thresholds for the attack bar: with focus 5, a value below 1.25 is green, between
		// 1.25 and about 3.57 yellow, and above that red.
		if (statusAttack > focus / 1.4f)
		GUI.color = Color.red;
		
		if (statusAttack < focus / 1.4f)
		if (statusAttack > focus / 4)
		GUI.color = Color.yellow;

		if (statusAttack < focus / 4)
		GUI.color = Color.green;

		// Clamping happens after the colour is chosen, so a value above focus still draws red on
		// this repaint.
		if (statusAttack > focus)
		statusAttack = focus;
		if (statusAttack < 0)
		statusAttack = 0;
		
		// These scrollbars act as gauges. The value stays at 0 and the thumb size is the stat, so
		// the thumb fills the stat's share of the range, for example expCur 75 of exptoGo 150
		// fills half the bar.
		GUI.VerticalScrollbar(new Rect(Screen.width / 1.015f, Screen.height / 2, 2, 150), 0f, Mathf.Round(statusAttack), focus, 0f);
		GUI.color = Color.green;
		GUI.HorizontalScrollbar(new Rect(Screen.width / 1.5f, Screen.height / 1.02f, 150, 2), 0f, expCur, 0f, exptoGo);
		//health
		if (statusHP > statusMaxHP / 2)
		GUI.color = Color.green;
		
		// A value exactly on a threshold matches none of these tests and keeps the previous
		// colour. With max HP 100 and HP exactly 50, the bar stays green from the exp bar above.
		if (statusHP < statusMaxHP / 2)
		if (statusHP > statusMaxHP / 3)
		GUI.color = Color.yellow;

		if (statusHP < statusMaxHP / 3)
		GUI.color = Color.red;

		if (statusHP > statusMaxHP)
		statusHP = statusMaxHP;
		// HP below zero while alive triggers death from OnGUI too; checkStats runs the same check
		// with <= 0.
		if (statusHP < 0)
		if (died == 0){
			statusHP = 0;
			StartCoroutine(hasDied());
		}
		
		GUI.HorizontalScrollbar(new Rect(Screen.width / 45, Screen.height / 10, 150, 2), 0f, Mathf.Round(statusHP), 0f, statusMaxHP);
		//dex
		if (statusDex > statusMaxDex / 2)
		GUI.color = Color.yellow;

		// Dex is yellow above half and red below half; at exactly half it keeps the colour left by
		// the health bar.
		if (statusDex < statusMaxDex / 2)
		GUI.color = Color.red;

		if (statusDex > statusMaxDex)
		statusDex = statusMaxDex;
		if (statusDex < 0)
		statusDex = 0;
		
		GUI.HorizontalScrollbar(new Rect(Screen.width / 45, Screen.height / 7.9f, 150, 2), 0f, Mathf.Round(statusDex), 0f, statusMaxDex);
		//mana
		if (statusMana > statusMaxMana / 2)
		GUI.color = Color.blue;

		if (statusMana < statusMaxMana / 2)
		GUI.color = Color.red;

		if (statusMana > statusMaxMana)
		statusMana = statusMaxMana;
		if (statusMana < 0)
		statusMana = 0;
		
		GUI.HorizontalScrollbar(new Rect(Screen.width / 45, Screen.height / 6.4f, 150, 2), 0f, Mathf.Round(statusMana), 0f, statusMaxMana);
		// GUI coordinates run downward, so the screen y is flipped. With targetPos1 at -50 the
		// label starts 30 pixels below the player's screen point and rises 2 pixels on each
		// checkStats call.
		if (hurt == 1) {
		GUI.skin.label.fontSize = 25;
		GUI.color = Color.red;
		
		Vector3 worldPos = Camera.main.WorldToScreenPoint(transform.position);
        GUI.Label(new Rect(worldPos.x, Screen.height - worldPos.y - targetPos1 - 20, 300f, 300f), "-" + Mathf.Round(damageAmo));
		}
	}
	
	/// <summary>
	/// Started from Update every frame. Each call handles at most one of lightning, melee or bow,
	/// in that order, and also starts the fireball and life-drain checks. Nothing here runs while
	/// gettingHit is 1.
	/// </summary>
	public virtual IEnumerator checkAttack()
	{
		if (gettingHit == 0){
			if(selectedTarget != null)
			if (walking == 0){
				float curDistance = Vector3.Distance(selectedTarget.transform.position, transform.position);
				Quaternion rotation;
				// Melee turns the player to face a target within 9 units, unless a bow shot is
				// pending.
				if (curDistance < 9)
				if (bowAttack == 0)
				if (meleeAttack == 1){
					rotation = Quaternion.LookRotation( selectedTarget.transform.position - transform.position );
					transform.rotation = rotation;
					Quaternion rotation1 = transform.rotation;
					rotation1.x = 0;
					transform.rotation = rotation1;
					Quaternion rotation2 = transform.rotation;
					rotation2.z = 0;
					transform.rotation = rotation2;
				}
				if (curDistance < 95)
				if (bowAttack == 1 || castFireBall == 1 || castlifeDrain == 1)
				if (meleeAttack == 0){
					rotation = Quaternion.LookRotation( selectedTarget.transform.position - transform.position );
					transform.rotation = rotation;
					Quaternion rotation1 = transform.rotation;
					rotation1.x = 0;
					transform.rotation = rotation1;
					Quaternion rotation2 = transform.rotation;
					rotation2.z = 0;
					transform.rotation = rotation2;
				}
			}
			StartCoroutine(checkFireBall());
			StartCoroutine(checklifeDrain());
			// Writes the kill count on each call.
			PlayerPrefs.SetFloat("killCount", killcount);
			float attackEffect;
			
			if (lightningAttack == 1){
				// The mana check happens before the cooldown check, so with under 25 mana the
				// request is dropped with a message whether or not lightning is cooling down.
				if (statusMana < 25)
				{
					lightningAttack = 0;
					StartCoroutine(displayStatusText("Not enough mana!"));
					yield break;
				}
				
				// A request made during the cooldown is discarded instead of waiting.
				if (lightningOnce != 0)
				lightningAttack = 0;
				// The cast takes 4 s, and the hit lands 0.5 s after that. Mana is spent only when
				// the target is an npc, so casting at nothing or at a refused target costs no
				// mana.
				if (lightningOnce == 0){
					lightningOnce = 1;
				if (!ani.IsPlaying("casting"))
				 AnimationPlay("casting");
				aParticle("lightningParticle2");
				yield return new WaitForSeconds(4);
				lightningAttack = 0;
				if (selectedTarget != null)
				if (selectedTarget.gameObject.tag == "Player" || selectedTarget.gameObject.tag == "quest"){
					StartCoroutine(displayStatusText("I probably shouldnt do that."));
				}else
				if (selectedTarget.gameObject.tag == "npc"){
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("resist");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					yield return new WaitForSeconds(0.5f);
					aParticle("lightningParticle");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					lightFight = 1;
					statusMana -= 25;
					statusAttack += 5;
					audioo.PlayOneShot(attackkk);
					// With wisdom 5, the damage roll is Random.Range(1.25, 6), rounded.
					// meleeAttacked2 then applies it to every npc within 5 units of the target.
					attackEffect = Mathf.Round(UnityEngine.Random.Range(wisdom / 4, wisdom * 1.2f));
					meleeAttacked2(5, attackEffect);
				}
				if (selectedTarget == null)
				StartCoroutine(displayStatusText("No one selected."));
				// The cooldown timer is started whether the cast hit, was refused or had no
				// target.
				StartCoroutine(clearFlag("lightningOnce"));
				}
			}else
			if (meleeAttack == 1){
				cantWalk = 1;
				// The dex threshold is statusMaxDex / 52, about 1.92 when the maximum is 100. The
				// same figure is the lowest dex cost of a swing.
				if (statusDex < statusMaxDex / 52){
					StartCoroutine(displayStatusText("Not enough dex!"));
					meleeAttack = 0;
					yield break;
				}
				// The basic swing runs only when no special move (meleeAttack3 to meleeAttack8) is
				// pending.
				if (meleeOnce == 0)
				if (meleeAttack3 == 0)
				if (meleeAttack4 == 0)
				if (meleeAttack5 == 0)
				if (meleeAttack6 == 0)
				if (meleeAttack7 == 0)
				if (meleeAttack8 == 0){
					// meleeAttack2 adds a free extra hit 0.4 s before the basic swing, costing 25
					// attack meter, so that request strikes twice.
					if (meleeAttack2 == 1){
						meleeAttack2 = 0;
						meleeOnce = 1;
						statusAttack -= 25;
						attackEffect = UnityEngine.Random.Range(strength / 4, strength + meleeAbility);
						meleeAttacked(1, attackEffect);
						audioo.PlayOneShot(attackkk);
						if (!ani.IsPlaying("attack2"))
						AnimationPlay("attack2");
						yield return new WaitForSeconds(0.4f);
					}
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					// The dex cost ranges from statusMaxDex / 52 to statusMaxDex / 14, about 1.92
					// to 7.14 for a maximum of 100.
					statusDex -= Random.Range(statusMaxDex / 52, statusMaxDex / 14);
					statusAttack += 5;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 4, strength + meleeAbility);
					meleeAttacked(1, attackEffect);
					// randRange is 0 to 49. A roll of exactly 25 passes both tests, and because
					// the second Play replaces the first, it ends on attack2.
					int randRange = Random.Range(0, 50);
					if (randRange <= 25 && randRange >= 0)
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					if (randRange <= 50 && randRange >= 25)
					if (!ani.IsPlaying("attack2"))
					AnimationPlay("attack2");
					// This timer clears both meleeAttack and meleeOnce after 0.5 s, which ends the
					// melee request.
					StartCoroutine(clearFlag("meleeOnce"));
				}
				// Each special move clears its own flag and sets meleeOnce, so only the first
				// pending move in this order runs per request. Special moves cost attack meter
				// instead of dex.
				if (meleeAttack3 == 1 && meleeOnce == 0){
					meleeAttack3 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					statusAttack -= 50;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 2, strength + meleeAbility);
					meleeAttacked(1, attackEffect);
					if (!ani.IsPlaying("attack3"))
					AnimationPlay("attack3");
					StartCoroutine(clearFlag("meleeOnce"));
				}
				// Uses the single-target hit, so the radius argument of 2 has no effect on reach;
				// the higher damage ceiling of strength * 1.2 is the difference from the previous
				// move.
				if (meleeAttack4 == 1 && meleeOnce == 0){
					meleeAttack4 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					statusAttack -= 50;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 2, strength * 1.2f + meleeAbility);
					meleeAttacked(2, attackEffect);
					if (!ani.IsPlaying("attack3"))
					AnimationPlay("attack3");
					StartCoroutine(clearFlag("meleeOnce"));
				}
				// Routes the damage through the target's gethit3 coroutine, with a reach of 7
				// units.
				if (meleeAttack5 == 1 && meleeOnce == 0){
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					meleeAttack5 = 0;
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					statusAttack -= 50;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 2, strength + meleeAbility);
					meleeAttacked3(2, attackEffect);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					StartCoroutine(clearFlag("meleeOnce"));
				}
				// Deals no damage through this call; meleeAttacked4 only sets cantWalk on npcs
				// within 1 unit.
				if (meleeAttack6 == 1 && meleeOnce == 0){
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					meleeAttack6 = 0;
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					statusAttack -= 75;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 2, strength * 1.4f + meleeAbility);
					meleeAttacked4(1, attackEffect);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					StartCoroutine(clearFlag("meleeOnce"));
				}
				// Sets confused on npcs within 2 units; the rolled damage is not applied by this
				// call.
				if (meleeAttack7 == 1 && meleeOnce == 0){
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					meleeAttack7 = 0;
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					statusAttack -= 75;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 2, strength * 1.8f + meleeAbility);
					meleeAttacked5(2, attackEffect);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					StartCoroutine(clearFlag("meleeOnce"));
				}
				// Hits the target and heals the player by the same rolled amount, strength / 2 to
				// strength * 2 + meleeAbility.
				if (meleeAttack8 == 1 && meleeOnce == 0){
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("strength");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					meleeAttack8 = 0;
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					meleeOnce = 1;
					statusAttack -= 75;
					audioo.PlayOneShot(attackkk);
					attackEffect = UnityEngine.Random.Range(strength / 2, strength * 2 + meleeAbility);
					meleeAttacked(1, attackEffect);
					aParticle("healParticle");
					StartCoroutine(displayStatusText("+ " + attackEffect + " health"));
					statusHP += attackEffect;
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					StartCoroutine(clearFlag("meleeOnce"));
				}
			}else
			if (bowAttack == 1){
				if (statusDex < statusMaxDex / 52){
					StartCoroutine(displayStatusText("Not enough dex!"));
					bowAttack = 0;
					yield break;
				}
				bowAttack = 0;
				Quaternion targetArrow2;
				// Each special shot clears its flag and ends the coroutine, so only the first
				// pending one in order fires. If none is pending, the basic shot at the bottom
				// fires.
				if (bowOnce == 0){
				if (bowAttack2 == 1){
					bowAttack2 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("archery");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					bowOnce = 1;
					statusAttack -= 25;
					audioo.PlayOneShot(attackkk);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					targetArrow2 = transformArrow.transform.rotation;
					// The shot's pitch is the camera pitch minus 60 degrees. With the camera at 20
					// degrees the arrow pitch is -40, which tilts it upward.
					float add = Camera.main.transform.eulerAngles.x - 60;
					Vector3 angles = targetArrow2.eulerAngles;
					angles.x = add;
					targetArrow2.eulerAngles = angles;
					Rigidbody arrowClone1 = (Rigidbody) Instantiate(arrowZ2, transformArrow.transform.position, targetArrow2);
					arrowClone1.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength + archeryAbility);
					arrowClone1.AddForce(arrowClone1.transform.forward * 9000);
					StartCoroutine(clearFlag("bowOnce"));
					yield break;
				}
				if (bowAttack3 == 1){
					bowAttack3 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("archery");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					bowOnce = 1;
					statusAttack -= 50;
					audioo.PlayOneShot(attackkk);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					targetArrow2 = transformArrow.transform.rotation;
					float add = Camera.main.transform.eulerAngles.x - 60;
					Vector3 angles = targetArrow2.eulerAngles;
					angles.x = add;
					targetArrow2.eulerAngles = angles;
					Rigidbody arrowClone2 = (Rigidbody) Instantiate(arrowZ3, transformArrow.transform.position, targetArrow2);
					arrowClone2.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength + archeryAbility);
					arrowClone2.AddForce(arrowClone2.transform.forward * 9000);
					StartCoroutine(clearFlag("bowOnce"));
					yield break;
				}
				// The four-arrow volley runs in its own coroutine because it waits between shots.
				if (bowAttack4 == 1){
					bowAttack4 = 0;
					StartCoroutine(bowAttack4Use());
					yield break;
				}
				if (bowAttack5 == 1){
					bowAttack5 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("archery");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					bowOnce = 1;
					statusAttack -= 50;
					audioo.PlayOneShot(attackkk);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					targetArrow2 = transformArrow.transform.rotation;
					float add = Camera.main.transform.eulerAngles.x - 60;
					Vector3 angles = targetArrow2.eulerAngles;
					angles.x = add;
					targetArrow2.eulerAngles = angles;
					Rigidbody arrowClone5 = (Rigidbody) Instantiate(arrowZ, transformArrow.transform.position, targetArrow2);
					arrowClone5.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength * 1.2f + archeryAbility);
					arrowClone5.AddForce(arrowClone5.transform.forward * 50000);
					StartCoroutine(clearFlag("bowOnce"));
					yield break;
				}
				if (bowAttack6 == 1){
					bowAttack6 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("archery");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					bowOnce = 1;
					statusAttack -= 75;
					audioo.PlayOneShot(attackkk);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					targetArrow2 = transformArrow.transform.rotation;
					float add = Camera.main.transform.eulerAngles.x - 60;
					Vector3 angles = targetArrow2.eulerAngles;
					angles.x = add;
					targetArrow2.eulerAngles = angles;
					Rigidbody arrowClone6 = (Rigidbody) Instantiate(arrowZ6, transformArrow.transform.position, targetArrow2);
					arrowClone6.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength * 1.4f + archeryAbility);
					arrowClone6.AddForce(arrowClone6.transform.forward * 50000);
					StartCoroutine(clearFlag("bowOnce"));
					yield break;
				}
				if (bowAttack7 == 1){
					bowAttack7 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("archery");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					bowOnce = 1;
					statusAttack -= 75;
					audioo.PlayOneShot(attackkk);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					targetArrow2 = transformArrow.transform.rotation;
					float add = Camera.main.transform.eulerAngles.x - 60;
					Vector3 angles = targetArrow2.eulerAngles;
					angles.x = add;
					targetArrow2.eulerAngles = angles;
					Rigidbody arrowClone111 = (Rigidbody) Instantiate(arrowZ4, transformArrow.transform.position, targetArrow2);
					arrowClone111.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength * 1.5f + archeryAbility);
					arrowClone111.AddForce(arrowClone111.transform.forward * 50000);
					StartCoroutine(clearFlag("bowOnce"));
					yield break;
				}
				if (bowAttack8 == 1){
					bowAttack8 = 0;
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("archery");
					if (UnityEngine.Random.Range(0, 1000) < luck)
					gainSkill("focus");
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					bowOnce = 1;
					statusAttack -= 75;
					audioo.PlayOneShot(attackkk);
					if (!ani.IsPlaying("attack"))
					AnimationPlay("attack");
					targetArrow2 = transformArrow.transform.rotation;
					float add = Camera.main.transform.eulerAngles.x - 60;
					Vector3 angles = targetArrow2.eulerAngles;
					angles.x = add;
					targetArrow2.eulerAngles = angles;
					Rigidbody arrowClone1111 = (Rigidbody) Instantiate(arrowZ5, transformArrow.transform.position, targetArrow2);
					arrowClone1111.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength * 2 + archeryAbility);
					arrowClone1111.AddForce(arrowClone1111.transform.forward * 50000);
					StartCoroutine(clearFlag("bowOnce"));
					yield break;
				}
				// The basic shot costs dex and adds 5 to the attack meter, like the basic melee
				// swing.
				if (UnityEngine.Random.Range(0, 1000) < luck)
				gainSkill("archery");
				if (UnityEngine.Random.Range(0, 1000) < luck)
				gainSkill("focus");
				expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
				bowOnce = 1;
				statusDex -= Random.Range(statusMaxDex / 52, statusMaxDex / 14);
				statusAttack += 5;
				audioo.PlayOneShot(attackkk);
				if (!ani.IsPlaying("attack"))
				AnimationPlay("attack");
				useArrow();
				StartCoroutine(clearFlag("bowOnce"));
				}
			}
		}
	}
	
	/// <summary>
	/// Sets confused to 1 on every npc-tagged collider within radius of the player. The damage
	/// argument is not applied here.
	/// </summary>
	public virtual void meleeAttacked5(float radius, float damage)
	{
		foreach(Collider other in Physics.OverlapSphere(transform.position,radius)){
			if (other.tag == "npc")
			other.GetComponent< enemyMain >().confused = 1;
		}
	}

	
	/// <summary>
	/// Sets cantWalk to 1 on every npc-tagged collider within radius of the player.
	/// </summary>
	public virtual void meleeAttacked4(float radius, float damage)
	{
		foreach(Collider other in Physics.OverlapSphere(transform.position,radius)){
			if (other.tag == "npc")
			other.GetComponent< enemyMain >().cantWalk = 1;
		}
	}
	
	public virtual void meleeAttacked3(float radius, float damage)
	{
		// Starts gethit3 on the selected npc if it is under 7 units away and the player is alive.
		if(selectedTarget != null){
			float distance = Vector3.Distance(selectedTarget.position, transform.position);
			if (distance < 7)
			if (died == 0)
			if (selectedTarget.tag == "npc")
			StartCoroutine(selectedTarget.GetComponent< enemyMain >().gethit3(damage));
		}
	}
	
	public virtual void meleeAttacked2(float radius, float damage)
	{
		// Area hit centred on the selected target, not on the player. Each npc within radius is
		// damaged and gets a "break" effect attached at its origin.
		if(selectedTarget != null){
		foreach(Collider other in Physics.OverlapSphere(selectedTarget.transform.position, radius)){
			if (other.tag == "npc"){
				other.GetComponent< enemyMain >().gethit(damage);
				Transform emitterObj = Instantiate(Resources.Load("particles/" + "break", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero)) as Transform;
				emitterObj.transform.parent = other.transform;
				
				emitterObj.transform.localPosition = Vector3.zero;
				}
			
			}
		}
	}
	
	public virtual void meleeAttacked(float radius, float damage)
	{
		if(selectedTarget != null){
			// Single-target hit, with a fixed reach of under 3 units from the selected target.
			float distance = Vector3.Distance(selectedTarget.position, transform.position);
			if (distance < 3)
			if (died == 0)
			if (selectedTarget.tag == "npc")
			selectedTarget.GetComponent< enemyMain >().gethit(damage);
		}
	}
	
	/// <summary>
	/// Applies an incoming hit. The resist roll can cancel it, and otherwise the damage lands after
	/// a 0.1 s delay with sound, animation, a particle and the blood overlay.
	/// </summary>
	public virtual IEnumerator gethit(float effectAmount, string attackParticle)
	{
		damageAmo = effectAmount;
		// A hit that arrives while gettingHit is set is ignored completely. This gives about 0.3 s
		// of immunity from the moment a hit lands: a 0.1 s delay plus the 0.2 s endhit wait.
		if (gettingHit == 0){
			// Resist chance is resist in 1000 per hit, so the default of 5 resists 0.5 percent of
			// hits. A resisted hit does not set gettingHit.
			if (UnityEngine.Random.Range(0, 1000) < resist){
				StartCoroutine(displayStatusText("Resisted!"));
				if (!ani.IsPlaying("gethit"))
					AnimationPlay("gethit");
				aParticle("dodgeParticle");
				yield break;
			}
			if (UnityEngine.Random.Range(0, 1000) < luck)
			gainSkill("resist");
			if (UnityEngine.Random.Range(0, 1000) < luck)
			gainSkill("focus");
			gettingHit = 1;
				yield return new WaitForSeconds(0.1f);
			audioo.PlayOneShot(getHittt);
			if (!ani.IsPlaying("gethit"))
			AnimationPlay("gethit");
			// Damage is rounded before it is subtracted. Going below zero is handled by the death
			// checks in checkStats and OnGUI.
			statusHP -= Mathf.Round(effectAmount);
			hurt = 1;
			StartCoroutine(clearFlag("endhurt"));
			// Taking a hit also earns experience.
			expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
			aParticle(attackParticle);
			bloodEff.enabled = true;
			StartCoroutine(clearFlag("endhit"));
		}
		
	}
	
	//check if player does not move
	public virtual void CheckforIdle()
	{
		// A dead player is held in combat mode, so the combatmode pose is the one picked while
		// dead.
		if (died == 1)
		combatt = 1;
		if (fallTime < Time.time)
		if (fallTime != 0)
		if (isgrounded == false)
		if (!ani.IsPlaying("falling"))
		AnimationPlay("falling");
		// The idle or combat pose plays only when every action flag is clear and no attack,
		// casting, landing or death animation is playing, so the pose never interrupts those.
		if (combatt == 0)
		if (jumping == 0)
		if (walking == 0)
		if (!ani.IsPlaying("idle"))
		if (!ani.IsPlaying("die"))
		if (!ani.IsPlaying("attack"))
		if (!ani.IsPlaying("attack2"))
		if (!ani.IsPlaying("attack3"))
		if (!ani.IsPlaying("casting"))
		if (!ani.IsPlaying("land"))
		if (isgrounded)
		if (gettingHit == 0)
		if (bowAttack == 0)
		if (meleeAttack == 0)
		if (healer == 0)
		if (lightningAttack == 0)
		if (castFireBall == 0)
		if (castlifeDrain == 0)
		if (meleeOnce == 0)
		if (bowOnce == 0)
			AnimationPlay("idle");
		if (combatt == 1)
		if (jumping == 0)
		if (walking == 0)
		if (!ani.IsPlaying("combatmode"))
		if (!ani.IsPlaying("die"))
		if (!ani.IsPlaying("attack"))
		if (!ani.IsPlaying("attack2"))
		if (!ani.IsPlaying("attack3"))
		if (!ani.IsPlaying("casting"))
		if (!ani.IsPlaying("land"))
		if (isgrounded)
		if (gettingHit == 0)
		if (bowAttack == 0)
		if (meleeAttack == 0)
		if (healer == 0)
		if (lightningAttack == 0)
		if (castFireBall == 0)
		if (castlifeDrain == 0)
		if (meleeOnce == 0)
		if (bowOnce == 0)
			AnimationPlay("combatmode");
		
	}
	
	//check health and stuff
	public virtual IEnumerator checkStats()
	{
		// doOnce1 blocks a second level-up for 5 s. Resetting expCur to 15 also makes the
		// condition false on the next frame.
		if (expCur > exptoGo)
		if (doOnce1 == 0){
			doOnce1 = 1;
			aParticle("healParticle");
			levelDisplayed += 1;
			StartCoroutine(displayStatusText("You are now level " + levelDisplayed + "!!" + "  +3 skill points!!"));
			expCur = 15;
			statusHP = statusMaxHP;
			statusDex = statusMaxDex;
			statusMana = statusMaxMana;
			exptoGo += Mathf.Round(exptoGo * 0.7f);
			skillPoints += 3;
			// The new level is saved at once, along with the position if the player is grounded.
			saveAll();
			StartCoroutine(clearFlag("doOnce1"));
		}
		//jumping
		if (jump == 1)
		if (jumping == 0 && isgrounded){
			if (onlyOnce1 == 0){
				if (statusDex < statusMaxDex / 52){
					onlyOnce1 = 1;
					StartCoroutine(displayStatusText("Not enough dex!"));
					meleeAttack = 0;
					StartCoroutine(clearFlag("onlyOnce1"));
					yield break;
				}
				onlyOnce1 = 1;
				cantWalk = 1;
				statusDex -= Random.Range(statusMaxDex / 52, statusMaxDex / 14);
				jump = 0;
				jumping = 1;
				if (!ani.IsPlaying("jump"))
				AnimationPlay("jump");
				// The upward force comes 0.2 s after the jump animation starts. fallTime is set to
				// one second later, which allows the falling pose if the player is still airborne
				// then.
				yield return new WaitForSeconds(0.2f);
				((Rigidbody)GetComponent(typeof(Rigidbody))).AddForce(Vector3.up*500);
				isgrounded = false;
				fallTime = Time.time + 1;
				cantWalk = 0;
				audioo.PlayOneShot(attackkk);
				StartCoroutine(clearFlag("onlyOnce1"));
			}
			// The request is consumed even when onlyOnce1 is held, for example by recent fall
			// damage, so that jump does not happen.
			jump = 0;
		}else
		jump = 0;
		// Movement is released once no melee, bow or jump is active.
		if (cantWalk == 1)
		if (meleeAttack == 0)
		if (bowAttack == 0)
		if (jumping == 0)
		cantWalk = 0;
		if (isgrounded)
		if (fallTime != 0)
		fallTime = 0;
		// Keeps the body upright by zeroing any tilt left by physics.
		if (transform.rotation.x > 0 || transform.rotation.x < 0){
			Quaternion rotation = transform.rotation;
			rotation.x = 0;
			transform.rotation = rotation;
		}
		if (transform.rotation.z > 0 || transform.rotation.z < 0){
			Quaternion rotation = transform.rotation;
			rotation.z = 0;
			transform.rotation = rotation;
		}
		
		////health effects
			if (targetPos1 != -50)
			if (hurt == 0)
			targetPos1 = -50;
			if (hurt == 1)
			targetPos1 += 2;
			if (statusMana < 0)
			statusMana = 0;
			// Mana, dex and HP each regain 0.05 + regen per call while alive. At 60 frames per
			// second with regen 0, that is 3 points a second.
			if (statusMana < statusMaxMana)
			if (died == 0)
			statusMana += 0.05f + regen;
			if (statusMana > statusMaxMana)
			statusMana = statusMaxMana;
			if (statusDex < 0)
			statusDex = 0;
			if (statusDex < statusMaxDex)
			if (died == 0)
			statusDex += 0.05f + regen;
			if (statusDex > statusMaxDex)
			statusDex = statusMaxDex;
			if (statusAttack < 0)
			statusAttack = 0;
			// The attack meter drains by 0.02 per call, about 1.2 a second at 60 frames per
			// second.
			if (statusAttack > 0)
			statusAttack -= 0.02f;
			if (statusAttack > focus)
			statusAttack = focus;
			if (statusHP < statusMaxHP)
			if (died == 0)
			statusHP += 0.05f + regen;
			if (statusHP > statusMaxHP)
			statusHP = statusMaxHP;
			if (statusHP <= 0)
			if (died == 0){
				statusHP = 0;
				StartCoroutine(hasDied());
			}
			// While in combat, a 25 s end-of-combat timer is started at most once every 25 s,
			// because onlyOnce7 is held for that long.
			if (combatt == 1)
			if (onlyOnce7 == 0){
				onlyOnce7 = 1;
				StartCoroutine(clearFlag("combat"));
				StartCoroutine(clearFlag("onlyOnce7"));
			}
			if (healing == 1 || healingStone.transform.position.y >= 1)
			StartCoroutine(checkHealing());
		// Experience is saved whenever it differs from the stored value.
		if (expCur != PlayerPrefs.GetFloat("expCur"))
		PlayerPrefs.SetFloat("expCur", expCur);
	}
	
	/// <summary>
	/// Two heal sources. A raised healing stone gives a free 50 HP. Otherwise a request costs 15
	/// mana, takes 2 s, and heals Random.Range(wisdom / 2, wisdom * 3.2), which is 2.5 to 16
	/// (rounded) for wisdom 5.
	/// </summary>
	public virtual IEnumerator checkHealing()
	{
		if (healer == 0)
		if (healingStone.transform.position.y >= 1){
			// The stone heal sets healed to 0 so it does not block a later mana heal.
			healed = 0;
			healer = 1;
			Vector3 stonePos = healingStone.transform.position;
			stonePos.y = 0;
			healingStone.transform.position = stonePos;
			aParticle("healParticle");
			if (!ani.IsPlaying("casting"))
			AnimationPlay("casting");
			statusHP += 50;
			expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed / 2);
			StartCoroutine(displayStatusText("+50 health"));
			StartCoroutine(clearFlag("healing"));
			yield break;
		}
		if (healed == 0)
		if (healingStone.transform.position.y <= 0){
			// healed is set before the mana check, so a failed attempt with too little mana still
			// blocks another mana heal for 16 s.
			healed = 1;
			healer = 1;
			if (statusMana < 15)
			{
				StartCoroutine(displayStatusText("Not enough mana!"));
				StartCoroutine(clearFlag("healing"));
				yield break;
			}
			if (!ani.IsPlaying("casting"))
			AnimationPlay("casting");
			aParticle("healParticle2");
			yield return new WaitForSeconds(2);
			aParticle("healParticle");
			float healthP = Mathf.Round(Random.Range(wisdom / 2, wisdom * 3.2f));
			statusHP += healthP;
			StartCoroutine(displayStatusText("+" + healthP + " health"));
			statusMana -= 15;
			expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
			StartCoroutine(clearFlag("healing"));
		}
	}
	
	//idle/moving stuff
	public virtual void OnCollisionExit (Collision collision)
	{
		// Leaving terrain marks the player airborne. The falling pose waits 6 s, so short drops
		// end with a landing before it plays.
		if (collision.gameObject.tag == "terrain"){
			isgrounded = false;
			fallTime = Time.time + 6f;
		}
	}

	/// <summary>
	/// Written as a coroutine so the Knighttele branch can wait 1 s before teleporting. Each
	/// contact point is handled in turn.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter (Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			//fall down from jump
			if (jumping == 1)
			{
				if (!ani.IsPlaying("land"))
				AnimationPlay("land");
				jumping = 0;
			}
			// A dead player counts as grounded on any contact, so dead bodies take no fall damage.
			if (died == 1){
				if (isgrounded == false){
					isgrounded = true;
					fallTime = 0;
				}
			}
			if (died == 0)
			if (isgrounded == false)
			if (contact.otherCollider.tag == "terrain"){
				fallTime = 0;
				isgrounded = true;
				float RelSpeed = collision.relativeVelocity.magnitude;
				// Landing faster than 16 units per second does fall damage of Random.Range(speed *
				// 0.35, speed * 2.3), rounded. At 20 that is 7 to 46. The damage goes through
				// gethit, so resist can cancel it.
				if (RelSpeed > 16.0f){
					if (onlyOnce1 == 0){
						onlyOnce1 = 1;
						float Rdamage = Mathf.Round(Random.Range(RelSpeed * 0.35f, RelSpeed * 2.3f));
						StartCoroutine(gethit(Rdamage, "attackBlood"));
						StartCoroutine(displayStatusText("-" + Rdamage + " fall damage"));
						StartCoroutine(clearFlag("onlyOnce1"));
					}
				}
				// A terrain contact is fully handled here, and the tag checks below are skipped.
				continue;
			}
			if (died == 0 && contact.otherCollider.tag == "gold")
			{
				// onlyOnce2 stops the other contact points of the same coin from adding its gold
				// again in this call. The object is destroyed at the end of the frame, so reading
				// its goldAmount twice here is fine.
				if (onlyOnce2 == 0){
					onlyOnce2 = 1;
					gold += ((goldAmount)contact.otherCollider.GetComponent(typeof(goldAmount))).amountofGold;
					expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
					StartCoroutine(displayStatusText("+" + ((goldAmount)contact.otherCollider.GetComponent(typeof(goldAmount))).amountofGold + " Gold"));
					PlayerPrefs.SetFloat("PlayerGold", gold);
					Destroy(contact.otherCollider.gameObject);
					StartCoroutine(clearFlag("onlyOnce2"));
				}
			}else
			if (died == 0 && contact.otherCollider.tag == "Trap")
			{
				if (onlyOnce5 == 0){
					onlyOnce5 = 1;
					// The integer Random.Range excludes its upper bound, so trap damage is 25 to
					// 49.
					int trapDamage = Random.Range(25, 50);
					StartCoroutine(gethit(trapDamage, "attackBlood"));
					StartCoroutine(displayStatusText("-" + trapDamage + " trap damage"));
					StartCoroutine(clearFlag("onlyOnce5"));
				}
			}else if (contact.otherCollider.tag == "Respawn")
			    transform.position = new Vector3(PlayerPrefs.GetFloat("playerX"),PlayerPrefs.GetFloat("playerY"),PlayerPrefs.GetFloat("playerZ"));
			else if (died == 1 && contact.otherCollider.tag == "Res")
			{
				if (onlyOnce6 == 0){
					onlyOnce6 = 1;
					StartCoroutine(comeAlive());
					StartCoroutine(clearFlag("onlyOnce6"));
				}
			}
			else if (died == 0 && contact.otherCollider.name == "dungeon"){
					travel("dungeon");
				}else if (contact.otherCollider.name == "Knighttele" && onlyOnce6 == 0){
					onlyOnce6 = 1;
					audioo.PlayOneShot(attackkk);
					aParticle("healParticle");
					yield return new WaitForSeconds(1);
					transform.position = new Vector3(-864.5f,-80.2f,-346.4f);
					StartCoroutine(clearFlag("onlyOnce6"));
				}
		}
	}
	
	//gain skills
	public virtual void gainSkill(string skill)
	{
		// Each gain adds 0.1 to an ability, saves it and shows a message. "strength" raises
		// meleeAbility, not the strength stat. Unknown names do nothing.
		if (skill == "strength"){
			meleeAbility += 0.1f;
			PlayerPrefs.SetFloat("playermeleeAbility", meleeAbility);
			StartCoroutine(displayStatusText("Melee Ability increased to " + meleeAbility + "!"));
		}else
		if (skill == "archery"){
			archeryAbility += 0.1f;
			PlayerPrefs.SetFloat("playerarcheryAbility", archeryAbility);
			StartCoroutine(displayStatusText("Archery Ability increased to " + archeryAbility + "!"));
		}else
		if (skill == "focus"){
			focus += 0.1f;
			PlayerPrefs.SetFloat("playerFocus", focus);
			StartCoroutine(displayStatusText("Focus increased to " + focus + "!"));
		}
		if (skill == "resist"){
			resist += 0.1f;
			PlayerPrefs.SetFloat("playerResist", resist);
			StartCoroutine(displayStatusText("Resist increased to " + resist + "!"));
		}
	}
	
	//revive
	public virtual IEnumerator comeAlive() 
	{
	// Revives the player with a third of each maximum, so 100 max HP gives about 33.3. The normal
	// shader comes back on all child materials, and the dead flag is saved as 0.
	if (justOnce == 0){
		PlayerPrefs.SetFloat("dead", 0);
		justOnce = 1;
		Vector3 grey = GameObject.Find("deadGrey").transform.position;
		grey.y = 0;
		GameObject.Find("deadGrey").transform.position =grey;
		
		foreach (Renderer item in GetComponentsInChildren<Renderer>()) {
			foreach (Material m in item.materials) {
				m.shader = oldshader;
			}
		}

		GameObject.Find("playerMap").GetComponent<Renderer>().material.shader = ghostShader;
		aParticle("healParticle");
		died = 0;
		expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
		combatt = 0;
		statusHP = statusMaxHP / 3;
		statusMana = statusMaxMana / 3;
		statusDex = statusMaxDex / 3;
		yield return new WaitForSeconds(1);
		justOnce = 0;
	}
	}
	
	//died
	public virtual IEnumerator hasDied()
	{
		// playOnce is local and starts at 0 on every call, so the block below runs on every call.
		// Callers rely on died to prevent repeat calls. A saved death replayed at the start (died
		// is already 1 there) gives no exp and drops no gold again: that was done when it was saved.
		int playOnce = 0;
		float replayed = died;
		died = 1;
		statusHP = 0;
		statusDex = 0;
		statusMana = 0;
		statusAttack = 0;
		// deadGrey is raised to y 1 while dead; comeAlive lowers it back to y 0.
		Vector3 grey = GameObject.Find("deadGrey").transform.position;
		grey.y = 1;
		GameObject.Find("deadGrey").transform.position =grey;
		if (playOnce == 0){
			meleeAttack = 0;
			bowAttack = 0;
			StartCoroutine(displayStatusText("You have died."));
			// An open inventory (at y 1) is closed by moving it to y 0.
			if (GameObject.Find("InventoryGUI").transform.position.y == 1){
				Vector3 inventoryPos = GameObject.Find("InventoryGUI").transform.position;
				inventoryPos.y = 0;
				GameObject.Find("InventoryGUI").transform.position = inventoryPos;
			}
			// The zeroed stats are saved along with the dead flag, so a reload comes back dead.
			PlayerPrefs.SetFloat("dead", 1);
			PlayerPrefs.SetFloat("statusHPCur", statusHP);
			PlayerPrefs.SetFloat("statusDexCur", statusDex);
			PlayerPrefs.SetFloat("statusManaCur", statusMana);
			if (replayed == 0)
			expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
			if (UnityEngine.Random.Range(0, 100) > 65){
				Vector3 diedAdPos = diedAd.transform.position;
				diedAdPos.y = 10;
				diedAd.transform.position = diedAdPos;
			}
			audioo.PlayOneShot(Dieee);
			if (!ani.IsPlaying("die"))
			AnimationPlay("die");
			playOnce = 1;
			if (replayed == 0){
				// 15 percent of the gold is dropped as a pickup 2 units above the player, with up
				// to 0.5 units of random offset on x and z. With 200 gold, 30 is dropped and 170
				// kept.
				Rigidbody goldClone = (Rigidbody) Instantiate(Resources.Load("GoldPrefab", typeof(Rigidbody)));
				goldClone.transform.position = transform.position;
				Vector3 goldPos = goldClone.transform.position;
				goldPos.y += 2;
				goldClone.transform.position = goldPos;
				goldPos = goldClone.transform.position;
				goldPos.x = transform.position.x + Random.Range(-0.5f, 0.5f);
				goldClone.transform.position = goldPos;
				goldPos = goldClone.transform.position;
				goldPos.z = transform.position.z + Random.Range(-0.5f, 0.5f);
				goldClone.transform.position = goldPos;
				((goldAmount)goldClone.GetComponent(typeof(goldAmount))).amountofGold = Mathf.Round(gold * 0.15f);
				gold -= Mathf.Round(gold * 0.15f);
				PlayerPrefs.SetFloat("PlayerGold", gold);
			}
		}
		foreach (Renderer item in GetComponentsInChildren<Renderer>()) {
			foreach (Material m in item.materials) {
				m.shader = ghostShader;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		// The corpse appears 0.5 s after death, at the player's position.
		GameObject bodyClone = (GameObject) Instantiate(Resources.Load("Corpse", typeof(GameObject)));
		bodyClone.transform.position = transform.position;
		// The corpse gets the player's yaw.
		Quaternion corpseRotation = bodyClone.transform.rotation;
		corpseRotation.eulerAngles = new Vector3(corpseRotation.eulerAngles.x, transform.eulerAngles.y, corpseRotation.eulerAngles.z);
		bodyClone.transform.rotation = corpseRotation;
		yield return new WaitForSeconds(0.5f);
		statusHP = 0;
	}
	
	/// <summary>
	/// Fires four basic arrows 0.3 s apart, costing 50 attack meter once. bowOnce clears 0.5 s
	/// after the first arrow, so a new bow request can start before the volley ends.
	/// </summary>
	public virtual IEnumerator bowAttack4Use()
	{
		// The luck check guards only the archery gain. The lines after it run on every volley.
		if (UnityEngine.Random.Range(0, 1000) < luck)
			gainSkill("archery");
			if (UnityEngine.Random.Range(0, 1000) < luck)
			gainSkill("focus");
			expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
			bowOnce = 1;
			statusAttack -= 50;
			audioo.PlayOneShot(attackkk);
			if (!ani.IsPlaying("attack"))
			AnimationPlay("attack");
			useArrow();
			StartCoroutine(clearFlag("bowOnce"));
			yield return new WaitForSeconds(0.3f);
			if (!ani.IsPlaying("attack"))
			AnimationPlay("attack");
			useArrow();
			yield return new WaitForSeconds(0.3f);
			if (!ani.IsPlaying("attack"))
			AnimationPlay("attack");
			useArrow();
			yield return new WaitForSeconds(0.3f);
			if (!ani.IsPlaying("attack"))
			AnimationPlay("attack");
			useArrow();
	}
	
	//use arrow
	public virtual void useArrow()
	{
		// The basic arrow flies along the spawn point's rotation with no camera pitch and force
		// 1000. Its damage is Random.Range(strength / 4, strength), 1.25 to 5 for strength 5, and
		// archeryAbility is not added.
		Quaternion targetArrow = transformArrow.transform.rotation;
		Rigidbody arrowClone = (Rigidbody) Instantiate(arrowZ, transformArrow.transform.position, targetArrow);
		arrowClone.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(strength / 4, strength);
		arrowClone.AddForce(arrowClone.transform.forward * 1000);
	}
	
	/// <summary>
	/// Fireball follows the same pattern as lightning: 35 mana checked first, a 4 s cast, and the
	/// hit 0.5 s later on an npc only. The cooldown ends 17 s after the cast.
	/// </summary>
	public virtual IEnumerator checkFireBall()
	{
		if (castFireBall == 1){
			if (statusMana < 35)
			{
				castFireBall = 0;
				StartCoroutine(displayStatusText("Not enough mana!"));
				yield break;
			}
			
			if (fireBallOnce != 0)
			castFireBall = 0;
			if (fireBallOnce == 0){
				fireBallOnce = 1;
			if (!ani.IsPlaying("casting"))
			 AnimationPlay("casting");
			aParticle("fireBall2");
			yield return new WaitForSeconds(4);
			castFireBall = 0;
			if (selectedTarget != null)
			if (selectedTarget.gameObject.tag == "Player" || selectedTarget.gameObject.tag == "quest"){
				StartCoroutine(displayStatusText("I probably shouldnt do that."));
			}else
			if (selectedTarget.gameObject.tag == "npc"){
				if (UnityEngine.Random.Range(0, 1000) < luck)
				gainSkill("resist");
				if (UnityEngine.Random.Range(0, 1000) < luck)
				gainSkill("focus");
				yield return new WaitForSeconds(0.5f);
				expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
				fireBallFight = 1;
				statusMana -= 35;
				statusAttack += 5;
				audioo.PlayOneShot(attackkk);
				useMagic("fireBall");
			}
			if (selectedTarget == null)
			StartCoroutine(displayStatusText("No one selected."));
			StartCoroutine(clearFlag("fireBallOnce"));
			}
		}
	}
	
	/// <summary>
	/// Same flow as checkFireBall, using the lifeDrain flags, particle and projectile.
	/// </summary>
	public virtual IEnumerator checklifeDrain()
	{
		if (castlifeDrain == 1){
			if (statusMana < 35)
			{
				castlifeDrain = 0;
				StartCoroutine(displayStatusText("Not enough mana!"));
				yield break;
			}
			
			if (lifeDrainOnce != 0)
			castlifeDrain = 0;
			if (lifeDrainOnce == 0){
				lifeDrainOnce = 1;
			if (!ani.IsPlaying("casting"))
			 AnimationPlay("casting");
			aParticle("lifeDrain2");
			yield return new WaitForSeconds(4);
			castlifeDrain = 0;
			if (selectedTarget != null)
			if (selectedTarget.gameObject.tag == "Player" || selectedTarget.gameObject.tag == "quest"){
				StartCoroutine(displayStatusText("I probably shouldnt do that."));
			}else
			if (selectedTarget.gameObject.tag == "npc"){
				if (UnityEngine.Random.Range(0, 1000) < luck)
				gainSkill("resist");
				if (UnityEngine.Random.Range(0, 1000) < luck)
				gainSkill("focus");
				yield return new WaitForSeconds(0.5f);
				expCur += UnityEngine.Random.Range(levelDisplayed / 10, levelDisplayed * 2);
				lifeDrainFight = 1;
				statusMana -= 35;
				statusAttack += 5;
				audioo.PlayOneShot(attackkk);
				useMagic("lifeDrain");
			}
			if (selectedTarget == null)
			StartCoroutine(displayStatusText("No one selected."));
			StartCoroutine(clearFlag("lifeDrainOnce"));
			}
		}
	}
	
	/// <summary>
	/// Spawns a spell projectile at the arrow point with force 1000. For wisdom 5, fireball damage
	/// is 1.25 to 10 and lifeDrain damage is 1.25 to 20.
	/// </summary>
	public virtual void useMagic(string name)
	{
		if (name == "fireBall"){
			Quaternion targetArrow = transformArrow.transform.rotation;
			Rigidbody arrowClone = (Rigidbody) Instantiate(fireBall, transformArrow.transform.position, targetArrow);
			arrowClone.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(wisdom / 4, wisdom * 2);
			arrowClone.AddForce(arrowClone.transform.forward * 1000);
		}
		if (name == "lifeDrain"){
			Quaternion targetArrow = transformArrow.transform.rotation;
			Rigidbody arrowClone = (Rigidbody) Instantiate(lifeDrain, transformArrow.transform.position, targetArrow);
			arrowClone.GetComponent<arrowMain>().damageAmount = UnityEngine.Random.Range(wisdom / 4, wisdom * 4);
			arrowClone.AddForce(arrowClone.transform.forward * 1000);
		}
	}
	
	/// <summary>
	/// Spawns a particle prefab from Resources "particles/" and parents it by name:
	/// lightningParticle to the target, the four hand effects to rightHand, and anything else to
	/// the player, then centres it on its parent.
	/// </summary>
	public virtual void aParticle(string name)
	{
		if (name == "healParticle"){
			// Heal and lightning sounds share doitOnce, so only one of them plays within any 0.5 s
			// window.
			if (doitOnce == 0){
				doitOnce = 1;
			audioo.PlayOneShot(healll);
			StartCoroutine(clearFlag("doitOnce"));
			}
		}
		if (name == "lightningParticle"){
			if (doitOnce == 0){
				doitOnce = 1;
			audioo.PlayOneShot(lightningggg);
			StartCoroutine(clearFlag("doitOnce"));
			}
		}
		Transform emitterObj = Instantiate(Resources.Load("particles/" + name, typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero)) as Transform;
		if (name == "lightningParticle")
		if (selectedTarget != null)
		emitterObj.transform.parent = selectedTarget.transform;
		if (name == "lightningParticle2" || name == "healParticle2" || name == "fireBall2" || name == "lifeDrain2")
		emitterObj.transform.parent = rightHand.transform;
		if (name != "lightningParticle2" && name != "healParticle2" && name != "fireBall2" && name != "lifeDrain2" && name != "lightningParticle")
		emitterObj.transform.parent = transform;
		
		emitterObj.transform.localPosition = Vector3.zero;
	}
	
	//save all variables
	public virtual void saveAll()
	{
		// Writes every stat under the same keys Start reads.
		PlayerPrefs.SetFloat("expCur", expCur);
		PlayerPrefs.SetFloat("exptoGo", exptoGo);
		PlayerPrefs.SetFloat("PlayerLevel", levelDisplayed);
		PlayerPrefs.SetFloat("statusMaxHP", statusMaxHP);
		PlayerPrefs.SetFloat("statusMaxDex", statusMaxDex);
		PlayerPrefs.SetFloat("statusMaxMana", statusMaxMana);
		PlayerPrefs.SetFloat("playerStrength", strength);
		PlayerPrefs.SetFloat("playerWisdom", wisdom);
		PlayerPrefs.SetFloat("playerFocus", focus);
		PlayerPrefs.SetFloat("killCount", killcount);
		PlayerPrefs.SetFloat("playerResist", resist);
		PlayerPrefs.SetFloat("playerLuck", luck);
		PlayerPrefs.SetFloat("playerSkillPoint", skillPoints);
		PlayerPrefs.SetFloat("statusHPCur", statusHP);
		PlayerPrefs.SetFloat("statusDexCur", statusDex);
		PlayerPrefs.SetFloat("statusManaCur", statusMana);
		PlayerPrefs.SetFloat("PlayerGold", gold);
		PlayerPrefs.SetFloat("Pregen", regen);
		PlayerPrefs.SetFloat("playermeleeAbility", meleeAbility);
		PlayerPrefs.SetFloat("playerarcheryAbility", archeryAbility);
		//save player position
		if (isgrounded){
			PlayerPrefs.SetFloat("playerX", transform.position.x);
			PlayerPrefs.SetFloat("playerY", transform.position.y);
			PlayerPrefs.SetFloat("playerZ", transform.position.z);
		}
	}
	
	//update with yield returns
	public virtual IEnumerator clearFlag(string which1)
	{
		// Single timer for every lock: the string chooses a delay and which fields to reset
		// afterward. An unrecognised name does nothing.
		if (which1 == "meleeOnce"){ //wait for melee
			yield return new WaitForSeconds(0.5f);
			meleeAttack = 0;
			meleeOnce = 0;
		}else if (which1 == "bowOnce"){ //wait for bow
			yield return new WaitForSeconds(0.5f);
			bowOnce = 0;
		}else if (which1 == "lightningOnce"){ //wait for lightning
			// Lightning clears its fight flag after 0.1 s and its cooldown 15 s after that.
			// Fireball and life drain use 2 s and then 15 s.
			yield return new WaitForSeconds(0.1f);
			lightFight = 0;
			yield return new WaitForSeconds(15);
			lightningOnce = 0;
		}else if (which1 == "fireBallOnce"){ //wait for fireball
			yield return new WaitForSeconds(2);
			fireBallFight = 0;
			yield return new WaitForSeconds(15);
			fireBallOnce = 0;
		}else if (which1 == "lifeDrainOnce"){ //wait for life drain
			yield return new WaitForSeconds(2);
			lifeDrainFight = 0;
			yield return new WaitForSeconds(15);
			lifeDrainOnce = 0;
		}else if (which1 == "doOnce1"){ //levelup
			yield return new WaitForSeconds(5);
			doOnce1 = 0;
		}else if (which1 == "onlyOnce1"){ //fall damage
			yield return new WaitForSeconds(0.1f);
			onlyOnce1 = 0;
		}else if (which1 == "onlyOnce2"){ //goldGainer
			yield return new WaitForSeconds(0.1f);
			onlyOnce2 = 0;
		}else if (which1 == "onlyOnce3"){ //heal hurt
			yield return new WaitForSeconds(0.1f);
			onlyOnce3 = 0;
		}else if (which1 == "onlyOnce4"){ //kills
			yield return new WaitForSeconds(0.1f);
			onlyOnce4 = 0;
		}else if (which1 == "onlyOnce5"){ //trap damage
			yield return new WaitForSeconds(0.1f);
			onlyOnce5 = 0;
		}else if (which1 == "onlyOnce6"){ //revive
			yield return new WaitForSeconds(0.1f);
			onlyOnce6 = 0;
		}else if (which1 == "onlyOnce7"){ //combat
			yield return new WaitForSeconds(25);
			onlyOnce7 = 0;
		}else if (which1 == "waiting"){ //enemies
			yield return new WaitForSeconds(5);
			waiting = 0;
		}else if (which1 == "healing"){ //healing
			// Healing releases the request and the casting lock after 1 s, and the mana-heal block
			// 15 s after that.
			yield return new WaitForSeconds(1);
			healing = 0;
			healer = 0;
			yield return new WaitForSeconds(15);
			healed = 0;
		}else if (which1 == "combat"){
			// A request that arrives while a combat timer is running is dropped, so combat ends 25
			// s after the first timer started.
			if (checkedCE == 0){
			checkedCE = 1;
			yield return new WaitForSeconds(25); //time before combat ends
			combatt = 0;
			checkedCE = 0;
			}
		}else if (which1 == "endhit"){
			// endhit ends the hit immunity and hides the blood overlay 0.2 s after the damage
			// lands.
			yield return new WaitForSeconds(0.2f);
			bloodEff.enabled = false;
			gettingHit = 0;
		}else if (which1 == "endhurt"){
			yield return new WaitForSeconds(0.5f);
			hurt = 0;
		}else if (which1 == "doitOnce"){
			yield return new WaitForSeconds(0.5f);
			doitOnce = 0;
		}
	}
	
	/// <summary>
	/// Shows a message for 1 s. It clears only if the text is unchanged, so an older timer does not
	/// erase a newer message; the newer message's own timer clears it.
	/// </summary>
	public virtual IEnumerator displayStatusText(string message)
	{
		statusText.text = message;
		statusText1.enabled = true;
		yield return new WaitForSeconds(1);
		if (statusText.text == message){
			statusText.text = string.Empty;
			statusText1.enabled = false;
		}
	}
	
	/// <summary>
	/// Saving first lets the next scene's Start read current values. Because the level name
	/// changes, that Start also stores the fixed entry point as the saved position.
	/// </summary>
	public virtual void travel(string location)
	{
		saveAll();
		Application.LoadLevel(location);
	}
	
	/// <summary>
	/// Skipping an animation that is already playing keeps it from restarting from its first frame.
	/// </summary>
	public virtual void AnimationPlay(string animname)
	{
		if (ani.IsPlaying(animname))
			return;
		ani.Play(animname);
	}

	/// <summary>
	/// Saves everything on quit, including the position if the player is grounded.
	/// </summary>
	public virtual void OnApplicationQuit()
	{
		saveAll();
	}
}
