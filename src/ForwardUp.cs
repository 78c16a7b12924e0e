/*
 * Each frame forces the object's forward axis to point straight up, overriding whatever rotation
 * set it.
 */
using UnityEngine;

public class ForwardUp : MonoBehaviour {
    void Start() {
        
    }
    void Update() {
        transform.forward = Vector3.up;
    }
}
