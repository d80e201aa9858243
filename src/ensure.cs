/*
 * Serializable Unity component whose only method, Main, has an empty body.
 */
using UnityEngine;
using System;

[Serializable]
public class ensure : MonoBehaviour{

        public void Main()
        {
        }
}
