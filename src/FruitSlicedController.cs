/*
 * Plays the slice sound on spawn; destroys the object when no camera renders it.
 */
using UnityEngine;

public class FruitSlicedController : MonoBehaviour {

	public AudioClip slice;	
		
	public void Start () {
		audio.PlayOneShot(slice);
	}

	public void Update () {
		
	}
	
	public void OnBecameInvisible () {
		Destroy (gameObject);
	}
}
