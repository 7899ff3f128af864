/*
 * Four relative directions plus NULL, which TrafficManager's direction helpers return and compare
 * against.
 */
using UnityEngine;

[System.Serializable()]
public enum PSDirect
{
	NULL = 0,
	LEFT,
	RIGHT,
	FORWARD,
	BACKWARD
}
