/*
 * Holds a section's list of enemy waves, as set on the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyInSection : MonoBehaviour
{
    public List<EnemyWave> mWaves;
}
