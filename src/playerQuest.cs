/*
 * Declares an empty serializable component whose Main and constructor do nothing.
 */
using UnityEngine;
[System.Serializable]
public class playerQuest : MonoBehaviour
{

	public virtual void Main()
	{
	}
	public playerQuest()
	{
	}
}
