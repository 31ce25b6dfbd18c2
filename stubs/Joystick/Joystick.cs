// Stand-in for the on-screen touch joystick: its position (-1..1 on each axis) follows a touch
// inside its GUITexture's area (pixelInset, in screen pixels) and goes back to zero when the touch ends.
using System;
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 position;

    void Update()
    {
        Rect area = ((GUITexture)GetComponent(typeof(GUITexture))).pixelInset;
        position = Vector2.zero;
        foreach (Touch touch in Input.touches)
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && area.Contains(touch.position))
            {
                position = new Vector2(Math.Clamp((touch.position.x - area.x) / area.width * 2 - 1, -1, 1),
                                       Math.Clamp((touch.position.y - area.y) / area.height * 2 - 1, -1, 1));
                break;
            }
    }
}
