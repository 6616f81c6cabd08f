/*
 * Component whose Start is empty; it adds no behaviour.
 */
using UnityEngine;
[System.Serializable]
public class RandomRotation : MonoBehaviour
{
    public virtual void Start()
    {
    }
}
