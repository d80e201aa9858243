/*
 * Manages click targeting. Update keeps a marker on the selected target and drops the target when
 * it is destroyed, farther than 95 units, or the player has died. A mouse release raycasts up to
 * 200 units to pick, switch or clear a target by its tag. The choice is mirrored in
 * player.selectedTarget, and DeselectTarget clears both along with the info panels. Each frame
 * ends in checkOpen, which fills the panel for the current target and advances quest messages kept
 * in PlayerPrefs.
 */
using UnityEngine;
[System.Serializable]
public class selectionManager : MonoBehaviour
{
	public bool gotTarget;
	public Transform selectedTarget;
	/// <summary>
	/// Marker placed on the target; DeselectTarget parks it at y -50 to hide it.
	/// </summary>
	public GameObject selection;
	public playerMain player;
	public float Distance;
	public guiMain GUII;
	public Transform attackType;
	public GUIText textAble;
	public GUITexture textAble2;
	public GUITexture textAble3;
	public GUIText textAble4;
	/// <summary>
	/// The y of inV works as a flag: checkOpen sets it to 1 or 0 according to GUII.skillsOpened,
	/// and DeselectTarget resets it to 0.
	/// </summary>
	public Transform inV;
	public virtual void Start()
	{
		// GetFloat gives 0 for a missing key, so this only writes 0 when the key is missing or
		// already 0, leaving saved progress untouched.
		if (PlayerPrefs.GetFloat("theFirst") == 0)
		{
			PlayerPrefs.SetFloat("theFirst", 0);
		}
		if (PlayerPrefs.GetFloat("thesecond") == 0)
		{
			PlayerPrefs.SetFloat("thesecond", 0);
		}
	}
	public virtual void Update()
	{
		if (gotTarget == true)
		{
			// A destroyed target compares equal to null under Unity's object equality, so the
			// selection is cleared before its position is read.
			if (selectedTarget == null)
			{
				DeselectTarget();
				return;
			}
			Distance = Vector3.Distance(selectedTarget.position, transform.position);
			// The marker ends 0.2 above the target, so afterwards its position still differs from
			// the target's and this block repeats each frame in range, keeping the marker on a
			// moving target and player.combatt at 1.
			if (Distance < 95 && player.died == 0 && selection.transform.position != selectedTarget.position)
			{
				selection.transform.position = selectedTarget.position;
				Vector3 selectionPos = selection.transform.position;
				selectionPos.y = selectedTarget.position.y + 0.2f;
				selection.transform.position = selectionPos;
				player.combatt = 1;
			}
			// At exactly 95 neither branch applies, so the target is kept but the marker is not
			// moved.
			if (Distance > 95 || player.died == 1)
			{
				DeselectTarget();
			}
		}
		if (Input.GetMouseButtonUp(0) && GUII.touching == 0 && GUII.touching2 == 0 && player.walking == 0)
		{
			StartCoroutine(GUII.endText2());
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 200))
			{
				if (hit.transform.gameObject.tag == "npc")
				{
					// attackType's y position acts as the weapon switch: 0 means melee with range
					// under 4, 1 means bow with range under 75. Distance is the previous frame's
					// target's, so only a click on that target attacks; another npc is selected.
					if (attackType.position.y == 0 && selectedTarget == hit.transform && !(Distance <= 0) && !(Distance >= 4) && player.died == 0 && player.castlifeDrain == 0 && player.castFireBall == 0 && player.lightningAttack == 0)
					{
						player.meleeAttack = 1;
					}
					if (attackType.position.y == 1 && selectedTarget == hit.transform && !(Distance <= 0) && !(Distance >= 75) && player.died == 0 && player.castlifeDrain == 0 && player.castFireBall == 0 && player.lightningAttack == 0)
					{
						player.bowAttack = 1;
					}
					// Switching from the player to an npc goes through DeselectTarget so the
					// player panel is cleared; from another npc the selection is simply replaced
					// and checkOpen overwrites the npc panel.
					if (player.selectedTarget != null && player.selectedTarget.gameObject.tag == "Player")
					{
						DeselectTarget();
						selectedTarget = hit.transform;
						player.selectedTarget = selectedTarget;
						gotTarget = true;
						return;
					}
					selectedTarget = hit.transform;
					player.selectedTarget = selectedTarget;
					gotTarget = true;
					return;
				}
				else if (hit.transform.gameObject.tag == "quest")
				{
					DeselectTarget();
					selectedTarget = hit.transform;
					player.selectedTarget = selectedTarget;
					gotTarget = true;
					return;
				}
				else if (hit.transform.gameObject.tag == "Walkable")
				{
					// Clicking the ground drops an npc or quest target but leaves a selected
					// player, or no target, unchanged.
					if (player.selectedTarget != null && player.selectedTarget.gameObject.tag != "Player")
					{
						DeselectTarget();
						return;
					}
				}
				else if (hit.transform.gameObject.tag == "Player")
				{
					// Clicking the player toggles it: with no target it is selected, an npc target
					// is replaced by it, a player target is deselected, and a quest target is left
					// as is.
					if (player.selectedTarget == null)
					{
						selectedTarget = hit.transform;
						player.selectedTarget = selectedTarget;
						gotTarget = true;
						return;
					}
					else if (player.selectedTarget != null && player.selectedTarget.gameObject.tag == "npc")
					{
						DeselectTarget();
						selectedTarget = hit.transform;
						player.selectedTarget = selectedTarget;
						gotTarget = true;
						return;
					}
					else if (player.selectedTarget != null && player.selectedTarget.gameObject.tag == "Player")
					{
						DeselectTarget();
					}
				}
			}
			else 
			{
				// A click that hits nothing clears the panels only when no target is held, so an
				// existing target survives it.
				if (!gotTarget)
				{
					DeselectTarget();
				}
			}
		}
		checkOpen();
	}
	public virtual void DeselectTarget()
	{
		gotTarget = false;
		player.selectedTarget = null;
		selectedTarget = null;
		selection.transform.position = new Vector3(0, (-50), 0);
		textAble2.enabled = false;
		textAble.text = string.Empty;
		textAble3.enabled = false;
		textAble4.text = string.Empty;
		Vector3 inVPos = inV.position;
		inVPos.y = 0;
		inV.position = inVPos;
		GUII.skillsOpened = 0;
	}
	public virtual void checkOpen()
	{
		// With no target or an npc target, the skills arrow is moved to x 22 once, and diedAd is
		// lowered to y 0 unless the player has died.
		if (selectedTarget == null || selectedTarget.gameObject.tag == "npc")
		{
			if (GUII.skillsArrow.transform.position.x != 22)
			{
				if (player.died != 1)
				{
					Vector3 diedPos = player.diedAd.transform.position;
					diedPos.y = 0;
					player.diedAd.transform.position = diedPos;
				}
				Vector3 arrowPos = GUII.skillsArrow.transform.position;
				arrowPos.x = 22;
				GUII.skillsArrow.transform.position = arrowPos;
			}
		}
		if (selectedTarget != null)
		{
			if (selectedTarget.gameObject.tag == "npc")
			{
				enemyMain enemy = (enemyMain)selectedTarget.GetComponent(typeof(enemyMain));
				textAble2.enabled = true;
				textAble.text = enemy.enemyName + "\n" + string.Empty + "\n" + "Health " + Mathf.Round(enemy.statusHP) + "\n" + "Strength " + enemy.minDamage + "\n" + "Resist " + enemy.resist + "\n" + "Max Attack " + enemy.maxDamage;
			}
			else if (selectedTarget.gameObject.tag == "Player")
			{
				textAble3.enabled = true;
				if (GUII.skillsArrow.transform.position.x != 0.11f)
				{
					Vector3 arrowPos = GUII.skillsArrow.transform.position;
					arrowPos.x = 0.11f;
					GUII.skillsArrow.transform.position = arrowPos;
				}
				// When skillsOpened is not 1 the label reads Statbook and inV goes to y 1; when it
				// is 1 the label reads Inventory and inV goes to 0. The inequality checks make
				// each write happen only on a change.
				if (GUII.skillsOpened != 1 && inV.position.y != 1)
				{
					GUII.skillsTextt.text = "Statbook";
					Vector3 inVPos = inV.position;
					inVPos.y = 1;
					inV.position = inVPos;
				}
				if (GUII.skillsOpened == 1 && inV.position.y != 0)
				{
					GUII.skillsTextt.text = "Inventory";
					Vector3 inVPos = inV.position;
					inVPos.y = 0;
					inV.position = inVPos;
				}
				if (player.diedAd.transform.position.y != 2)
				{
					Vector3 diedPos = player.diedAd.transform.position;
					diedPos.y = 2;
					player.diedAd.transform.position = diedPos;
				}
				textAble4.text = "Level " + player.levelDisplayed + "\n" + "Exp " + Mathf.Round(player.expCur) + " / " + Mathf.Round(player.exptoGo) + "\n" + "Health " + Mathf.Round(player.statusHP) + " / " + player.statusMaxHP + "\n" + "Dexterity " + Mathf.Round(player.statusDex) + " / " + player.statusMaxDex + "\n" + "Mana " + Mathf.Round(player.statusMana) + " / " + player.statusMaxMana + "\n" + "Attack " + Mathf.Round(player.statusAttack) + " / " + player.focus + "\n" + "Strength " + player.strength + "  Mana " + player.wisdom + "\n" + "Focus " + player.focus + "  Resist " + player.resist + "\n" + "Luck " + player.luck + "  " + player.regen + "\n" + "Melee " + player.meleeAbility + "  Archery " + player.archeryAbility;
			}
			else if (selectedTarget.gameObject.tag == "quest")
			{
				// Each pass over thefirstMessage with no text open steps theFirst from 0 to 1 to
				// 2. Setting GUII.textOpen to 1 blocks the next check in the same call, so with
				// theFirst at 0 only "help me" shows, and "im trapped" waits until textOpen is no
				// longer 1.
				if (selectedTarget.gameObject.name == "thefirstMessage" && PlayerPrefs.GetFloat("theFirst") == 0 && GUII.textOpen != 1)
				{
					PlayerPrefs.SetFloat("theFirst", 1);
					GUII.theText.text = "help me";
					Vector3 textPos = GUII.theText.transform.position;
					textPos.x = 0.5f;
					GUII.theText.transform.position = textPos;
					GUII.textOpen = 1;
				}
				if (selectedTarget.gameObject.name == "thefirstMessage" && PlayerPrefs.GetFloat("theFirst") == 1 && GUII.textOpen != 1)
				{
					PlayerPrefs.SetFloat("theFirst", 2);
					GUII.theText.text = "im trapped";
					Vector3 textPos = GUII.theText.transform.position;
					textPos.x = 0.5f;
					GUII.theText.transform.position = textPos;
					GUII.textOpen = 1;
				}
				// The second message waits until theFirst is at least 2, then shows once by
				// setting thesecond to 1.
				if (selectedTarget.gameObject.name == "thesecondMessage" && PlayerPrefs.GetFloat("thesecond") == 0 && !(PlayerPrefs.GetFloat("theFirst") < 2) && GUII.textOpen != 1)
				{
					PlayerPrefs.SetFloat("thesecond", 1);
					GUII.theText.text = "ill help him";
					Vector3 textPos = GUII.theText.transform.position;
					textPos.x = 0.5f;
					GUII.theText.transform.position = textPos;
					GUII.textOpen = 1;
				}
			}
		}
	}
	public virtual void Main()
	{
	}
	public selectionManager()
	{
		gotTarget = false;
	}
}
