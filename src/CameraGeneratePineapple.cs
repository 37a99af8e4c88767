/*
 * Launches up to eleven random fruit prefabs from below the view, one every one to four seconds,
 * each at a random x with a random upward push. Start zeroes the counter, then runs the throwFruit
 * loop for the object's lifetime.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraGeneratePineapple : MonoBehaviour {
	public GameObject pineapple;
	public GameObject apple;
	public GameObject lemon;
	public GameObject bomb;
	public Vector3 upVector = new Vector3();
	private float myTime = 0;
	private float tempTime = 0;
	private GameObject tempObj;
	public int counter;
	public int xPos = 0;
	
	public virtual IEnumerator throwFruit() {
		while (true) {
			int randSeconds = 0;
			// Integer Range excludes its maximum, so x falls between -7 and 6 and the wait between
			// 1 and 4 seconds.
			xPos = Random.Range(-7, 7);
			randSeconds = Random.Range(1, 5);
			// Counter starts at 0, so fruit spawns at counts 0 through 10, eleven in all;
			// afterward the loop only waits.
			if (counter <= 10) {
				counter++;
				int randFruit = Random.Range(1, 4);
				if (randFruit == 1) {
					tempObj = (GameObject)Instantiate(pineapple, new Vector3(xPos, -10, 5), Quaternion.identity);
				} else if (randFruit == 2) {
					tempObj = (GameObject)Instantiate(apple, new Vector3(xPos, -10, 5), Quaternion.identity);
				} else if (randFruit == 3) {
					tempObj = (GameObject)Instantiate(lemon, new Vector3(xPos, -10, 5), Quaternion.identity);
				} else if (randFruit == 4) {
					tempObj = (GameObject)Instantiate(pineapple, new Vector3(xPos, -10, 5), Quaternion.identity);
				}
				tempObj.rigidbody.isKinematic = false;
				upVector.x = Random.Range(-250, 250);
				upVector.y = Random.Range(700, 900);
				tempObj.rigidbody.AddForce(upVector);
				if (randFruit == 1 || randFruit == 4) {
					tempObj.rigidbody.AddTorque(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100));
				}
			}
			yield return new WaitForSeconds(randSeconds);
		}
	}
	
	public virtual IEnumerator Start() {
		counter = 0;
		yield return StartCoroutine_Auto(throwFruit());
	}
	
	public virtual void Update() {
	}
	
	public virtual void Main() {
	}
	
}
