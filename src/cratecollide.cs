/*
 * Replaces the crate with a busted prefab when hit. A tank projectile always breaks it, while the
 * tank itself must move faster than 200 units per second.
 */
using UnityEngine;

[System.Serializable]
public class cratecollide : MonoBehaviour
{
    public GameObject bustedPrefab;

    Vector3 point;
    Vector3 velocity;

    public virtual void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.tag == "tankprojectile") || (collision.gameObject.tag == "tank"))
        {
            // The sampled point is 0.2 local units below the hitter's pivot, so GetPointVelocity
            // includes spin as well as travel. The hitter must have a rigidbody.
            point = collision.gameObject.transform.TransformPoint(new Vector3(0, -0.2f, 0));
            velocity = collision.gameObject.rigidbody.GetPointVelocity(point);

            print("collider.gameObject.name=" + collision.gameObject.name + ", mag=" + velocity.magnitude);

            if (collision.gameObject.tag == "tank")
            {
                if (velocity.magnitude > 200)
                {
                    Instantiate(bustedPrefab, transform.position, Quaternion.identity);
                    Destroy(this.gameObject);
                }
            }
            else
            {
                Instantiate(bustedPrefab, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        print("crate trigger enter==============="+other.collider.name);
    }
}
