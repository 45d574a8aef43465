/*
 * Two walk modes; Alpha is zero and so the default.
 */
using UnityEngine;

public enum MegaWalkMode
{
    Alpha,
    Distance,
}
