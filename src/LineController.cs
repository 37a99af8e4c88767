using UnityEngine;

[System.Serializable]
public class LineController : MonoBehaviour {

	//Line Controller 
	
	public bool hit;
	public int count;
	public MouseController playerController;
	public AudioClip liveMinus;

	// Use this for initialization
	public virtual void  Start (){
		playerController = (MouseController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MouseController));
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
		if(MainMenu2Controller.levelSelected == "Classic"){
			if(objectHit.gameObject.tag == "Apple" || objectHit.gameObject.tag == "Pineapple" || objectHit.gameObject.tag == "Lemon"){
			count++;
			Debug.Log("Before Method");
			// The sound and life loss happen before Destroy and apply once for each fruit that
			// enters the trigger.
			audio.PlayOneShot(liveMinus);
			playerController.decreaseLive();
			Destroy(objectHit.gameObject);
		}else{
			// Non-fruit objects are logged and removed without costing a life.
			Debug.Log("Game Object: " + objectHit.gameObject);
			Destroy(objectHit.gameObject);
		}
		}else{
			Destroy(objectHit.gameObject);
		}
	}
	

	public virtual void  Main (){
	}
}
