/*
 * Steps the object's material alpha down over about four seconds, then destroys the object. Start
 * zeroes counter and runs fadeOut, which waits one second per step and picks alpha 1.0, 0.5, 0.3
 * or 0.1 from counter.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class SplashController : MonoBehaviour
{
    public int counter;
    public Color newColor;
    public IEnumerator Start()
    {
        // fadeOut reads counter to choose each step, so zeroing here gives the full sequence.
        counter = 0;
        yield return StartCoroutine(fadeOut());
    }
    public void Update()
    {
    }
    public void Main()
    {
    }
    public virtual IEnumerator fadeOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (counter == 0)
            {
                newColor = new Color(1, 1, 1, 1.0f);
                transform.renderer.material.color = newColor;
            }
            else if (counter == 1)
            {
                newColor = new Color(1, 1, 1, 0.5f);
                transform.renderer.material.color = newColor;
            }
            else if (counter == 2)
            {
                newColor = new Color(1, 1, 1, 0.3f);
                transform.renderer.material.color = newColor;
            }
            else
            {
                // Any counter of 3 or more lands here; break skips the increment, so Destroy
                // follows the fourth wait at once.
                newColor = new Color(1, 1, 1, 0.1f);
                transform.renderer.material.color = newColor;
                break;
            }
            counter++;
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
