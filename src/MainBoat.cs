/*
 * Ends the boat stage once the boat rests inside the BoatEnd zone, then switches control to
 * vehicle 0. While in game, Update polls the docking test every 1.5 seconds. On success it
 * silences the vehicles, hides the zone and schedules SwitchVehicle after 2 seconds. From then on
 * it asks DockerMain about the magnet every frame.
 */
using UnityEngine;

public class MainBoat : MonoBehaviour {



	/*Step 2 control Boat*/
	private float count;
	

	private Renderer myBoatRenderer;
	private GameObject myBoatEnd;
	private GameObject myContainerEnd;
	private PhysiqueBoat myBoatPhysique;

	private Vector3 minEnd;
	private Vector3 maxEnd;
	private Vector3 minBoat;
	private Vector3 maxBoat;
	private ManageGUI myGui;
	private CameraMove myCameraMove;
	private Write myWrite;

	private AudioSource myBoatAudio;

	private GameObject myHeli;

	private DockerMain myDockerMain;

	//Step2
	private int Step;

	private bool once;

	void Start () {


		Step=0;
		once=false;


		count=0;
		
		myBoatRenderer=GameObject.Find("BoatModele").renderer;
		myHeli = GameObject.Find("Apache");

		myBoatEnd = GameObject.Find("BoatEnd");
		myContainerEnd = GameObject.Find("Trash");
		// Looked up before being deactivated, since GameObject.Find skips inactive objects.
		// SwitchVehicle reactivates it.
		myContainerEnd.SetActive(false);
		
		//Fix AABoundaryBox
		
		minEnd=myBoatEnd.renderer.bounds.min;
		maxEnd=myBoatEnd.renderer.bounds.max;
		
		myBoatPhysique=(PhysiqueBoat)GameObject.Find("Boat").GetComponent(typeof(PhysiqueBoat));
		myGui=(ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		myCameraMove=(CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myDockerMain=(DockerMain) GameObject.Find("Magnet").GetComponent(typeof(DockerMain));


		myBoatAudio=GameObject.Find("Boat").audio;
	}
	
	void Update () {

		if(Config.Step==Config.stepRotationHeli && !once)
		{
			once=true;
			myBoatAudio.Play();
		}

		if(Config.Step!=Config.stepInGame)
			return;

		switch(Step)
		{
		case 0:

			count+=Time.deltaTime;

			if(count>1.5f)
			{
				count=0;
				minBoat=myBoatRenderer.bounds.min;
				maxBoat=myBoatRenderer.bounds.max;
				
				// Docking needs both speeds near zero and the boat's bounding box inside the
				// zone's, with a 1-unit margin. A zone spanning x 10..20 accepts boat extents
				// within 9..21.
				float fixBound=1;

				//velocity Z < 5 km/h
				if(Mathf.Abs(myBoatPhysique.vitesseZ)<1.2f && Mathf.Abs(myBoatPhysique.vitesseY)<0.05f &&
				   minBoat.x>=minEnd.x-fixBound && minBoat.x <= maxEnd.x+fixBound &&
				   maxBoat.x>=minEnd.x-fixBound && maxBoat.x <= maxEnd.x+fixBound &&
				   minBoat.z>=minEnd.z-fixBound && minBoat.z <= maxEnd.z+fixBound &&
				   maxBoat.z>=minEnd.z-fixBound && maxBoat.z <= maxEnd.z+fixBound)
				{
						Step=1;
						count=0;
						myBoatAudio.Stop();
						myHeli.audio.Stop();
						myCameraMove.audio.Stop();
						myWrite.ecrire("Good Work ! Take the copter","and unload the containers",6.0f,1,-1);
						myBoatEnd.SetActive(false);
						audio.Play();
						Invoke("SwitchVehicle",2.0f);

				}
			}
			break;
		case 1:
			//Monitor Docker
			count+=Time.deltaTime;

			// count is never reset in this step, so after 0.5 s the magnet check runs every frame.
			if(count>0.5f)
			{
				myDockerMain.isMagnetAboveAndFLIP();
			}
			break;
		}
	}

	void SwitchVehicle()
	{
		myContainerEnd.SetActive(true);
		// Sets vehicle control to 0 and switches the GUI and camera to match.
		Config.currentMISSION.currentVehicleControl=0;
		myGui.SwitchVehicles(-1);
		myCameraMove.SwitchVehicles(0,true);
	}
}
