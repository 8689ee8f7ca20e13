/*
 * Whether a line explosion happens once or loops.
 */
using UnityEngine;

public enum LineExplosionType
{
    ONE, LOOP
}
