/*
 * Two follow modes; Alpha is zero and so the default.
 */
using UnityEngine;

public enum MegaFollowMode
{
    Alpha,
    Distance,
}
