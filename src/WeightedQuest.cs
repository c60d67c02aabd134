/*
 * Closes the generic ItemWeight over AbstractQuest as a Serializable class.
 */
using UnityEngine;
using System;
using BrivaVia;

[Serializable]
public class WeightedQuest : ItemWeight<AbstractQuest>
{
}
