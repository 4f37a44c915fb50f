/*
 * Serializable Unity component whose virtual Update and Main are empty, doing nothing unless
 * overridden.
 */
using System;
using UnityEngine;

[Serializable]
public class galopeteste : MonoBehaviour
{
    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
