/*
 * Five states, CREATE through ROTATING, valued zero to four in order.
 */
using System;
using UnityEngine;

[Serializable, ExecuteInEditMode]
public enum state
{
	CREATE,
	INACTIVE,
	MOVING,
	SCALING,
	ROTATING
}
