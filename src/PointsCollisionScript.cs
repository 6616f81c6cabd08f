/*
 * Destroys its object once its z falls more than 50 units behind the Player-tagged object. A
 * trigger from a PlayerSphere-tagged collider plays the ClearedSound clip at half volume.
 */
using UnityEngine;
[System.Serializable]
public class PointsCollisionScript : MonoBehaviour
{
    AudioSource ClearedSound;
    GameObject Player;
    Transform myTransform;
    public virtual void Awake()
    {
        myTransform = transform;
    }
    public virtual void Start()
    {
        ClearedSound = GameObject.FindWithTag("ClearedSound").GetComponent<AudioSource>();
        Player = GameObject.FindWithTag("Player");
    }
    public virtual void Update()
    {
        if (myTransform.position.z < Player.transform.position.z - 50)
        {
            Destroy(gameObject);
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerSphere")
        {
            ClearedSound.PlayOneShot(ClearedSound.clip, 0.5f);
        }
    }
}
