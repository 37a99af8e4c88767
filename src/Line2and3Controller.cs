using UnityEngine;

[System.Serializable]
public class Line2and3Controller : MonoBehaviour {


	//Line Controller (l, r)
	
	public bool hit;
	public int count;

	// Use this for initialization
	public virtual void  Start (){
		hit = false;
		count = 0;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	//Update is called once per frame
                   
	}
	
	//GET IMAGE FROM BEING DESTROYED
	public virtual void  OnTriggerEnter ( Collider objectHit  ){
		//Check if the Game Object that collided with the Game Object with the Line Controller script is one of the three following objects: Apple, Pineapple, or Lemon.
		if(objectHit.gameObject.tag == "Apple" || objectHit.gameObject.tag == "Pineapple" || objectHit.gameObject.tag == "Lemon"){
			// Counts only fruit tags; anything else crossing the line is logged and then removed
			// as well.
			count++;
			// Every object that enters is destroyed, so nothing passes this line.
			Destroy(objectHit.gameObject);
		}else{
			Debug.Log("Game Object: " + objectHit.gameObject);
			Destroy(objectHit.gameObject);
		}
	}
	

	public virtual void  Main (){
	}
}
