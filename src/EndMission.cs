/*
 * Ends a mission as won when the helicopter touches a collider on layer 8 while the attached
 * Clignote reports isWarning and the contact surface is flat. Collision enter and stay both run
 * the same test, so a copter that settles slowly onto a pad is still caught. Setting Config.Step
 * to the end step makes later calls fail the first check, so the win runs once.
 */
using UnityEngine;
//CopterPhysique[Apache]
public class EndMission : MonoBehaviour
{
    CopterPhysique copterPhysique;
	Clignote myWarn;
	Rigidbody myHeli;
	WinLostGui myWinLostGui;

	void Awake()
	{
		copterPhysique = GameObject.Find("Apache").GetComponent<CopterPhysique>();
		myWarn = GetComponent<Clignote>();
		myHeli = GameObject.Find("Apache").rigidbody;
		myWinLostGui = GameObject.Find("WinLostBox").GetComponent<WinLostGui>();
	}

	void OnCollisionEnter(Collision check)
	{
		testEndMission(check);
	}

	void OnCollisionStay(Collision check)
	{
		testEndMission(check);
	}
	
	void testEndMission(Collision check)
	{
		if (Config.Step == Config.stepInGame)
		{
			if (check.gameObject.layer == 8)
			{
				if (myWarn.isWarning)
				{
					foreach (ContactPoint contact in check.contacts)
					{
						// A normal counts as flat only when it is nearly vertical: (0.02, 0.99,
						// 0.01) passes, while (0.1, 0.99, 0) fails on x.
						if (isHorizontale(contact.normal))
						{
							Config.Step = Config.stepFin;
							copterPhysique.Reset(true);
							myHeli.isKinematic = true;
							// Free-flight and Canadair missions fill in Config.winNbStar and
							// Config.winScore before the result box reads them.
							if (Config.currentMISSION.Type == Config.typeFreeFlight)
							{
								//FreeFlightMain
								FreeFlightMain freeflightmain = GameObject.Find("Mission").GetComponent<FreeFlightMain>();
								freeflightmain.missionOK();
							}
							else if (Config.currentMISSION.Type == Config.typeCanadair)
							{
								FillWater bucketMain = GameObject.Find("Bucket").GetComponent<FillWater>();
								bucketMain.missionOK();
							}
							myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore, true);
							break;
						}
					}
				}
			}
		}
	}
	
	bool isHorizontale(Vector3 normal)
	{
		if (Mathf.Abs(normal.y) > 0.95f && Mathf.Abs(normal.x) < 0.05f && Mathf.Abs(normal.z) < 0.05f) return true;
		else return false;
	}
}
