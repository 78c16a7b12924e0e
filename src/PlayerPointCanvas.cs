using UnityEngine;

public class PlayerPointCanvas : MonoBehaviour {

    Vector3 scale;
	// Use this for initialization
	void Start () {
        scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        // Dividing by the root's X scale keeps the marker's size as the tank grows. It is held 1.5
        // units above the root.
        transform.localScale = scale / transform.root.localScale.x;

        transform.position = new Vector3(transform.position.x, transform.root.position.y + 1.5f, transform.position.z);
	}
}
