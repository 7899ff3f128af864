/*
 * Declares a serializable enum of four values with no logic of its own.
 */
using UnityEngine;

[System.Serializable()]
public enum MovementTransferOnJump {
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
