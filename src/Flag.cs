/*
 * Records which side holds a flag: an enemy id from 1 to 4, or 5 for the player.
 */
using UnityEngine;

public class Flag : MonoBehaviour
{
	public int ownerId;
}
