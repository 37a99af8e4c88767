/*
 * Plays a throw sound on start and removes itself when off-screen, on hitting a line-tagged
 * collider, or after touching the player, where the selected mode decides the outcome.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class BombController : MonoBehaviour
{	
	public int speed;
	public MouseController playerController;
	public UnityEngine.AudioClip bomb;
	public UnityEngine.AudioClip throwSound;

	public virtual void Start()
	{
		audio.PlayOneShot(throwSound);
		speed = 200;
	}

	public virtual void Update()
	{
		
	}

	public virtual void OnBecameInvisible()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Returning IEnumerator makes Unity run this as a coroutine, so the one-second wait below
	/// works.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider hitObject)
	{
		if (hitObject.gameObject.tag == "Line" || hitObject.gameObject.tag == "LineLeft" || hitObject.gameObject.tag == "LineRight")
		{
			Debug.Log("Player Hit Bomb");
			Destroy(gameObject);
		}
		else if (hitObject.gameObject.tag == "Player")
		{
			if (MainMenu2Controller.levelSelected == "Classic")
			{
				Application.LoadLevel(3);
			}
			else
			{
				audio.PlayOneShot(bomb);
				yield return new WaitForSeconds(1);
				Destroy(gameObject);

				// Reached only after the wait; Arcade resets the score to 0 and Ninja subtracts
				// 10.
				if (MainMenu2Controller.levelSelected == "Arcade")
					MouseController.score = 0;
				else if (MainMenu2Controller.levelSelected == "Ninja")
					MouseController.score -= 10; 
			}
		}
	}
}
