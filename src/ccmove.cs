/*
 * Drives a CharacterController from the input axes: Horizontal turns the object about y each
 * frame, and Vertical moves it along its facing, with SimpleMove adding gravity.
 */
using UnityEngine;

[System.Serializable]
public class ccmove : MonoBehaviour
{
    public float speed = 3.0f;
    public float rotateSpeed = 3.0f;

    public virtual void Update()
    {
        CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));

        transform.Rotate(0, Input.GetAxis("Horizontal") * rotateSpeed, 0);
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        float curSpeed = speed * Input.GetAxis("Vertical");
        controller.SimpleMove(forward * curSpeed);
    }
}
