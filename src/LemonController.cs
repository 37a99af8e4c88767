using UnityEngine;

[System.Serializable]
public class LemonController : MonoBehaviour {

	//FRUIT CONTROLLER
	
	public GameObject lemonS;
	public GameObject splashGreen;
	public GameObject splashBlue;
	public float x;
	public float y;
	public int speed;
	public int rand;
	public MouseController playerController;
	public AudioClip throwSound;

	
	public virtual void  slice (){
		// Spawned before the score and Destroy calls so the sliced object appears where the whole
		// fruit was.
		Instantiate(lemonS, transform.position, transform.rotation);
		//Increment the score here!  It feels better if the player gets points before the game object is destroyed.
		
		rand = Random.Range(1,10);
		
		if(rand == 1){
			playerController.incrementBonusScore();
			// Splashes use the x and y cached in Update (2 units left of the fruit) at a fixed z
			// of 10.
			Instantiate(splashBlue, new Vector3(x,y,10), Quaternion.identity);
		}else{
			playerController.incrementScore();
			Instantiate(splashGreen, new Vector3(x,y,10), Quaternion.identity);
		}
		
		Destroy(gameObject);
	}
	
	public virtual void  Start (){
		audio.PlayOneShot(throwSound);
		// Needs an object tagged "Player" with a MouseController in the scene when the fruit
		// spawns.
		playerController = (MouseController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MouseController));
		speed = 200;
	}
	
	public virtual void  Update (){
		
		x = transform.position.x - 2;
		y = transform.position.y;
		
		//Rotate the Game Object around the X-axis
		transform.Rotate(Vector3.right * speed * Time.deltaTime);
	}
	
	public virtual void  OnBecameInvisible (){
		// Destroy this Game Object when the Game Object is no longer in camera view (ie. when it falls off the screen on one of its sides).
		Destroy(gameObject);
	}
	
	public virtual void  OnTriggerEnter ( Collider hitObject  ){
		//Check if the player collided with the Game Object that is using this script.
		if(hitObject.gameObject.tag == "Player"){
			slice();
		}
	}
	

	public virtual void  Main (){
	}
}
