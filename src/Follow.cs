/*
 * Each frame moves this object to the followed object's position while keeping its own z.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
    public GameObject ObjectToFollow;
    private Vector3 tempVec3 = Vector3.zero;

    void Update () 
    {
        tempVec3 = ObjectToFollow.transform.position;
        tempVec3.z = this.transform.position.z;
        this.transform.position = tempVec3;
    }
}
