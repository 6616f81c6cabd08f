/*
 * Spins its object about its local x axis on every physics step. The rate is three times
 * ControlScript.PlayerSpeed per second while ScoringScript.Life is 2, is scaled further by
 * IncreasedSpeedFactor at Life 1, and is zero at other Life values.
 */
using UnityEngine;
[System.Serializable]
public class PlayerMeteoroidScript : MonoBehaviour
{
    public Transform myTransform;
    public virtual void Awake()
    {
        myTransform = transform;
    }
    public virtual void FixedUpdate()
    {
        if (ScoringScript.Life == 2)
        {
            myTransform.Rotate(Vector3.right * Time.deltaTime * ControlScript.PlayerSpeed * 3);
        }
        if (ScoringScript.Life == 1)
        {
            myTransform.Rotate(Vector3.right * Time.deltaTime * ControlScript.PlayerSpeed * 3 * ControlScript.IncreasedSpeedFactor);
        }
    }
}
