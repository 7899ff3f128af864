/*
 * Removes this object when a collider named PlayerCharacter enters its trigger.
 */
using UnityEngine;

public class CollectibleObject : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "PlayerCharacter")
        {
            Destroy(gameObject);
        }
    }
}
