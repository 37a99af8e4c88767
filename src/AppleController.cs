/*
 * Spins about its x axis each frame and, on touching the Player-tagged object, spawns a sliced
 * copy and a splash, adds score through the player's MouseController, then destroys itself;
 * leaving view also destroys it.
 */
using UnityEngine;

[System.Serializable]
public class AppleController : MonoBehaviour
{
    public GameObject appleS;
    public GameObject splashPeach;
    public GameObject splashBlue;
    public float x;
    public float y;
    public int speed;
    public int rand;
    public MouseController playerController;
    public AudioClip throwSound;

    public virtual void slice()
    {
        Object.Instantiate(appleS, transform.position, transform.rotation);
        // Integer Range excludes the upper bound, so rand is 1 to 9 and the bonus branch runs
        // about one slice in nine.
        rand = UnityEngine.Random.Range(1, 10);
        if (rand == 1)
        {
            playerController.incrementBonusScore();
            Object.Instantiate(splashBlue, new Vector3(x, y, 10), Quaternion.identity);
        }
        else
        {
            playerController.incrementScore();
            Object.Instantiate(splashPeach, new Vector3(x, y, 10), Quaternion.identity);
        }
        Object.Destroy(gameObject);
    }

    public virtual void Start()
    {
        audio.PlayOneShot(throwSound);
        // Looked up once at spawn; slice relies on it, so a Player-tagged object with a
        // MouseController must exist by then.
        playerController = (MouseController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MouseController));
        speed = 200;
    }

    public virtual void Update()
    {
        // Refreshed every frame so slice puts the splash 2 units left of the current position, at
        // z 10.
        x = transform.position.x - 2;
        y = transform.position.y;
        transform.Rotate(Vector3.right * speed * Time.deltaTime);
    }

    public virtual void OnBecameInvisible()
    {
        Object.Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider hitObject)
    {
        if (hitObject.gameObject.tag == "Player") this.slice();
    }

    public virtual void Main()
    {
    }
}
