/*
 * Destroys this object lifespan seconds after it passes more than one unit behind the main camera.
 */
using UnityEngine;

public class AutoDestrucor : MonoBehaviour 
{ 

    public float lifespan;


    void Update()  
    { 
        if(transform.gameObject.transform.position.z - Camera.mainCamera.transform.position.z < -1)
            Destroy(transform.gameObject, lifespan);


    } 


}
