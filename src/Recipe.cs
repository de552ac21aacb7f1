using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One recipe of the kitchen station: the prop of each of its steps, in order.
/// </summary>
[Serializable]
public class Recipe
{
    public List<GameObject> steps;
}
