using UnityEngine;

[System.Serializable]
public class camshake : MonoBehaviour {

	public camshake () {}

	Vector3 origin;

	public void Start () {
		origin = transform.localPosition;
	}

	public void Update () {
		float x = Random.Range(0.1f, -0.1f);
		float y = Random.Range(0.1f, -0.1f);
		float z = Random.Range(0.1f, -0.1f);
		// Each offset is taken from the starting local position, so the object shakes around it
		// and still follows its parent.
		transform.localPosition = origin + new Vector3(x, y, z);
	}

	public void Main () {}
}
