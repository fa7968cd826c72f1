/*
 * Camera event states: Start, PlayNow, Turn, or None.
 */
using UnityEngine;

public enum CameraEventState
{
	Start,
	PlayNow,
	Turn,
	None
};
