/*
 * Starts with cam1 on and cam2 off; each press of C toggles both, so they always stay opposite.
 */
using UnityEngine;

[System.Serializable]
public class switchcams : MonoBehaviour
{
    public Camera cam1;
    public Camera cam2;

    public virtual void Start()
    {
        cam1.enabled = true;
        cam2.enabled = false;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            cam1.enabled = !cam1.enabled;
            cam2.enabled = !cam2.enabled;
        }
    }
}
