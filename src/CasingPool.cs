/*
 * Keeps a list of inactive casing objects created under this transform, hands them out from the
 * front and takes them back at the end. Start registers the single static instance and creates
 * MaxCasings objects. Obtain doubles the pool whenever the count handed out reaches MaxCasings or
 * the list is empty, then raises MaxCasings to the new size.
 */
using UnityEngine;
using System.Collections.Generic;

public class CasingPool : MonoBehaviour {
    public GameObject Prefab;
    public int MaxCasings;
    private List<GameObject> casings = new List<GameObject>();
    
    private int sizeOfPool;

    private int casingsSpawned;

    private static readonly Vector3 InvalidPosition = new Vector3 (-1f, -1f, 0f);
    private static CasingPool instance;
    private const string TAG = "CasingPool";

    private void Start(){
        instance = this;
        growPool (MaxCasings);
    }
    
    
    public GameObject Obtain(){
        if (casingsSpawned >= MaxCasings || casings.Count == 0) {
            // With MaxCasings 10 and ten casings out, the pool grows to 20: ten new objects are
            // added and MaxCasings becomes 20.
            growPool (sizeOfPool * 2);
            MaxCasings = sizeOfPool;
        }
        GameObject go = casings [0];
        casings.RemoveAt (0);
        casingsSpawned++;
        return go;
    }

    public static CasingPool Get(){
        return instance;
    }
    
    void growPool(int grow){
        // Adds objects from the current size up to grow, which becomes the size.
        for (int i = sizeOfPool; i < grow; i++) {
            GameObject go = Instantiate (Prefab, InvalidPosition, Quaternion.identity);
            go.transform.parent = transform;
            go.GetComponent<Casing> ().source = this;
            go.SetActive (false);
                casings.Add(go);
        }
        sizeOfPool = grow;
    }
    
    public void Free(GameObject casing){
        casing.SetActive (false);
        casing.GetComponent<Casing>().Reset();
        casings.Add(casing);
        casingsSpawned--;
    }
}
