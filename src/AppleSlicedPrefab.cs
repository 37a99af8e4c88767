using UnityEngine;

[System.Serializable]
public class AppleSlicedPrefab : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	/// <summary>
	/// Unity calls this when no camera renders the object any more, so pieces that drop out of view
	/// free themselves.
	/// </summary>
	public virtual void OnBecameInvisible() {
		Destroy(gameObject);
	}
	
	public virtual void Main() {
	}
}
