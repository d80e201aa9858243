using UnityEngine;

[System.Serializable]
public class camshake : MonoBehaviour {

	public camshake () {}

	public void Start () {
	}

	public void Update () {
		float x = Random.Range(0.1f, -0.1f);
		float y = Random.Range(0.1f, -0.1f);
		float z = Random.Range(0.1f, -0.1f);
		// Offsets add up every frame, so the position drifts without returning.
		transform.position += new Vector3(x, y, z);
	}

	public void Main () {}
}
