/*
 * On start, loads the scene named level0, which replaces the current scene. Update and Main do
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class goPlay : MonoBehaviour
{
    public goPlay()
    {
    }

    public virtual void Start() => Application.LoadLevel("level0");

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
