/*
 * Drives one enemy: it rolls combat stats from its tier, decides each frame whether to idle, face,
 * chase, attack or walk home, takes hits, and on death grants rewards and removes itself. Update
 * reads distances to the player and to spawnPoint, then calls lookat/lookat2 to turn and
 * chase/chase2 to move forward along the facing it has been given. The hit methods reduce statusHP
 * and route through checkHP, which starts dropItem on death. Short coroutines (hitOnce, endHurt,
 * attackYield, recover) later clear the 0/1 float flags that the other methods set. OnGUI reads
 * those same flags to draw the health bar and the damage number.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class enemyMain : MonoBehaviour
{
	/// <summary>
	/// Start must run before Update, because Update dereferences Target, Target2, anii and
	/// controller, which are only assigned here.
	/// </summary>
	public virtual void Start()
	{
		anii = GetComponent<Animation>();
		// boss picks a tier; any value other than 0, 1 or 2 keeps the inspector values. The
		// integer Random.Range excludes its max, so tier 0 resist is 2 to 14 out of 1000 (0.2% to
		// 1.4% chance to resist a hit).
		if (boss == 0)
		{
			resist = UnityEngine.Random.Range(2, 15);
			statusMaxHP = UnityEngine.Random.Range(145, 170);
			statusHP = statusMaxHP;
			minDamage = UnityEngine.Random.Range(5, 15);
			maxDamage = UnityEngine.Random.Range(15, 20);
		}
		if (boss == 1)
		{
			resist = UnityEngine.Random.Range(15, 45);
			statusMaxHP = UnityEngine.Random.Range(270, 350);
			statusHP = statusMaxHP;
			minDamage = UnityEngine.Random.Range(55, 100);
			maxDamage = UnityEngine.Random.Range(100, 130);
		}
		if (boss == 2)
		{
			resist = UnityEngine.Random.Range(45, 150);
			statusMaxHP = UnityEngine.Random.Range(450, 550);
			statusHP = statusMaxHP;
			minDamage = UnityEngine.Random.Range(100, 200);
			maxDamage = UnityEngine.Random.Range(200, 370);
		}
		// An unset animationSpeed would freeze the attack clip, since AnimationPlay copies this
		// value into its normalizedSpeed.
		if (animationSpeed == 0)
		{
			animationSpeed = 1f;
		}
		// The player is found by object name, so a scene with no object named "Player" makes the
		// next line throw.
		Target = GameObject.Find("Player");
		Target2 = (playerMain)Target.GetComponent(typeof(playerMain));
		audioo = (AudioSource)GetComponent(typeof(AudioSource));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		// A ghoul starts invisible; lookat or lookat2 turns its renderers back on the first time
		// it notices the player.
		if (enemyName == "ghoul")
		{
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			int index = 0;
			int length = renderers.Length;
			while (index < length)
			{
				Renderer childRenderer = renderers[index];
				childRenderer.enabled = false;
				index++;
			}
		}
		hasSeen = 0f;
		// The home point is the spawner's position if one is assigned, otherwise this enemy's own
		// starting position; DistanceS is measured from it.
		if (spawner == null)
		{
			spawnPoint.x = transform.position.x;
			spawnPoint.y = transform.position.y;
			spawnPoint.z = transform.position.z;
		}
		if (spawner != null)
		{
			spawnPoint.x = spawner.transform.position.x;
			spawnPoint.y = spawner.transform.position.y;
			spawnPoint.z = spawner.transform.position.z;
		}
		if (spawner != null && spawnPoint.x != spawner.transform.position.x)
		{
			spawnPoint.x = spawner.transform.position.x;
			spawnPoint.y = spawner.transform.position.y;
			spawnPoint.z = spawner.transform.position.z;
		}
	}

	public virtual void Update()
	{
		// These checks fire when a component is above or below zero (or NaN), and they clear the X
		// and Z quaternion parts so the enemy stays upright and turns only about Y.
		if (transform.rotation.x > 0f || !(transform.rotation.x >= 0f))
		{
			Quaternion rotation = transform.rotation;
			rotation.x = 0f;
			transform.rotation = rotation;
		}
		if (transform.rotation.z > 0f || !(transform.rotation.z >= 0f))
		{
			Quaternion rotation = transform.rotation;
			rotation.z = 0f;
			transform.rotation = rotation;
		}
		// walkOnce keeps a stun from starting recover more than once. Confusion has no such
		// guard, so a new coroutine starts on every confused frame.
		if (cantWalk == 1f && walkOnce == 0f)
		{
			walkOnce = 1f;
			StartCoroutine_Auto(recover());
		}
		if (confused == 1f)
		{
			lookat2();
			StartCoroutine_Auto(recover());
		}
		// Once a ghoul has surfaced, both ranges are forced to 10, overriding the inspector
		// values.
		if (hasSeen == 1f && chaseRange != 10f)
		{
			chaseRange = 10f;
			lookatDistance = 10f;
		}
		// targetPos1 is the damage label's vertical offset. It rests at -45 (45 px below the bar)
		// and, while hurt, rises 2 px per frame, so after 45 frames the label sits 45 px above the
		// bar; the speed follows the frame rate.
		if (targetPos1 != -45f && hurt == 0f)
		{
			targetPos1 = -45f;
		}
		if (RuntimeServices.EqualityOperator(targetPos1, null))
		{
			targetPos1 = -45f;
		}
		if (hurt == 1f)
		{
			targetPos1 = targetPos1 + 2f;
		}
		if (cantWalk == 1f && enemyName == "cyclops" && hitonce == 0f && !anii.IsPlaying("stunned_idle"))
		{
			AnimationPlay("stunned_idle", 1f);
		}
		checkidle();
		// Distance drives the player-facing branches below, while DistanceS drives walking back
		// home.
		Distance = Vector3.Distance(Target.transform.position, transform.position);
		DistanceS = Vector3.Distance(spawnPoint, transform.position);
		// When the player is out of sight, the enemy walks home: chase2 steps forward and lookat2
		// turns toward spawnPoint, so across frames it curves back to within 3 units and then
		// stops.
		if (!(Distance <= lookatDistance) && !(enemyName == "chicken"))
		{
			close = 0f;
			if (!(DistanceS <= 3f))
			{
				walking = 1f;
				chase2();
				lookat2();
			}
			else if (!(DistanceS > 3f))
			{
				walking = 0f;
			}
		}
		// Under a quarter of max HP (for example below 40 when max is 160), it retreats home in
		// the same way, even when the player is close.
		if (!(statusHP >= statusMaxHP / 4f) && !(enemyName == "chicken"))
		{
			close = 0f;
			if (!(DistanceS <= 3f))
			{
				walking = 1f;
				chase2();
				lookat2();
			}
			else if (!(DistanceS > 3f))
			{
				walking = 0f;
			}
		}
		// Between chaseRange and lookatDistance it stands and faces the player; this needs
		// chaseRange smaller than lookatDistance to ever happen.
		if (!(Distance >= lookatDistance) && !(Distance <= chaseRange) && Target2.died == 0)
		{
			walking = 0f;
			lookat();
			checkidle();
		}
		// close = 1 is what makes OnGUI draw the health bar.
		if (!(Distance >= lookatDistance) && Target2.died == 0)
		{
			walking = 0f;
			close = 1f;
			lookat();
		}
		// Inside chaseRange it attacks when within attackRange and otherwise runs at the player;
		// the chicken never fights back.
		if (!(Distance >= chaseRange) && Target2.died == 0 && !(enemyName == "chicken"))
		{
			if (!(Distance >= attackRange) && Target2.died == 0 && !(enemyName == "chicken"))
			{
				attack();
			}
			else if (!(Distance >= chaseRange) && Target2.died == 0 && !(enemyName == "chicken"))
			{
				chase();
			}
		}
	}

	/// <summary>
	/// Idle plays only when nothing else is going on: not surfacing, alive, not walking, not in the
	/// 0.1 s hit window and not attacking. A ghoul also needs hasSeen so it does not idle while
	/// hidden underground.
	/// </summary>
	public virtual void checkidle()
	{
		if (enemyName == "ghoul")
		{
			if (!anii.IsPlaying("surface") && hasSeen == 1f && statusHP != 0f && walking == 0f && hitonce == 0f && attacking == 0f && !anii.IsPlaying("idle"))
			{
				AnimationPlay("idle", 1f);
			}
		}
		else if (!anii.IsPlaying("surface") && statusHP != 0f && walking == 0f && hitonce == 0f && attacking == 0f && !anii.IsPlaying("idle"))
		{
			AnimationPlay("idle", 1f);
		}
	}

	/// <summary>
	/// It turns a fraction Time.deltaTime * Damping of the way toward the player each frame, so a
	/// Damping of 0 never turns. Then it clears the X and Z quaternion parts so the enemy stays
	/// upright.
	/// </summary>
	public virtual void lookat()
	{
		// This is the first notice of a ghoul. It sets hasSeen so the reveal runs once, then
		// starts the surface clip, which blocks chase and attack until it ends.
		if (enemyName == "ghoul" && hasSeen == 0f && dead == 0f)
		{
			hasSeen = 1f;
			if (!anii.IsPlaying("surface"))
			{
				AnimationPlay("surface", 1f);
			}
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			int index = 0;
			int length = renderers.Length;
			while (index < length)
			{
				Renderer childRenderer = renderers[index];
				childRenderer.enabled = true;
				index++;
			}
		}
		Quaternion lookRotation = Quaternion.LookRotation(Target.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * Damping);
		Quaternion rotation = transform.rotation;
		rotation.x = 0f;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z = 0f;
		transform.rotation = rotation;
	}

	/// <summary>
	/// This matches lookat, except that it turns toward spawnPoint instead of the player; it is
	/// used for walking home and while confused.
	/// </summary>
	public virtual void lookat2()
	{
		if (enemyName == "ghoul" && hasSeen == 0f && dead == 0f)
		{
			hasSeen = 1f;
			if (!anii.IsPlaying("surface"))
			{
				AnimationPlay("surface", 1f);
			}
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			int index = 0;
			int length = renderers.Length;
			while (index < length)
			{
				Renderer childRenderer = renderers[index];
				childRenderer.enabled = true;
				index++;
			}
		}
		Quaternion lookRotation = Quaternion.LookRotation(spawnPoint - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * Damping);
		Quaternion rotation = transform.rotation;
		rotation.x = 0f;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z = 0f;
		transform.rotation = rotation;
	}

	/// <summary>
	/// With confusion, confused clears after 10 s and cantWalk/walkOnce after 25 s in total;
	/// without it, cantWalk clears after 15 s.
	/// </summary>
	public virtual IEnumerator recover()
	{
		if (confused == 1f)
		{
			yield return new WaitForSeconds(10f);
			confused = 0f;
		}
		yield return new WaitForSeconds(15f);
		cantWalk = 0f;
		walkOnce = 0f;
	}

	/// <summary>
	/// Movement always goes along transform.forward, so where it goes depends on the prior lookat
	/// call. SimpleMove with a zero vector only applies gravity, and Move then advances moveSpeed
	/// units per second.
	/// </summary>
	public virtual void chase()
	{
		if (!anii.IsPlaying("surface") && cantWalk == 0f && dead == 0f)
		{
			walking = 1f;
			attacking = 0f;
			if (!anii.IsPlaying("run"))
			{
				AnimationPlay("run", 1f);
			}
			moveDirection = transform.forward;
			moveDirection = moveDirection * moveSpeed;
			controller.SimpleMove(moveDirection * 0f);
			controller.Move(moveDirection * Time.deltaTime);
		}
	}

	/// <summary>
	/// This has the same body as chase; Update calls it for the walk home, where lookat2 sets the
	/// heading.
	/// </summary>
	public virtual void chase2()
	{
		if (!anii.IsPlaying("surface") && cantWalk == 0f && dead == 0f)
		{
			walking = 1f;
			attacking = 0f;
			if (!anii.IsPlaying("run"))
			{
				AnimationPlay("run", 1f);
			}
			moveDirection = transform.forward;
			moveDirection = moveDirection * moveSpeed;
			controller.SimpleMove(moveDirection * 0f);
			controller.Move(moveDirection * Time.deltaTime);
		}
	}

	/// <summary>
	/// attacking1 lets only one strike start per attackSpeed seconds, and attackYield clears it.
	/// </summary>
	public virtual void attack()
	{
		if (!anii.IsPlaying("surface") && cantWalk == 0f && confused == 0f && dead == 0f)
		{
			walking = 0f;
			attacking = 1f;
			if (attacking1 == 0f && hitonce == 0f)
			{
				Target2.combatt = 1f;
				StartCoroutine_Auto(attackSound());
				if (!anii.IsPlaying("attack"))
				{
					AnimationPlay("attack", 1f);
				}
				attacking1 = 1f;
				// The float Range includes both ends, so with minDamage 10 and maxDamage 17 the
				// hit is rounded to a whole number from 10 to 17.
				float damage = Mathf.Round(UnityEngine.Random.Range(minDamage, maxDamage));
				// Damage is applied through the player's own gethit coroutine, with attackParticle
				// naming the effect the player spawns.
				StartCoroutine_Auto(Target2.gethit(damage, attackParticle));
				StartCoroutine_Auto(attackYield());
			}
		}
	}

	public virtual IEnumerator attackSound()
	{
		// The swing sound waits 0.1 s so that it plays after the attack clip starts.
		yield return new WaitForSeconds(0.1f);
		audioo.PlayOneShot(attackkk, 0.5f);
	}

	public virtual IEnumerator attackYield()
	{
		yield return new WaitForSeconds(attackSpeed);
		attacking1 = 0f;
	}

	/// <summary>
	/// Applies up to three rising hits, one second apart: damage, damage + 10, then damage + 15.
	/// Each step rolls resist separately, and a resisted step ends the whole sequence, as does a
	/// death: an enemy killed by one step takes no later step.
	/// </summary>
	public virtual IEnumerator gethit3(float damage)
	{
		if (hitonce == 0f && dead == 0f)
		{
			// hitonce shuts out other hit calls, and hitOnce reopens them 0.1 s later, so the
			// later steps here, 1 s apart, do not check it.
			hitonce = 1f;
			// This resists when a roll from 0 to 999 falls below resist; a resist of 30 resists 3%
			// of steps.
			if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				Transform dodgeParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				dodgeParticle.transform.parent = transform;
				dodgeParticle.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
				yield break;
			}
			audioo.PlayOneShot(getHittt, 0.7f);
			if (cantWalk == 1f && enemyName == "cyclops" && !anii.IsPlaying("stunned_hit"))
			{
				AnimationPlay("stunned_hit", 1f);
			}
			if (cantWalk == 0f && !anii.IsPlaying("gethit"))
			{
				AnimationPlay("gethit", 1f);
			}
			// Over three landed steps a damage of 20 removes 20, 30 and 35, or 85 in total, less
			// 0.02 regen for each checkHP call.
			statusHP = statusHP - damage;
			damageAmo = damage;
			checkHP();
			StartCoroutine_Auto(hitOnce());
			hurt = 1f;
			StartCoroutine_Auto(endHurt());
			Transform newParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "attackBlood", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			newParticle.transform.parent = transform;
			newParticle.transform.localPosition = Vector3.zero;
			yield return new WaitForSeconds(1f);
			// checkHP may have killed the enemy during the wait, and dropItem already runs, so the
			// rest is skipped.
			if (dead == 1f)
			{
				yield break;
			}
			if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				newParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				newParticle.transform.parent = transform;
				newParticle.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
				yield break;
			}
			audioo.PlayOneShot(getHittt, 0.7f);
			if (cantWalk == 1f && enemyName == "cyclops" && !anii.IsPlaying("stunned_hit"))
			{
				AnimationPlay("stunned_hit", 1f);
			}
			if (cantWalk == 0f && !anii.IsPlaying("gethit"))
			{
				AnimationPlay("gethit", 1f);
			}
			statusHP = statusHP - (damage + 10);
			damageAmo = damage + 10;
			checkHP();
			StartCoroutine_Auto(hitOnce());
			hurt = 1f;
			StartCoroutine_Auto(endHurt());
			newParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "attackBlood", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			newParticle.transform.parent = transform;
			newParticle.transform.localPosition = Vector3.zero;
			yield return new WaitForSeconds(1f);
			if (dead == 1f)
			{
				yield break;
			}
			if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				newParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				newParticle.transform.parent = transform;
				newParticle.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
				yield break;
			}
			audioo.PlayOneShot(getHittt, 0.7f);
			if (cantWalk == 1f && enemyName == "cyclops" && !anii.IsPlaying("stunned_hit"))
			{
				AnimationPlay("stunned_hit", 1f);
			}
			if (cantWalk == 0f && !anii.IsPlaying("gethit"))
			{
				AnimationPlay("gethit", 1f);
			}
			statusHP = statusHP - (damage + 15);
			damageAmo = damage + 15;
			checkHP();
			StartCoroutine_Auto(hitOnce());
			hurt = 1f;
			StartCoroutine_Auto(endHurt());
			newParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "attackBlood", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			newParticle.transform.parent = transform;
			newParticle.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// This follows gethit3's steps and amounts but uses the poison effect; on its first step
	/// gethit is played even while stunned, and stunned_hit is not.
	/// </summary>
	public virtual IEnumerator gethit2(float damage)
	{
		if (hitonce == 0f && dead == 0f)
		{
			hitonce = 1f;
			if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				Transform newParticle2 = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				newParticle2.transform.parent = transform;
				newParticle2.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
				yield break;
			}
			audioo.PlayOneShot(getHittt, 0.7f);
			if (!anii.IsPlaying("gethit"))
			{
				AnimationPlay("gethit", 1f);
			}
			statusHP = statusHP - damage;
			damageAmo = damage;
			checkHP();
			StartCoroutine_Auto(hitOnce());
			hurt = 1f;
			StartCoroutine_Auto(endHurt());
			Transform newParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "poisonAttack", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			newParticle.transform.parent = transform;
			newParticle.transform.localPosition = Vector3.zero;
			yield return new WaitForSeconds(1f);
			if (dead == 1f)
			{
				yield break;
			}
			if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				Transform newParticle3 = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				newParticle3.transform.parent = transform;
				newParticle3.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
				yield break;
			}
			audioo.PlayOneShot(getHittt, 0.7f);
			if (cantWalk == 1f && enemyName == "cyclops" && !anii.IsPlaying("stunned_hit"))
			{
				AnimationPlay("stunned_hit", 1f);
			}
			if (cantWalk == 0f && !anii.IsPlaying("gethit"))
			{
				AnimationPlay("gethit", 1f);
			}
			statusHP = statusHP - (damage + 10);
			damageAmo = damage + 10;
			checkHP();
			StartCoroutine_Auto(hitOnce());
			hurt = 1f;
			StartCoroutine_Auto(endHurt());
			Transform newParticle4 = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "poisonAttack", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			newParticle4.transform.parent = transform;
			newParticle4.transform.localPosition = Vector3.zero;
			yield return new WaitForSeconds(1f);
			if (dead == 1f)
			{
				yield break;
			}
			if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				Transform newParticle5 = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				newParticle5.transform.parent = transform;
				newParticle5.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
				yield break;
			}
			audioo.PlayOneShot(getHittt, 0.7f);
			if (cantWalk == 1f && enemyName == "cyclops" && !anii.IsPlaying("stunned_hit"))
			{
				AnimationPlay("stunned_hit", 1f);
			}
			if (cantWalk == 0f && !anii.IsPlaying("gethit"))
			{
				AnimationPlay("gethit", 1f);
			}
			statusHP = statusHP - (damage + 15);
			damageAmo = damage + 15;
			checkHP();
			StartCoroutine_Auto(hitOnce());
			hurt = 1f;
			StartCoroutine_Auto(endHurt());
			Transform newParticle6 = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "poisonAttack", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			newParticle6.transform.parent = transform;
			newParticle6.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// This is a single hit, which is the chicken's only damage path: it always lands, with no
	/// resist roll, no hurt label and no hitonce lock.
	/// </summary>
	public virtual void gethit(float damage)
	{
		if (hitonce == 0f && dead == 0f)
		{
			if (enemyName == "chicken")
			{
				Transform bloodParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "chickenBlood", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				bloodParticle.transform.parent = transform;
				bloodParticle.transform.localPosition = Vector3.zero;
				statusHP = statusHP - damage;
				checkHP();
			}
			else if (!(UnityEngine.Random.Range(0, 1000) >= resist))
			{
				StartCoroutine_Auto(Target2.displayStatusText(enemyName + " resisted the attack!"));
				if (!anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				Transform dodgeParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "dodgeParticle", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				dodgeParticle.transform.parent = transform;
				dodgeParticle.transform.localPosition = Vector3.zero;
				StartCoroutine_Auto(hitOnce());
			}
			else
			{
				// Only a landed hit sets hitonce; the resisted branch above just schedules hitOnce
				// to clear it.
				hitonce = 1f;
				audioo.PlayOneShot(getHittt, 0.7f);
				if (cantWalk == 1f && enemyName == "cyclops" && !anii.IsPlaying("stunned_hit"))
				{
					AnimationPlay("stunned_hit", 1f);
				}
				if (cantWalk == 0f && !anii.IsPlaying("gethit"))
				{
					AnimationPlay("gethit", 1f);
				}
				statusHP = statusHP - damage;
				damageAmo = damage;
				checkHP();
				StartCoroutine_Auto(hitOnce());
				hurt = 1f;
				StartCoroutine_Auto(endHurt());
				Transform bloodParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "attackBlood", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
				bloodParticle.transform.parent = transform;
				bloodParticle.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// This is the 0.1 s lock window after a hit, during which gethit, gethit2 and gethit3 ignore
	/// new calls.
	/// </summary>
	public virtual IEnumerator hitOnce()
	{
		yield return new WaitForSeconds(0.1f);
		hitonce = 0f;
	}

	/// <summary>
	/// Each call adds 0.02 HP to a living enemy that is not full, so a 20 damage hit from 150
	/// leaves 130.02.
	/// </summary>
	public virtual void checkHP()
	{
		if (!(statusHP >= statusMaxHP) && !(statusHP <= 1f))
		{
			statusHP = statusHP + 0.02f;
		}
		if (!(statusHP <= statusMaxHP))
		{
			statusHP = statusMaxHP;
		}
		// Below 1 HP counts as dead. Turning the collider off stops further hits, dropItem grants
		// rewards and destroys the object, and gethit, gethit2 and gethit3 check dead so they do
		// not run this again.
		if (!(statusHP >= 1f))
		{
			dead = 1f;
			statusHP = 0f;
			Target2.killcount = Target2.killcount + 1;
			audioo.PlayOneShot(Dieee, 0.7f);
			if (!anii.IsPlaying("die"))
			{
				AnimationPlay("die", 1f);
			}
			Transform breakParticle = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("particles/" + "break", typeof(Transform)), Vector3.zero, Quaternion.Euler(Vector3.zero));
			breakParticle.transform.parent = transform;
			breakParticle.transform.localPosition = Vector3.zero;
			((Collider)GetComponent(typeof(Collider))).enabled = false;
			StartCoroutine_Auto(dropItem());
		}
	}

	/// <summary>
	/// hurt stays 1 for 1.5 s, which shows the floating damage label and lets targetPos1 rise.
	/// </summary>
	public virtual IEnumerator endHurt()
	{
		yield return new WaitForSeconds(1.5f);
		hurt = 0f;
	}

	public virtual void OnGUI()
	{
		// This draws only on Repaint events and only while the first child renderer is on screen,
		// so a hidden ghoul shows no bar.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			GUI.skin = guiSkinn;
			if (((Renderer)GetComponentInChildren(typeof(Renderer))).isVisible)
			{
				// WorldToScreenPoint measures y from the bottom, while GUI measures from the top, so
				// y is flipped and then raised by charSize. The bar and the damage label both use it.
				Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position + (Vector3)offset);
				screenPos.y = Screen.height - screenPos.y - charSize;
				// With a max of 160, the bar is green above 80, yellow between 40 and 80, and red
				// below 40.
				if (close == 1f)
				{
					if (!(statusHP <= statusMaxHP / 2f))
					{
						GUI.color = Color.green;
					}
					if (!(statusHP <= statusMaxHP / 4f) && !(statusHP >= statusMaxHP / 2f))
					{
						GUI.color = Color.yellow;
					}
					if (!(statusHP >= statusMaxHP / 4f))
					{
						GUI.color = Color.red;
					}
					// The scrollbar is used as a bar whose thumb size is statusHP within 0 to
					// statusMaxHP, so its filled part shrinks with HP.
					GUI.HorizontalScrollbar(new Rect(screenPos.x - 45f, screenPos.y, 100f, 20f), 0f, statusHP, 0f, statusMaxHP);
				}
				if (hurt == 1f)
				{
					GUI.skin.label.fontSize = 20;
					GUI.color = Color.red;
					// The label shows the last damage taken, rounded, and it rises as targetPos1
					// grows.
					GUI.Label(new Rect(screenPos.x - 45f, screenPos.y - targetPos1, 300f, 300f), "-" + Mathf.Round(damageAmo));
				}
			}
		}
	}

	/// <summary>
	/// dead is set again here; gold is always dropped, and the item drop and the 2 s delay before
	/// the object is destroyed follow it.
	/// </summary>
	public virtual IEnumerator dropItem()
	{
		int expGive = 0;
		int amountOfGold = 0;
		string itemPrefab = null;
		dead = 1f;
		if (boss == 0)
		{
			expGive = UnityEngine.Random.Range(5, 20);
		}
		if (boss == 1)
		{
			expGive = UnityEngine.Random.Range(15, 120);
		}
		if (boss == 2)
		{
			expGive = UnityEngine.Random.Range(150, 1200);
		}
		if (!RuntimeServices.EqualityOperator(expGive, null))
		{
			Target2.expCur = Target2.expCur + expGive;
		}
		if (boss == 0)
		{
			amountOfGold = UnityEngine.Random.Range(5, 65);
		}
		if (boss == 1)
		{
			amountOfGold = UnityEngine.Random.Range(65, 220);
		}
		if (boss == 2)
		{
			amountOfGold = UnityEngine.Random.Range(220, 8200);
		}
		// Gold is placed 2 units above the body. The integer Range(-1, 1) yields only -1 or 0, so
		// the offset on X and Z is 0 or -1.
		Rigidbody goldClone = UnityEngine.Object.Instantiate<Rigidbody>((Rigidbody)Resources.Load("GoldPrefab", typeof(Rigidbody)));
		goldClone.transform.position = transform.position;
		Vector3 goldPosition = goldClone.transform.position;
		goldPosition.y = goldClone.transform.position.y + 2f;
		goldClone.transform.position = goldPosition;
		goldPosition = goldClone.transform.position;
		goldPosition.x = goldClone.transform.position.x + UnityEngine.Random.Range(-1, 1);
		goldClone.transform.position = goldPosition;
		goldPosition = goldClone.transform.position;
		goldPosition.z = goldClone.transform.position.z + UnityEngine.Random.Range(-1, 1);
		goldClone.transform.position = goldPosition;
		((goldAmount)goldClone.GetComponent(typeof(goldAmount))).amountofGold = amountOfGold;
		int dropChance = UnityEngine.Random.Range(0, 100);
		// Rolls 76 to 99 pass, so an item drops 24% of the time.
		if (dropChance > 75)
		{
			if (boss == 0)
			{
				// Each item has a band of 25 values with strict bounds; the values 25, 50, ...,
				// 200 match no band, which leaves itemPrefab null so that nothing spawns.
				int range = UnityEngine.Random.Range(0, 225);
				if (range < 25)
				{
					itemPrefab = "mace";
				}
				if (range < 50 && range > 25)
				{
					itemPrefab = "hammer";
				}
				if (range < 75 && range > 50)
				{
					itemPrefab = "health potion +50";
				}
				if (range < 100 && range > 75)
				{
					itemPrefab = "axe";
				}
				if (range < 125 && range > 100)
				{
					itemPrefab = "WoodenShield";
				}
				if (range < 150 && range > 125)
				{
					itemPrefab = "MagicShield";
				}
				if (range < 175 && range > 150)
				{
					itemPrefab = "strong axe";
				}
				if (range < 200 && range > 175)
				{
					itemPrefab = "FireShield";
				}
				if (range < 225 && range > 200)
				{
					itemPrefab = "woodenBow";
				}
			}
			else if (boss == 1)
			{
				int range = UnityEngine.Random.Range(0, 225);
				if (range < 25)
				{
					itemPrefab = "sword";
				}
				if (range < 50 && range > 25)
				{
					itemPrefab = "skull axe";
				}
				if (range < 75 && range > 50)
				{
					itemPrefab = "health potion +50";
				}
				if (range < 100 && range > 75)
				{
					itemPrefab = "SkeleShield";
				}
				if (range < 125 && range > 100)
				{
					itemPrefab = "IronShield";
				}
				if (range < 150 && range > 125)
				{
					itemPrefab = "CrystalShield";
				}
				if (range < 175 && range > 150)
				{
					itemPrefab = "SkeletonShield";
				}
				if (range < 200 && range > 175)
				{
					itemPrefab = "WitchShield";
				}
				if (range < 225 && range > 200)
				{
					itemPrefab = "woodenBow";
				}
			}
			else if (boss == 2)
			{
				int range = UnityEngine.Random.Range(0, 225);
				if (range < 25)
				{
					itemPrefab = "strong sword";
				}
				if (range < 50 && range > 25)
				{
					itemPrefab = "strong skull axe";
				}
				if (range < 75 && range > 50)
				{
					itemPrefab = "health potion +50";
				}
				if (range < 100 && range > 75)
				{
					itemPrefab = "hellbreaker";
				}
				if (range < 125 && range > 100)
				{
					itemPrefab = "DragonShield";
				}
				if (range < 150 && range > 125)
				{
					itemPrefab = "ashura";
				}
				if (range < 175 && range > 150)
				{
					itemPrefab = "goldeneagle";
				}
				if (range < 200 && range > 175)
				{
					itemPrefab = "celestial";
				}
				if (range < 225 && range > 200)
				{
					itemPrefab = "woodenBow";
				}
			}
			if (itemPrefab != null)
			{
				// The item is loaded from Resources by its name string and placed like the gold.
				Rigidbody itemClone = UnityEngine.Object.Instantiate<Rigidbody>((Rigidbody)Resources.Load(itemPrefab, typeof(Rigidbody)));
				itemClone.transform.position = transform.position;
				Vector3 itemPosition = itemClone.transform.position;
				itemPosition.y = itemClone.transform.position.y + 2f;
				itemClone.transform.position = itemPosition;
				itemPosition = itemClone.transform.position;
				itemPosition.x = itemClone.transform.position.x + UnityEngine.Random.Range(-1, 1);
				itemClone.transform.position = itemPosition;
				itemPosition = itemClone.transform.position;
				itemPosition.z = itemClone.transform.position.z + UnityEngine.Random.Range(-1, 1);
				itemClone.transform.position = itemPosition;
			}
		}
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// This sets the attack clip speed from animationSpeed before the playing check, and it never
	/// restarts a clip that is already playing.
	/// </summary>
	public virtual void AnimationPlay(string animname, float useCertanly)
	{
		if (animname == "attack")
		{
			anii[animname].normalizedSpeed = animationSpeed;
		}
		if (anii.IsPlaying(animname))
		{
			return;
		}
		anii.Play(animname);
	}

	/// <summary>
	/// This is the distance to the player, updated each frame in Update.
	/// </summary>
	public float Distance;

	/// <summary>
	/// This is the distance to spawnPoint; beyond 3 units the enemy walks home.
	/// </summary>
	public float DistanceS;

	/// <summary>
	/// This is the turn rate factor used by lookat and lookat2.
	/// </summary>
	public float Damping;

	/// <summary>
	/// Inside this range the enemy faces the player and shows its health bar; past it, the enemy
	/// heads home.
	/// </summary>
	public float lookatDistance;

	/// <summary>
	/// Inside this range the enemy chases or attacks.
	/// </summary>
	public float chaseRange;

	public float attackRange;

	public GameObject Target;

	/// <summary>
	/// This is the player component, which takes the attacks, receives exp and kills, and shows
	/// status text.
	/// </summary>
	public playerMain Target2;

	public GameObject spawner;

	/// <summary>
	/// This is the home point that lookat2 turns toward.
	/// </summary>
	public Vector3 spawnPoint;

	public float statusHP;

	public float statusMaxHP;

	public float moveSpeed;

	public CharacterController controller;

	public Vector3 moveDirection = Vector3.zero;

	public float walking;

	/// <summary>
	/// This is the 0/1 hit lock; hitOnce clears it 0.1 s later.
	/// </summary>
	public float hitonce;

	public float minDamage;

	public float maxDamage;

	public float attacking;

	/// <summary>
	/// This is the 0/1 strike cooldown flag, set by attack and cleared by attackYield.
	/// </summary>
	public float attacking1;

	/// <summary>
	/// This is 0/1; while it is 1, OnGUI draws the health bar.
	/// </summary>
	public float close;

	public string attackParticle;

	public float attackSpeed;

	/// <summary>
	/// This is the tier 0, 1 or 2, which selects the stat, exp, gold and loot ranges.
	/// </summary>
	public float boss;

	public AudioClip getHittt;

	public AudioClip attackkk;

	public AudioClip Dieee;

	public AudioSource audioo;

	public float damageAmo;

	/// <summary>
	/// This is the 0/1 flag that shows the damage label; endHurt clears it.
	/// </summary>
	public float hurt;

	public float Casterer;

	public float animationSpeed;

	/// <summary>
	/// This is the damage label's vertical offset in pixels, subtracted from the bar's screen y.
	/// </summary>
	public float targetPos1;

	public Vector2 offset = new Vector2(0f, 1.5f);

	/// <summary>
	/// This is the extra upward shift in pixels for the bar and label.
	/// </summary>
	public float charSize;

	public GUISkin guiSkinn;

	/// <summary>
	/// This is 0/1; for a ghoul it marks that it has surfaced.
	/// </summary>
	public float hasSeen;

	/// <summary>
	/// This is 0/1; it blocks chase and attack, and recover clears it.
	/// </summary>
	public float cantWalk;

	public float walkOnce;

	/// <summary>
	/// This is 0/1; it blocks attack and makes Update face spawnPoint.
	/// </summary>
	public float confused;

	public string enemyName;

	/// <summary>
	/// This is 0/1; once it is 1, hits, chase and attack are ignored.
	/// </summary>
	public float dead;

	/// <summary>
	/// This is the per-mille chance of resisting each hit step.
	/// </summary>
	public float resist;

	public float strength;

	public Animation anii;

}
