/*
 * Unity component whose public OnMouseUp_GUI handler has an empty body.
 */
using UnityEngine;

public class Store_List_Lifepack_Element_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI()
    {
    }
}
