/*
 * Asset, created from the Assets menu, that holds the list of MissionType entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu()]
public class MissionDatabase : ScriptableObject 
{
    public List<MissionType> missions;
}
