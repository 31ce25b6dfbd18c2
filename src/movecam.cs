/*
 * Steers the attached object each frame from the Horizontal and Vertical input axes, turning it
 * about its vertical axis and moving it along its own forward direction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class movecam : MonoBehaviour
{
    public virtual void Start()
    {
        Application.targetFrameRate = 200;
    }

    public virtual void Update()
    {
        // Multiplying by deltaTime gives a turn rate independent of frame rate; a full axis of 1
        // turns 20 degrees per second.
        transform.Rotate(0, Input.GetAxis("Horizontal")*20*Time.deltaTime, 0);
        if (Input.GetAxis("Vertical") != 0)
        {
            transform.Translate((Input.GetAxis("Vertical")*Vector3.forward * 2 * Time.deltaTime));
        }
    }
}
