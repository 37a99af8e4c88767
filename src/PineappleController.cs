/*
 * Runs one thrown pineapple: it plays the throw sound on start and tracks a splash position each
 * frame. When a collider tagged Player enters its trigger, it leaves a sliced copy, awards a
 * normal or bonus score with a matching splash, and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class PineappleController : MonoBehaviour
{
	public GameObject pineappleS;
	public GameObject splashOrange;
	public GameObject splashBlue;
		
	public float x;
	public float y;
		
	public int speed;
	public int rand;
		
	public MouseController playerController;
		
	public AudioClip throwSound;

	public virtual void slice()
	{
		Instantiate(pineappleS, this.transform.position, this.transform.rotation);		
		// Integer Random.Range excludes the upper bound, so rand is 1 to 9 and the bonus branch
		// runs about one time in nine.
		rand = UnityEngine.Random.Range(1, 10);
		
		if (rand == 1)
		{
			playerController.incrementBonusScore();
			// The splash uses x and y as last set in Update, which is 2 units left of the
			// pineapple, at a fixed depth of 10.
			Instantiate(splashBlue, new Vector3(x, y, 10), Quaternion.identity);
		}
		else
		{
			playerController.incrementScore();
			Instantiate(splashOrange, new Vector3(x, y, 10), Quaternion.identity);
		}
			
		Destroy(this.gameObject);
	}

	public virtual void Start () {
		this.audio.PlayOneShot(throwSound);
			
		// Start needs an object tagged Player that carries a MouseController, because slice calls
		// into it.
		playerController = (MouseController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MouseController));
		speed = 200;
	}

	public virtual void Update () {
		x = this.transform.position.x - 2;
		y = this.transform.position.y;
	}

	public virtual void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}

	public virtual void OnTriggerEnter(Collider hitObject)
	{
		if (hitObject.gameObject.tag.Equals("Player"))
			slice();
	}
}
