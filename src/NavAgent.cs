using UnityEngine;

public class NavAgent : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	// Looks up the agent and target every frame; target is the object named pos8.
	NavMeshAgent agent = (NavMeshAgent)transform.GetComponent (typeof(NavMeshAgent));
	agent.destination = GameObject.Find("pos8").transform.position;
	}
}
