/*
 * Plain data holder pairing a prefab and its name with an ArrayList All and a Stack Available.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class PoolObjectModel
{
    #region Variable Declarations
    public GameObject Prefab;
    public ArrayList All { get; set; }
    public Stack Available { get; set; }
    public string PrefabName;
    #endregion
} 
