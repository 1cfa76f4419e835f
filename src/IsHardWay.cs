/*
 * Marks LandMe's hard route as taken whenever any collider enters this object's trigger.
 */
using UnityEngine;

public class IsHardWay : MonoBehaviour
{

    private LandMe myLand;

    // Use this for initialization
    void Start()
    {
        myLand = (LandMe)GameObject.Find("AI").GetComponent(typeof(LandMe));
    }

    void OnTriggerEnter(Collider check)
    {
        myLand.setHardWay();
    }
}
