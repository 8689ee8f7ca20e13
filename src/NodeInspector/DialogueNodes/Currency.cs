/*
 * Asset pairing one currency type with an integer amount.
 */
using UnityEngine;
using World;

namespace NodeInspector.DialogueNodes
{
	public class Currency : ScriptableObject
    {
        public WorldConstance.Currency currency;
        public int count;
    }
}
