/*
 * Spins the object about its local Y axis at a frame-rate-independent rate.
 */
using UnityEngine;

public class CollectibleAnimation : MonoBehaviour
{
    public float rotationDegreePerSecond = 30;
    
    void Update ()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotationDegreePerSecond);
    }
}
