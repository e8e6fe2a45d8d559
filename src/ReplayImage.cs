/*
 * MonoBehaviour with Start and Update callbacks and no state of its own.
 */
using UnityEngine;

public class ReplayImage : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {

    }    
}
