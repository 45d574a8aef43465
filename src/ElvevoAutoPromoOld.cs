/*
 * Component whose constructor and Main method are both empty, so it has no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class ElvevoAutoPromoOld : MonoBehaviour
{
    public ElvevoAutoPromoOld()
    {
    }

    public virtual void Main()
    {
    }
}
