using UnityEngine;
using System.Collections;
[System.Serializable]
public class spawner : MonoBehaviour
{
	public GameObject monsterPrefab;
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject spawnPoint3;
	public GameObject spawnPoint4;
	public GameObject spawnPoint5;
	public GameObject spawnPoint6;
	public GameObject spawnPoint7;
	public GameObject spawnPoint8;
	public GameObject spawnPoint9;
	public GameObject spawnPoint10;
	public float playOneTime;
	public float spawnAmount;
	public float counted;
	public GameObject Target;
	public float Distance;
	public float lookatDistance;
	public virtual void Start()
	{
		// Target must exist under the exact name "Player" at Start, or trySpawn fails when it reads
		// Target.transform.
		Target = GameObject.Find("Player");
	}
	public virtual void Update()
	{
		// playOneTime and counted gate spawning to one attempt per six-second cycle: trySpawn runs
		// once, then end() resets both flags after the wait.
		if (playOneTime == 0)
		{
			playOneTime = 1;
			trySpawn();
		}
		if (playOneTime == 1 && counted == 0)
		{
			counted = 1;
			StartCoroutine(end());
		}
	}
	public virtual IEnumerator end()
	{
		yield return new WaitForSeconds(6);
		playOneTime = 0;
		counted = 0;
	}
	public virtual void trySpawn()
	{
		GameObject[] npcs = GameObject.FindGameObjectsWithTag("npc");
		Distance = Vector3.Distance(Target.transform.position, transform.position);
		// Spawns only while the player is nearer than lookatDistance and fewer npc-tagged objects
		// exist than spawnAmount; spawned monsters presumably count toward that cap only if the
		// prefab carries the npc tag.
		if (!(Distance >= lookatDistance) && !(npcs.Length >= spawnAmount))
		{
			spawnMonster();
		}
	}
	public virtual void spawnMonster()
	{
		// Random.Range with ints excludes the upper bound, so roll is 1 to 99. Exact multiples of
		// ten (10, 20 ... 90) match no band and leave point null, so no monster spawns on those
		// rolls.
		int roll = Random.Range(1, 100);
		GameObject point = null;
		if (roll > 90)
		{
			point = spawnPoint1;
		}
		if (roll > 80 && roll < 90)
		{
			point = spawnPoint2;
		}
		if (roll > 70 && roll < 80)
		{
			point = spawnPoint3;
		}
		if (roll > 60 && roll < 70)
		{
			point = spawnPoint4;
		}
		if (roll > 50 && roll < 60)
		{
			point = spawnPoint5;
		}
		if (roll > 40 && roll < 50)
		{
			point = spawnPoint6;
		}
		if (roll > 30 && roll < 40)
		{
			point = spawnPoint7;
		}
		if (roll > 20 && roll < 30)
		{
			point = spawnPoint8;
		}
		if (roll > 10 && roll < 20)
		{
			point = spawnPoint9;
		}
		if (roll > 0 && roll < 10)
		{
			point = spawnPoint10;
		}
		if (point != null)
		{
			GameObject monster = (GameObject)Instantiate(monsterPrefab, point.transform.position, point.transform.rotation);
			monster.transform.position = point.transform.position;
			// The spawn is scattered up to one unit around the point on x and z.
			Vector3 posX = monster.transform.position;
			posX.x += Random.Range(-1f, 1f);
			monster.transform.position = posX;
			Vector3 posZ = monster.transform.position;
			posZ.z += Random.Range(-1f, 1f);
			monster.transform.position = posZ;
		}
	}
	public virtual void Main()
	{
	}
}
