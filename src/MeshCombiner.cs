/*
 * Merges the meshes of this object and its children into one mesh on this object's MeshFilter,
 * hiding the source objects.
 */
using UnityEngine;


[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]


public class MeshCombiner : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
		
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		
		for(int i=0; i<meshFilters.Length; i++){
			
			combine[i].mesh =  meshFilters[i].sharedMesh;
			combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
			
			// GetComponentsInChildren includes this object's own MeshFilter, so this object is
			// deactivated here too and reactivated after combining.
			meshFilters[i].gameObject.active = false;
		}
		
		((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh = new Mesh();
		((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh.CombineMeshes(combine);
		transform.gameObject.active = true;
		
	}
}
