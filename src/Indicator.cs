using System.Collections.Generic;
using UnityEngine;

public class Indicator : MonoBehaviour
{
    public List<GameObject> Enemies = new List<GameObject>();
}
