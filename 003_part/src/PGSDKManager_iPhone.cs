/*
 * Overrides nothing, so every call falls back to the base defaults.
 */
using UnityEngine;

public class PGSDKManager_iPhone : PGSDKManager
{
}
