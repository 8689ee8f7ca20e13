/*
 * Asset holding a graph of dialogue nodes. The Graph attribute on Items names StartItem as the
 * field holding the entry node. Description reads and writes the serialized description text.
 */
using NodeInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace NodeInspector.DialogueNodes
{
    [CreateAssetMenu(menuName = "NodeInspector/Action")]
    public class DialogueSequence : ScriptableObject, BaseSequence
    {
        [TextArea(5, 5)]
        public string description;
        [Graph("StartItem")]
        public List<DialogueNode> Items;
        public DialogueNode StartItem;

        public string Description { get => description; set => description = value; }
    }
}
