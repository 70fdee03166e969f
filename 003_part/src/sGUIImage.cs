using UnityEngine;

/// <summary>
/// A plain sGUI image: its texture is the inherited BaseTexture.
/// </summary>
public class sGUIImage : sBaseComponents
{
}
