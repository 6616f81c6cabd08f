/*
 * Reacts to any trigger its object enters. It shows both explosions, takes one life, zeroes the
 * points, plays the uncleared sound and re-randomises the gates of every uncleared checkpoint. A
 * coroutine then reopens collisions after four seconds if lives remain, or hides SphereL if none
 * do. While Life is 1, Update shifts the sphere sideways following ControlScript's steering flags.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerSphereScript : MonoBehaviour
{
    AudioSource UnclearedSound;
    public GameObject SphereR;
    public GameObject SphereL;
    public ParticleSystem SphereR_explosion;
    public ParticleSystem SphereL_explosion;
    /// <summary>
    /// Static and shared by every instance: a hit on one sphere blocks hits on all of them until
    /// the coroutine reopens it.
    /// </summary>
    public static bool CanCollide;
    public bool AlreadyCollided;
    public virtual void Start()
    {
        UnclearedSound = GameObject.FindWithTag("UnclearedSound").GetComponent<AudioSource>();
        CanCollide = true;
        AlreadyCollided = false;
    }
    public virtual void Update()
    {
        // The sphere follows steering only at Life 1 and before the final hit; the right-hand test
        // comes last, so it wins if both flags are set.
        if (ScoringScript.Life == 1 && AlreadyCollided == false)
        {
            if (ControlScript.SteeringLeft == false && ControlScript.SteeringRight == false)
            {
                transform.localPosition = new Vector3(0, 0, 0);
            }
            if (ControlScript.SteeringLeft == true)
            {
                transform.localPosition = new Vector3(-3, 0, 0);
            }
            if (ControlScript.SteeringRight == true)
            {
                transform.localPosition = new Vector3(3, 0, 0);
            }
        }
    }
    public GameObject[] checkpointsUncleared;
    /// <summary>
    /// Unity runs an IEnumerator trigger handler as a coroutine, so the waits below delay only this
    /// method.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (CanCollide)
        {
            SphereR_explosion.gameObject.SetActive(true);
            SphereL_explosion.gameObject.SetActive(true);
            // There is no lower bound; a Life of 1 becomes 0 here and leads to the else branch
            // below.
            ScoringScript.Life = ScoringScript.Life - 1;
            ScoringScript.Point = 0;
            UnclearedSound.PlayOneShot(UnclearedSound.clip, 0.5f);
            // Closed before the waits, so further triggers during the three-second explosion do
            // nothing.
            CanCollide = false;
            DeactivateDoubleCubeGates();
            yield return new WaitForSeconds(3);
            SphereR_explosion.gameObject.SetActive(false);
            SphereL_explosion.gameObject.SetActive(false);
            if (ScoringScript.Life > 0)
            {
                // After a hit the player survives, collisions stay off for one more second, four
                // seconds in all from the hit.
                CanCollide = false;
                yield return new WaitForSeconds(1);
                CanCollide = true;
                AlreadyCollided = false;
            }
            else
            {
                SphereL.gameObject.SetActive(false);
            }
        }
        // Runs after the waits when a hit was taken, or at once when CanCollide was already false;
        // once this is set, Update stops moving the sphere.
        if (ScoringScript.Life <= 0)
        {
            AlreadyCollided = true;
        }
    }
    public void DeactivateDoubleCubeGates()
    {
        // Searches by tag at call time; the first child of each object found needs at least three
        // children for the GetChild calls.
        checkpointsUncleared = GameObject.FindGameObjectsWithTag("Checkpoint uncleared");
        foreach (GameObject checkpointUncleared in checkpointsUncleared)
        {
            // Integer Range excludes 2, so 0 or 1 is drawn with even odds; branch 0 turns on
            // children 0 and 2, branch 1 children 1 and 2, so child 2 is on either way.
            int RightOrLeftGate = UnityEngine.Random.Range(0, 2);
            if (RightOrLeftGate == 0)
            {
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(0).gameObject.active = true;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(1).gameObject.active = false;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(2).gameObject.active = true;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = false;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().enabled = true;
            }
            if (RightOrLeftGate == 1)
            {
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(0).gameObject.active = false;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(1).gameObject.active = true;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(2).gameObject.active = true;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = false;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = true;
                checkpointUncleared.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().enabled = true;
            }
        }
    }
}
