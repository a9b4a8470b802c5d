/*
 * Stores one public integer, type, editable in the Unity Inspector.
 */
using UnityEngine;

public class TypeScript : MonoBehaviour
{

    public int type;

}
