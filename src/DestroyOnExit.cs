/*
 * Destroys the Collider component of any 3D collider that leaves this trigger.
 */
using UnityEngine;

public class DestroyOnExit : MonoBehaviour {

    void OnTriggerExit(Collider other)
    {
        Destroy(other);
    }
}
