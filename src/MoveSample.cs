/*
 * Starts an endless ping-pong iTween move of two units along x, after 0.1 seconds.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
