using UnityEngine;
[System.Serializable]
public class selectionManager : MonoBehaviour
{
	public bool gotTarget;
	public Transform selectedTarget;
	public GameObject selection;
	public playerMain player;
	public float Distance;
	public guiMain GUII;
	public Transform attackType;
	public GUIText textAble;
	public GUITexture textAble2;
	public GUITexture textAble3;
	public GUIText textAble4;
	public Transform inV;
	public virtual void Start()
	{
		// GetFloat returns 0 for a missing key, so these writes only create the keys with their
		// default 0 and never reset saved progress.
		if (PlayerPrefs.GetFloat("theFirst") == ((double)0))
		{
			PlayerPrefs.SetFloat("theFirst", ((float)0));
		}
		if (PlayerPrefs.GetFloat("thesecond") == ((double)0))
		{
			PlayerPrefs.SetFloat("thesecond", ((float)0));
		}
	}
	public virtual void Update()
	{
		if (gotTarget == true)
		{
			if ((selectedTarget == null))
			{
				DeselectTarget();
				return;
			}
			Distance = Vector3.Distance(selectedTarget.position, ((Component)(this)).transform.position);
			// The marker is moved only when it is not already on the target, and lifted 0.2 above
			// the target's position so it sits just over it.
			if ((Distance < 95) && player.died == 0 && !((selection.transform.position == selectedTarget.position)))
			{
				selection.transform.position = selectedTarget.position;
				float i = selectedTarget.position.y + 0.2f;
				Vector3 selectionPos = selection.transform.position;
				selectionPos.y = i;
				selection.transform.position = selectionPos;
				player.combatt = 1;
			}
			// Beyond 95 units or on death the selection is dropped; exactly 95 neither moves the
			// marker nor deselects.
			if ((Distance > 95) || player.died == 1)
			{
				DeselectTarget();
			}
		}
		if (Input.GetMouseButtonUp(0) && GUII.touching == 0 && GUII.touching2 == 0 && player.walking == 0)
		{
			StartCoroutine(GUII.endText2());
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = (default(RaycastHit));
			if ((Physics.Raycast(ray, out hit, 200)))
			{
				if ((((Component)(hit.transform)).gameObject.tag == "npc"))
				{
					// attackType's y position acts as the weapon switch: 0 means melee with range
					// under 4, 1 means bow with range under 75. Distance is the previous frame's
					// target's, so only a click on that target attacks; another npc is selected.
					if (attackType.position.y == 0 && selectedTarget == hit.transform && !((Distance <= 0)) && !((Distance >= 4)) && player.died == 0 && player.castlifeDrain == 0 && player.castFireBall == 0 && player.lightningAttack == 0)
					{
						player.meleeAttack = 1;
					}
					if (attackType.position.y == 1 && selectedTarget == hit.transform && !((Distance <= 0)) && !((Distance >= 75)) && player.died == 0 && player.castlifeDrain == 0 && player.castFireBall == 0 && player.lightningAttack == 0)
					{
						player.bowAttack = 1;
					}
					// Switching from a selected Player to an npc clears the player stat panel
					// first, so both panels are never shown together.
					if (!((player.selectedTarget == null)) && ((Component)(player.selectedTarget)).gameObject.tag == "Player")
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
				else if ((((Component)(hit.transform)).gameObject.tag == "quest"))
				{
					DeselectTarget();
					selectedTarget = hit.transform;
					player.selectedTarget = selectedTarget;
					gotTarget = true;
					return;
				}
				else if ((((Component)(hit.transform)).gameObject.tag == "Walkable"))
				{
					// Clicking the ground drops an npc or quest target but keeps a selected
					// Player.
					if (!((player.selectedTarget == null)) && !((((Component)(player.selectedTarget)).gameObject.tag == "Player")))
					{
						DeselectTarget();
						return;
					}
				}
				else if ((((Component)(hit.transform)).gameObject.tag == "Player"))
				{
					if ((player.selectedTarget == null))
					{
						selectedTarget = hit.transform;
						player.selectedTarget = selectedTarget;
						gotTarget = true;
						return;
					}
					else if (!((player.selectedTarget == null)) && (((Component)(player.selectedTarget)).gameObject.tag == "npc"))
					{
						DeselectTarget();
						selectedTarget = hit.transform;
						player.selectedTarget = selectedTarget;
						gotTarget = true;
						return;
					}
					else if (!((player.selectedTarget == null)) && (((Component)(player.selectedTarget)).gameObject.tag == "Player"))
					{
						DeselectTarget();
					}
				}
			}
			else 
			{
				// A click that hits nothing within 200 units only clears state when nothing is
				// selected.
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
		// Parks the selection marker at y -50, out of view, instead of disabling it.
		selection.transform.position = new Vector3(0, (-50), 0);
		textAble2.enabled = false;
		textAble.text = string.Empty;
		textAble3.enabled = false;
		textAble4.text = string.Empty;
		Vector3 inVPos = inV.position;
		// inV y of 0 hides the inventory/statbook panel; 1 shows it, as checkOpen sets.
		inVPos.y = 0;
		inV.position = inVPos;
		GUII.skillsOpened = 0;
	}
	public virtual void checkOpen()
	{
		enemyMain x;
		if ((selectedTarget == null) || ((((Component)(selectedTarget)).gameObject.tag == "npc")))
		{
			// x of 22 pushes the skills arrow off screen whenever no Player is selected; 0.11
			// brings it back.
			if (!((((Component)(GUII.skillsArrow)).transform.position.x == 22)))
			{
				if (!((player.died == 1)))
				{
					Vector3 diedPos = player.diedAd.transform.position;
					diedPos.y = 0;
					player.diedAd.transform.position = diedPos;
				}
				Vector3 arrowPos = ((Component)(GUII.skillsArrow)).transform.position;
				arrowPos.x = 22;
				((Component)(GUII.skillsArrow)).transform.position = arrowPos;
			}
		}
		if (!((selectedTarget == null)))
		{
			if ((((Component)(selectedTarget)).gameObject.tag == "npc"))
			{
				x = (enemyMain)(((Component)(selectedTarget)).GetComponent(typeof(enemyMain)));
				textAble2.enabled = true;
				textAble.text = x.enemyName + "\n" + string.Empty + "\n" + "Health " + Mathf.Round(((float)x.statusHP)) + "\n" + "Strength " + x.minDamage + "\n" + "Resist " + x.resist + "\n" + "Max Attack " + x.maxDamage;
			}
			else if ((((Component)(selectedTarget)).gameObject.tag == "Player"))
			{
				textAble3.enabled = true;
				if (((Component)(GUII.skillsArrow)).transform.position.x != 0.11f)
				{
					Vector3 arrowPos = ((Component)(GUII.skillsArrow)).transform.position;
					arrowPos.x = 0.11f;
					((Component)(GUII.skillsArrow)).transform.position = arrowPos;
				}
				if (!((GUII.skillsOpened == 1)) && !((inV.position.y == 1)))
				{
					GUII.skillsTextt.text = "Statbook";
					Vector3 inVPos = inV.position;
					inVPos.y = 1;
					inV.position = inVPos;
				}
				if ((GUII.skillsOpened == 1) && !((inV.position.y == 0)))
				{
					GUII.skillsTextt.text = "Inventory";
					Vector3 inVPos = inV.position;
					inVPos.y = 0;
					inV.position = inVPos;
				}
				if ((player.diedAd.transform.position.y != 2))
				{
					Vector3 diedPos = player.diedAd.transform.position;
					diedPos.y = 2;
					player.diedAd.transform.position = diedPos;
				}
				textAble4.text = "Level " + ((object)player.levelDisplayed).ToString() + "\n" + ((object)"Exp ").ToString() + Mathf.Round(((float)player.expCur)) + " / " + Mathf.Round(player.exptoGo) + "\n" + ((object)"Health ").ToString() + Mathf.Round(((float)player.statusHP)) + " / " + player.statusMaxHP + "\n" + ((object)"Dexterity ").ToString() + Mathf.Round(((float)player.statusDex)) + " / " + player.statusMaxDex + "\n" + ((object)"Mana ").ToString() + Mathf.Round(((float)player.statusMana)) + " / " + player.statusMaxMana + "\n" + ((object)"Attack ").ToString() + Mathf.Round(((float)player.statusAttack)) + " / " + player.focus + "\n" + ((object)"Strength ").ToString() + player.strength + ((object)"  Mana ").ToString() + player.wisdom + "\n" + ((object)"Focus ").ToString() + player.focus + ((object)"  ").ToString() + ((object)"Resist ").ToString() + player.resist + "\n" + ((object)"Luck ").ToString() + player.luck + ((object)"  ").ToString() + player.regen + "\n" + ((object)"Melee ").ToString() + player.meleeAbility + ((object)"  Archery ").ToString() + player.archeryAbility;
			}
			else if ((((Component)(selectedTarget)).gameObject.tag == "quest"))
			{
				// Quest progress in PlayerPrefs advances 0 to 1 to 2 for theFirst; each click
				// shows one line, and textOpen blocks the next until the open message is closed
				// elsewhere.
				if (((((Component)(selectedTarget)).gameObject).name == "thefirstMessage" && PlayerPrefs.GetFloat("theFirst") == 0 && !((GUII.textOpen == 1))))
				{
					PlayerPrefs.SetFloat("theFirst", ((float)1));
					GUII.theText.text = "help me";
					Vector3 textPos = ((Component)(GUII.theText)).transform.position;
					textPos.x = 0.5f;
					((Component)(GUII.theText)).transform.position = textPos;
					GUII.textOpen = 1;
				}
				// Because theFirst was just set to 1, this check would pass in the same call, but
				// textOpen is already 1 so the second line waits for a later click.
				if (((((Component)(selectedTarget)).gameObject).name == "thefirstMessage" && PlayerPrefs.GetFloat("theFirst") == 1 && !((GUII.textOpen == 1))))
				{
					PlayerPrefs.SetFloat("theFirst", ((float)2));
					GUII.theText.text = "im trapped";
					Vector3 textPos = ((Component)(GUII.theText)).transform.position;
					textPos.x = 0.5f;
					((Component)(GUII.theText)).transform.position = textPos;
					GUII.textOpen = 1;
				}
				// The second message needs theFirst to have reached 2, so both first lines must be
				// read before it.
				if (((((Component)(selectedTarget)).gameObject).name == "thesecondMessage" && PlayerPrefs.GetFloat("thesecond") == 0 && !((PlayerPrefs.GetFloat("theFirst") < 2)) && !((GUII.textOpen == 1))))
				{
					PlayerPrefs.SetFloat("thesecond", ((float)1));
					GUII.theText.text = "ill help him";
					Vector3 textPos = ((Component)(GUII.theText)).transform.position;
					textPos.x = 0.5f;
					((Component)(GUII.theText)).transform.position = textPos;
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
