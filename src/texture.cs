/*
 * Animates a GUITexture by swapping it through five textures at 0.1 second steps, giving a loop of
 * about half a second. Update starts check every frame, but the doOnce gate lets only one run play
 * the sequence, and the others end at once.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class texture : MonoBehaviour
{
	public Texture ki;
	public Texture texture1;
	public Texture texture2;
	public Texture texture3;
	public Texture texture4;
	public float doOnce;
	public virtual void Update()
	{
		StartCoroutine(check());
	}
	public virtual IEnumerator check()
	{
		if (doOnce == 0)
		{
			doOnce = 1;
			yield return new WaitForSeconds(0.1f);
			((GUITexture)GetComponent(typeof(GUITexture))).texture = ki;
			yield return new WaitForSeconds(0.1f);
			((GUITexture)GetComponent(typeof(GUITexture))).texture = texture1;
			yield return new WaitForSeconds(0.1f);
			((GUITexture)GetComponent(typeof(GUITexture))).texture = texture2;
			yield return new WaitForSeconds(0.1f);
			((GUITexture)GetComponent(typeof(GUITexture))).texture = texture3;
			yield return new WaitForSeconds(0.1f);
			((GUITexture)GetComponent(typeof(GUITexture))).texture = texture4;
			// Clearing the gate right after the last swap lets the next frame restart the loop.
			doOnce = 0;
		}
	}
	public virtual void Main()
	{
	}
	public texture()
	{
		doOnce = 0;
	}
}
