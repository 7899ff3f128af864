/*
 * Serializable enum; TrafficManager enables arrow-key steering only while the player's mode is
 * NULL.
 */
using UnityEngine;

[System.Serializable()]
public enum ORIENTMODE
{
	NULL,
	TILT,
	SWIPE
}
