/*
 * Unity component holding a public float amountofGold that starts at zero; its Main method is
 * empty.
 */
using UnityEngine;
using System;

[Serializable]
public class goldAmount : MonoBehaviour{

        public float amountofGold = 0.00f;

        public void Main()
        {
        }
}
