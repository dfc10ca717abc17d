/*
 * Small struct with public fields that pair an index and a name with a distance.
 */
using UnityEngine;

struct casthit
{
    public int index;
    public float distance;
    public string name;
}
