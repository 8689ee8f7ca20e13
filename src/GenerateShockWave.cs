/*
 * On collision, casts a ray toward the first contact point; on a mask hit within 100 units, prefab
 * spawns there, facing the surface normal. particleSystem then spawns here and this object is
 * destroyed.
 */
using UnityEngine;

public class GenerateShockWave : MonoBehaviour {

    public GameObject prefab;
    public GameObject particleSystem;
    public LayerMask mask = -1;

    void OnCollisionEnter(Collision collision)
    {
        Vector3 direction = collision.contacts[0].point - gameObject.transform.position;
        Ray ray = new Ray(gameObject.transform.position, direction);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 100f, mask) == true)
        {
            GameObject SW = (GameObject)Instantiate(prefab);
            SW.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
            SW.transform.position = hit.point;
            // Pushes the spawned object 0.1 units off the surface along the normal.
            SW.transform.position += SW.transform.forward * 0.1f;
        }

        Instantiate(particleSystem, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
    }

}
