/*
 * Holds an array of particle systems and, in Start, finds the GameManager object and keeps its
 * gamemanager component in gm.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class humantrigger : MonoBehaviour
{
    public ParticleSystem[] humangroups;
    private bool exited;
    private int lasttrigger = 99;
    private GameObject gameman;
    private gamemanager gm;

    public virtual void  Start()
    {
        gameman = GameObject.Find("GameManager");
        gm = (gamemanager) gameman.GetComponent("gamemanager");
    }
}
