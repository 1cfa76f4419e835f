/*
 * Counts containers tagged DockerCan that enter this trigger zone and ends the mission once opt1
 * of them are in. Enter and stay run the same check, and a container's isInTrash flag stops it
 * being counted twice. In the DockerBoat mission a container that leaves the zone is uncounted.
 * Arrivals since the last resetSimultanous form a run, and the longest run becomes the score and,
 * for most mission types, the star rating. On completion a message is written and Success runs 2.5
 * s later. In the car mission CarDrive.setWin is called instead.
 */
using UnityEngine; 

public class DockerEnd : MonoBehaviour {
	
	PlayerMove playerMove;
	
	private int nbCanInTrash;
	
	private WinLostGui myWinLostGui;
	private Write myWrite;
	
	
	private DockerMain myDocker;
	
	/// <summary>
	/// Arrivals since resetSimultanous, and the highest such value reached.
	/// </summary>
	private int Simulatanous;
	private int maxSimulatanous;
	
	private bool isFinnished;
	
	void Start () {
		
		isFinnished = false;
		// Docker and submarine missions score the longest run; other types show "NO".
		if (Config.currentMISSION.Type == Config.typeDocker || Config.currentMISSION.Type == Config.typeSubMarine){
			Config.winScore = "0";
		} else {
			Config.winScore = "NO";
		}
		Config.currentScore = 0;
		// currentScore2 starts at the target count opt1.
		Config.currentScore2 = Config.currentMISSION.opt1;
		
		Simulatanous = 0;
		maxSimulatanous = 0;
		
		// Skipped in the car mission, where Success is never scheduled.
		if (Config.currentMISSION.Type != Config.typeCarSave){
			myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
			playerMove = (PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));
		}
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		nbCanInTrash = 0;
		
		myDocker = (DockerMain)GameObject.Find("Magnet").GetComponent(typeof(DockerMain));
	
	}
	
	
	public void resetSimultanous(){
		Simulatanous = 0;
	}
	
	void OnTriggerEnter(Collider check){
		
		hasEntered(check);
		
	}
	
	void OnTriggerStay(Collider check){
		
		hasEntered(check);
		
	}
	
	void hasEntered(Collider check){
		if (check.gameObject.CompareTag("DockerCan") && !isFinnished){
			
			//Utilisé pour la mission rebel ( container sur une mobile)
			CanMagnet myCan;
			// The CanMagnet sits two levels up in the car mission, one level up for submarines,
			// and on the collider's own object otherwise.
			if (Config.currentMISSION.Type == Config.typeCarSave){
				myCan = (CanMagnet)check.transform.parent.parent.GetComponent(typeof(CanMagnet));
			} else if (Config.currentMISSION.Type == Config.typeSubMarine){
				myCan = (CanMagnet)check.transform.parent.GetComponent(typeof(CanMagnet));
			} else {
				myCan = (CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
			}
			
			if (myCan != null && !myCan.isInTrash){
				// A container still held is ignored in DockerBoat. In other types
				// myDocker.Magnet() is called and the container is counted anyway.
				if (myCan.isConnect){ //Si il est encore connecté
					if (Config.currentMISSION.Type == Config.typeDockerBoat){
						return;
					}
					myDocker.Magnet();
				}
				// Flagged here so repeated stay events do not count it again.
				myCan.isInTrash = true;
				Simulatanous++;
				nbCanInTrash++;
				Config.currentScore = nbCanInTrash;
				// For example, three arrivals with no reset in between give a run of 3 and a
				// winScore of "3".
				if (Config.currentMISSION.Type == Config.typeDocker || Config.currentMISSION.Type == Config.typeSubMarine){
					if (maxSimulatanous < Simulatanous){
						maxSimulatanous = Simulatanous;
					}
					Config.winScore = "" + maxSimulatanous;
				}
				if (nbCanInTrash >= Config.currentMISSION.opt1){
					if (Config.currentMISSION.Type == Config.typeDockerBoat){ // Trash down mission
						myWrite.ecrire("All containers are","unloaded !",6,1,-1); 
					} else if (Config.currentMISSION.Type == Config.typeCarSave){ // Car mission
						myWrite.ecrire("Car is safe !",string.Empty,4,1,-1);
					} else if (Config.currentMISSION.Type == Config.typeSubMarine){ // Submarine mission
						myWrite.ecrire("Submarines are safe !",string.Empty,4,1,-1);
					} else {
						myWrite.ecrire("All Cans are in the","Trash, go landing !",6,1,-1); 
					}
					
					if (Config.currentMISSION.Type == Config.typeDockerBoat){ // Trash down mission
						//Victoire !
						isFinnished = true;
						Invoke ("Success",2.5f);
					} else if (Config.currentMISSION.Type == Config.typeCarSave){ // Car mission
						((CarDrive)GameObject.Find("Rebel").GetComponent(typeof(CarDrive))).setWin();
					} else {
						if (Config.currentMISSION.Type == Config.typeSubMarine){ // Submarine mission
							((Clignote)GameObject.Find("PlatformEnd").GetComponent(typeof(Clignote))).setWarning(false);
						}
						
							// Stars come from the longest run measured against the mission's star3
							// and star2 thresholds, with at least 1.
							float tmpMaxSimulatanous = maxSimulatanous;
							if (tmpMaxSimulatanous >= Config.currentMISSION.star3){
								Config.winNbStar = 3;
							} else if (tmpMaxSimulatanous >= Config.currentMISSION.star2){
								Config.winNbStar = 2;
							} else {
								Config.winNbStar = 1;
							}
						//Victoire !
						isFinnished = true;
						Invoke ("Success",2.5f);
					}
					
				}
			}
		}
	}
	
	void OnTriggerExit(Collider check){
		
		// Only DockerBoat uncounts containers that leave, so its count can fall again before the
		// goal is reached.
		if (Config.currentMISSION.Type == Config.typeDockerBoat){ //Trash down mission
			if (check.gameObject.CompareTag("DockerCan") ){
				CanMagnet myCan = (CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
				if (myCan != null && myCan.isInTrash){
					myCan.isInTrash = false;
					nbCanInTrash--;
					Config.currentScore = nbCanInTrash;
				}
			}
		}
		
	}
	
	void Success(){
		Config.Step = Config.stepFin;
		playerMove.AllStop(); //Ne bouge plus
		if (Config.currentMISSION.Type == Config.typeDockerBoat){ //Trash down mission
			// In DockerBoat winScore is "NO" from Start, so stars depend on currentScore2 against
			// the star thresholds.
			if (Config.winScore == "NO" && Config.currentScore2 >= Config.currentMISSION.star3){
				Config.winNbStar = 3;
			} else if (Config.winScore == "NO" && Config.currentScore2 >= Config.currentMISSION.star2){
				Config.winNbStar = 2;
			} else {
				Config.winNbStar = 1;
			}
		}
		myWinLostGui.ShowResultBox(true,Config.winNbStar,Config.winScore,false);
	}
	
}
