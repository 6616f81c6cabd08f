using UnityEngine;
using System.Collections;
[System.Serializable]
public class LoadWaypoints : MonoBehaviour
{
    /// <summary>
    /// The field is static and shared across scene loads. Start resets it to the origin before
    /// spawning.
    /// </summary>
    public static Vector3 LastWaypointPosition;

    public static bool Straightforward;
    public static int StraightforwardStyle;
    public virtual void Start()
    {
        LastWaypointPosition = new Vector3(0, 0, 0);
        LoadWaypointsFunction();
        StartCoroutine(RandomStraightforward());
    }
    /// <summary>
    /// Once the guide has reached every waypoint, the next ten go on from LastWaypointPosition.
    /// </summary>
    public virtual void Update()
    {
        if (GameObject.FindWithTag("Waypoint") == null)
        {
            LoadWaypointsFunction();
        }
    }
    /// <summary>
    /// Each call places ten waypoints 50 units apart on z (0..450 the first time). Integer Range excludes
    /// its maximum, so x steps are -50..49 and y steps are -25..24. The position after the last
    /// waypoint stays in the static field.
    /// </summary>
    public virtual void LoadWaypointsFunction()
    {
        for(int i = 0; i < 10; i++)
        {
            GameObject Waypoint = Instantiate((GameObject)Resources.Load("Waypoint", typeof(GameObject)));
            Waypoint.name = "Waypoint" + i;
            Waypoint.transform.position = LastWaypointPosition;
            LastWaypointPosition.x = LastWaypointPosition.x + UnityEngine.Random.Range(-50, 50);
            LastWaypointPosition.y = LastWaypointPosition.y + UnityEngine.Random.Range(-25, 25);
            LastWaypointPosition.z = LastWaypointPosition.z + 50;
        }
    }
    /// <summary>
    /// This loops forever. Straightforward is false for 10..29 seconds, then true for 3 seconds
    /// with a style of 1..3.
    /// </summary>
    public virtual IEnumerator RandomStraightforward()
    {
        while (true)
        {
            Straightforward = false;
            yield return new WaitForSeconds(UnityEngine.Random.Range(10, 30));
            Straightforward = true;
            StraightforwardStyle = UnityEngine.Random.Range(1, 4);
            yield return new WaitForSeconds(3);
        }
    }
}
