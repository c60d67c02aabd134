/*
 * Declares DungeonHelper, a class with no members, so it does nothing.
 */
using UnityEngine;
using Google2u;


public class DungeonHelper
{
	
}
