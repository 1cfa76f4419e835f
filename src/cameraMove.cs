/*
 * Places the main camera each frame according to Config.isCockpit. Mode 0 follows the controlled
 * vehicle from behind, mode 2 runs the same follow code at 0.5 units as a cockpit view, mode 1
 * cuts between fixed cameras under the "FreeCam" object, and mode 3 glides between vehicles. Start
 * reads mission settings, caches scene objects and calls switchMode(true). switchMode cycles the
 * mode, and SwitchVehicles retargets the camera and may start a glide that cameraTranslate ends by
 * setting mode 0. setRotate and setResetView let other code offset the orbit angle and control
 * whether it eases back.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	/// <summary>
	/// Both defaults are overwritten in Start and SwitchVehicles from the mission or boat settings.
	/// </summary>
	private float DistanceDefault = 7.8f;
	private int AngleDefault = 13;
	private Transform target;
	private float distance;
	private Transform thisTransform;
	
	/// <summary>
	/// Distance actually used after obstacle checks. It shrinks at once to a hit and grows back
	/// toward the wanted distance at dezoom units per second.
	/// </summary>
	private float currentDistance;
	private float dezoom = 2.5f;
	private Vector3 normalCam;
	private float radiusCam = 0.25f;
	/// <summary>
	/// Physics layers the follow camera's sphere cast collides with. Start replaces it when a boat
	/// is controlled.
	/// </summary>
	int layerMask = 33697792;
	
	private Quaternion currentRotation;
	private Vector3 direction;
	private Vector3 backwardUp;
	/// <summary>
	/// Euler offset in degrees added to the orbit around the target, with y added to the target's
	/// yaw. It eases back to zero while isRetourAngleNormal and isRotation are set.
	/// </summary>
	public Vector3 rotateView;
	/// <summary>
	/// This SmoothDamp velocity is shared by the intro glide in staticCamera and by the rotateView
	/// easing in cameraClassic.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	private bool isRetourAngleNormal = true;
	private bool isRotation = true;
	private Vector3 velocity2 = Vector3.zero;
	private PlayerMove playerMove;
	private Transform myBoat;
	private Transform myHeli;
	private Vector3 targetPosition;
	private float distanceFromheli;
	private int layerMaskFreeCam = 4096;
	private RaycastHit hit;
	/// <summary>
	/// Index 0 is the FreeCam object itself, because GetComponentsInChildren includes the object's
	/// own Transform. All loops therefore start at 1.
	/// </summary>
	private Transform[] allChildren;
	
	
	private AudioSource myHeliAudio;
	private AudioSource myZoomAudio;
	
	private ManageGUI myGui;
	
	private float lastCameraView = 60;
	private bool playZoom = true;
	private bool playDeZoom = true;
	
	/// <summary>
	/// The three smallest distances, and the matching indexes below, of fixed cameras to the
	/// target, kept nearest first.
	/// </summary>
	float min1;
	float  min2;
	float min3;
	int index1;
	int index2;
	int index3;
	int  selectCamIndex;
	/// <summary>
	/// Seconds left before the fixed camera is chosen again. Setting it to 0 forces a choice on the
	/// next frame.
	/// </summary>
	float deltaFreeCam = 0;
	private int lastIndex = 1;
	/// <summary>
	/// Slope and intercept of the linear field-of-view mapping computed in Start.
	/// </summary>
	private float a;
	private float b;
	
	private bool isRotationIntro = true;
	
	private Write myWrite;
	private IntroCam myIntroCam;
	
	private GameObject endPos;
	/// <summary>
	/// Playback position of the background music, saved so the music can resume there after the
	/// glide sound.
	/// </summary>
	private float musicfondTime = 0;
	private Vector3 currentPos;
	private Vector3 currentVue;
	private Vector3 startPos;
	private Vector3 startVue;
	private Vector3 endVue;
	private float glidePhase = 0;
	
	// Use this for initialization
	void Start () {
		
		if (Config.currentMISSION.controlBoat) layerMask = 135168;
		
		Config.isCockpit = Config.currentMISSION.modeCam;
		
		myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		
		myIntroCam = (IntroCam)gameObject.GetComponent(typeof(IntroCam));
		
		AngleDefault = Config.currentMISSION.AngleCam;
		DistanceDefault =  Config.currentMISSION.DistanceCam;
		
		thisTransform = transform;
		distance = DistanceDefault ;
		currentDistance = distance;
		myHeli =  GameObject.Find("Apache").transform;
		target = myHeli;
		playerMove = (PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));
		
		// Unit vector pointing behind and above the target at AngleDefault degrees. For 13°, tan
		// gives 0.231, so (0, 0.231, -1) normalizes to about (0, 0.225, -0.974).
		backwardUp = new Vector3(0,Mathf.Tan(AngleDefault*Mathf.PI/180),-1f );
		backwardUp.Normalize();
		
		
		if (Config.currentMISSION.controlBoat)
		{
			myBoat =  GameObject.Find("Boat").transform;
		}
		
		rotateView = Config.currentMISSION.initCam;
		targetPosition = target.position ;
		// For the helicopter only, the aim point is lowered by TargetCam units.
		if (Config.currentMISSION.TargetCam != 0  && Config.currentMISSION.currentVehicleControl==0)targetPosition.y -= Config.currentMISSION.TargetCam;
		normalCam = targetPosition + Quaternion.Euler(0 + rotateView.x,  target.eulerAngles.y+rotateView.y, 0+rotateView.z  ) * backwardUp*distance ;
		
		allChildren = GameObject.Find("FreeCam").GetComponentsInChildren<Transform>();
		
		myHeliAudio = target.audio;
		
		myZoomAudio = GameObject.Find("FreeCam").audio;
		myZoomAudio.volume = 0.5f;
		
		// Maps distances of 15 and 50 to fields of view of 60 and 13: a = -47/35 ≈ -1.343 and b ≈
		// 80.14. At 32.5 units this gives about 36.5.
		a = (13 - 60) / (float)(50 - 15);
		b = 60-15*a;
		
		// With init true, switchMode sets the starting mode without showing any camera-mode text.
		switchMode(true);
		
		if (Config.currentMISSION.currentVehicleControl==1)SwitchVehicles(1,false);
		
	}
	//switch entre helico et bateau
	public void SwitchVehicles(int type, bool translateCam){
		
		
		// Type 0 targets the helicopter and type 1 the boat. Any other value keeps the current
		// target but still recomputes the framing.
		if (type==0){
			AngleDefault = Config.currentMISSION.AngleCam;
			DistanceDefault =  Config.currentMISSION.DistanceCam;
			target = myHeli;
		}else if (type==1){
			AngleDefault =  Config.BOATangle;
			DistanceDefault = Config.BOATdistance;
			target = myBoat;
			
			myHeliAudio.panLevel = 1;
			myHeliAudio.volume = 0.7f;
		}
		
		distance = DistanceDefault ;
		currentDistance = distance;
		
		targetPosition = target.position ;
		
		backwardUp = new Vector3(0, Mathf.Tan(AngleDefault * Mathf.PI / 180), -1f);
    	backwardUp.Normalize();
		
		
		if (Config.currentMISSION.TargetCam != 0  && Config.currentMISSION.currentVehicleControl==0)targetPosition.y -= Config.currentMISSION.TargetCam;
		
		rotateView = Config.currentMISSION.initCam;
		normalCam = targetPosition + Quaternion.Euler(0 + rotateView.x, target.eulerAngles.y + rotateView.y, 0 + rotateView.z) * backwardUp * distance;
		
		
		// This sets up a glide driven by glidePhase running from -PI up to 0. endPos only stores
		// the end position and view, until the glide ends.
		if (translateCam){
			endPos = new GameObject();
        	endPos.transform.position = normalCam;
    	    endPos.transform.LookAt(targetPosition);
		
    	    currentVue = thisTransform.eulerAngles;
    	    currentPos = thisTransform.position;
			
			startPos = currentPos;
			startVue = currentVue;
			
			endVue = Utils.normalizeAngle(startVue, endPos.transform.eulerAngles, true);
			
			// Mode 3 makes LateUpdate run cameraTranslate until the glide ends.
			Config.isCockpit = 3;
			
			musicfondTime = audio.time;
			
			audio.pitch = 0.6f;
			audio.clip = myIntroCam.airMove;
			audio.loop = false;
			audio.volume = 1;
    	    audio.PlayDelayed(0.5f);
			
			// Glide speed is 1.1 radians per second, so the PI-long phase lasts about 2.86
			// seconds.
			glidePhase = -Mathf.PI;
			
			
			// Lets cameraClassic ease rotateView back to zero once the glide hands control back.
			isRotation = true;
		}
		
	}
	
	
	
	private void cameraTranslate(){
		
		
		// Advances the glide and applies the interpolated position and angles.
		if (glidePhase<=0){
			interpolationVectorPos(startPos,endPos.transform.position,glidePhase);
			interpolationVectorVue(startVue,endVue,glidePhase);
			
			transform.eulerAngles = currentVue;
    		transform.position = currentPos;
			
			glidePhase+=Time.deltaTime*1.1f;
		}
		else{
			audio.clip = myIntroCam.musicFond;
			audio.loop = true;
			audio.volume = 0.7f;
			audio.pitch = 1;
			audio.time = musicfondTime;
			
			if (!Config.muteMusic)audio.PlayDelayed(1.5f);
			
			
			myGui.SwitchVehicles(0);
			Config.isCockpit = 0;
			Destroy(endPos);
			myHeliAudio.panLevel = 0;
			myHeliAudio.volume = 0.5f;
			myHeliAudio.Play();
			
			myBoat.audio.panLevel = 0.9f;
			myBoat.audio.volume = 0.5f;
			myBoat.audio.Play(); 
			
			
		}
		
		
	}

	

	/// <summary>
	/// Cosine ease: the weight (cos(dt)+1)/2 is 0 at dt = -PI, 0.5 at -PI/2 and 1 at 0. Motion
	/// therefore starts and ends slowly.
	/// </summary>
	void interpolationVectorPos(Vector3 start, Vector3 end, float dt) {
	        currentPos.x = (start.x + (end.x - start.x) * (Mathf.Cos(dt) + 1) / 2);
	        currentPos.y = (start.y + (end.y - start.y) * (Mathf.Cos(dt) + 1) / 2);
	        currentPos.z = (start.z + (end.z - start.z) * (Mathf.Cos(dt) + 1) / 2);
	}

	/// <summary>
	/// Interpolates Euler angles component by component. It relies on endVue having been computed
	/// relative to startVue in SwitchVehicles.
	/// </summary>
	void interpolationVectorVue(Vector3 start, Vector3 end, float dt) {
	        currentVue.x = (start.x + (end.x - start.x) * (Mathf.Cos(dt) + 1) / 2);
	        currentVue.y = (start.y + (end.y - start.y) * (Mathf.Cos(dt) + 1) / 2);
	        currentVue.z = (start.z + (end.z - start.z) * (Mathf.Cos(dt) + 1) / 2);
	}

		
		
		/// <summary>
		/// Runs after Update, so the camera uses the target's final position for the frame. No mode
		/// runs during the intro and end steps.
		/// </summary>
		void LateUpdate(){
			
			if (Config.Step==Config.stepIntro || Config.Step==Config.stepFin)return;
			
			if (Config.isCockpit == 0 || Config.isCockpit == 2){
			
				cameraClassic();
			
			}else if (Config.isCockpit == 1){
			
				staticCamera();
			
			}
			
			else if (Config.isCockpit == 3){
			
				cameraTranslate();
			
			}
		}
		

	/// <summary>
	/// First glides from the follow position to the first fixed camera. After that, every 3 seconds
	/// it picks a fixed camera with a clear view of the target and zooms by distance.
	/// </summary>
	void staticCamera(){
		
		if (isRotationIntro){
			normalCam = Vector3.SmoothDamp(normalCam,allChildren[1].position,ref velocity,0.4f);
			targetPosition = Vector3.SmoothDamp(targetPosition,target.position,ref velocity2,0.4f);
			
			// The intro glide ends once within 0.01 units of the first fixed camera.
			if ((Vector3.Distance(allChildren[1].position,normalCam)) < 0.01f ){
				rotateView = Vector3.zero;
				isRotationIntro = false;
				
			}
			
			thisTransform.position = normalCam;
			thisTransform.LookAt(targetPosition);
			return;
		}
		else{
			
			deltaFreeCam -= Time.deltaTime;
			
			if (deltaFreeCam<0){
				// 1000 acts as "no candidate yet", so cameras farther than 1000 units are never
				// ranked.
				min1= 1000;
				min2= 1000;
				min3= 1000;
				  
				
				for (int i=1; i<allChildren.Length; i++){
					
					float distS = Vector3.Distance(target.position,allChildren[i].position);
					
					// Insertion into the three-slot ranking: a closer camera shifts the earlier
					// entries down one place.
					if (distS<min1){
						min3 = min2;
						index3 = index2;
						
						min2 = min1;
						index2 = index1;
						
						min1 = distS;
						index1 = i;
					}
					else if (distS<min2){
						min3 = min2;
						index3 = index2;
						
						min2 = distS;
						index2 = i;
					}
					else if (distS<min3){
						min3 = distS;
						index3 = i;
					}
					
				}
				
				
				// Takes the nearest of the three whose line to the target hits nothing on
				// layerMaskFreeCam. If all three are blocked, it takes the first unblocked camera
				// in child order, or the nearest when every line is blocked.
				if (!Physics.Linecast(allChildren[index1].position,target.position,layerMaskFreeCam)){
					selectCamIndex = index1;
				}
				else{
					if (!Physics.Linecast(allChildren[index2].position,target.position,layerMaskFreeCam)){
						selectCamIndex = index2;
					}
					else{
						if (!Physics.Linecast(allChildren[index3].position,target.position,layerMaskFreeCam)){
							selectCamIndex = index3;
						}
						else{
							selectCamIndex = index1;
							for (int i=1; i<allChildren.Length; i++){
								if (!Physics.Linecast(allChildren[i].position,target.position,layerMaskFreeCam)){
										selectCamIndex = i;
										break;
								}
							}
						}
					}
					
				}
				
				
				deltaFreeCam = 3;
			}
			
			
			float dis = Vector3.Distance(target.position,allChildren[selectCamIndex].position);
			
			if (dis<=15){
				Camera.main.fieldOfView = 60;
			}else if (dis>50 ){
				Camera.main.fieldOfView = 13;
			}
			else {
				Camera.main.fieldOfView = dis*a+b;
				
			}

			// deltaFreeCam equals exactly 3 only in the frame a new choice was made. A changed
			// camera then re-arms both zoom sounds and drops the old field of view as the
			// reference.
			if (deltaFreeCam == 3 && lastIndex!=selectCamIndex ){
				
				lastIndex = selectCamIndex;
				playZoom = true;
				playDeZoom = true;
				lastCameraView = Camera.main.fieldOfView;
			}
			
			
			// The zoom sound plays when the view narrows below 24 degrees, and the dezoom sound
			// when it widens while between 14 and 18. The flags alternate, so each plays once per
			// direction of change.
			if (Camera.main.fieldOfView < lastCameraView  && Camera.main.fieldOfView < 24 && playZoom){
				if (!myZoomAudio.isPlaying) myZoomAudio.Play();
				playZoom = false;
				playDeZoom = true;
			}
			else if (Camera.main.fieldOfView > lastCameraView  && Camera.main.fieldOfView > 14 && Camera.main.fieldOfView < 18 && playDeZoom){
				
				if (!myZoomAudio.isPlaying) myZoomAudio.Play();
				playZoom = true;
				playDeZoom = false;
			}
			
			
			lastCameraView = Camera.main.fieldOfView;
			
			thisTransform.position =  allChildren[selectCamIndex].position;
			thisTransform.LookAt(target.position);
		}
	}
		
	/// <summary>
	/// Orbits behind the target, pulls in toward the target when something lies between them, and
	/// aims at the (possibly lowered) target point.
	/// </summary>
	void cameraClassic(){
		
		if (isRetourAngleNormal && isRotation){
			
			// Snaps to zero within 0.01 degrees. Otherwise it eases back with a smoothing time of
			// 0.5 s and a speed cap of 110 degrees per second.
			if (Mathf.Abs(rotateView.x) < 0.01f && Mathf.Abs(rotateView.y) < 0.01f && Mathf.Abs(rotateView.z) < 0.01f ){
				rotateView = Vector3.zero;
				isRotation = false;
			}
			else rotateView = Vector3.SmoothDamp(rotateView,Vector3.zero,ref velocity,0.5f,110);;
		}
		
		// Only the target's yaw is followed. Its pitch and roll are ignored.
		currentRotation = Quaternion.Euler(0 + rotateView.x,  target.eulerAngles.y+rotateView.y, 0+rotateView.z  );
		
		direction = currentRotation* backwardUp;
		
		targetPosition = target.position ;
		if (Config.currentMISSION.TargetCam != 0  && Config.currentMISSION.currentVehicleControl==0)targetPosition.y -= Config.currentMISSION.TargetCam;
		
		
		normalCam = targetPosition + direction*distance;
		
		// With a lowered aim point, the ray direction and length are taken from the real target
		// position to the wanted camera spot, so the sphere cast starts at the vehicle.
		if (Config.currentMISSION.TargetCam != 0 && Config.currentMISSION.currentVehicleControl==0){
			direction = Vector3.Normalize(normalCam-target.position);
			distanceFromheli = Vector3.Distance(normalCam,target.position);}
		else distanceFromheli = distance;
		
		
		
		
		
		
		// A sphere of radius 0.25 is cast from the target toward the camera. The camera sits at
		// the hit distance, but a hit farther than the current distance is approached at only 2.5
		// units per second. For example, from 3 toward a hit at 7 with a 0.02 s frame, it moves to
		// 3.05.
		if (Physics.SphereCast(target.position,radiusCam,direction,out hit,distanceFromheli,layerMask)){
			if (hit.distance>currentDistance+dezoom*Time.deltaTime){
				currentDistance += dezoom*Time.deltaTime;
				
			}else currentDistance = hit.distance;
			
			thisTransform.position = target.position + direction * currentDistance;


			
		}
		else if (currentDistance<distanceFromheli){
			
			currentDistance += dezoom*Time.deltaTime;
			if (currentDistance>distanceFromheli)currentDistance = distanceFromheli;
			thisTransform.position = target.position + direction * currentDistance;

		}
		else {
			
			thisTransform.position = normalCam;

			
		}
		if (Config.currentMISSION.TargetCam != 0 && Config.currentMISSION.currentVehicleControl==0){
			// The aim moves from the vehicle toward the lowered point in proportion to
			// currentDistance/DistanceDefault. At half the default distance, it aims halfway
			// between them.
			thisTransform.LookAt(target.position+(targetPosition-target.position)*currentDistance/DistanceDefault);
			
		}else thisTransform.LookAt(targetPosition);
		
		
		
	}
	
	/// <summary>
	/// Offsets are added up across calls. For the boat, pitch is limited to -25..140 degrees, and
	/// easing back is re-enabled.
	/// </summary>
	public void setRotate(Vector3 rotate)
	{
		rotateView += rotate ;
		if (Config.currentMISSION.currentVehicleControl==1){
			rotateView.x = Mathf.Clamp(rotateView.x,-25,140);
		}
		isRotation = true;
		
	}
	public void setResetView(bool b)
	{
		isRetourAngleNormal = b;
	}
	
	void ToggleVisibility(bool state)
	{
		playerMove.ToggleVisibility(state);
	}
	
	
	/// <summary>
	/// Demolition missions always force the fixed cameras. Follow-shoot, battle and balloon
	/// missions keep their mode and only show a message. Others cycle 0 → 1 → 2 → 0 on each
	/// non-init call.
	/// </summary>
	public void switchMode(bool init){
		
		if (Config.currentMISSION.Type==Config.typeDemolition){
			Config.isCockpit=1;
			myHeliAudio.panLevel = 0.6f;
			myHeliAudio.maxDistance = 50;
			myHeliAudio.volume = 0.7f;
			
			deltaFreeCam = 0;
			ToggleVisibility(true);
			isRotationIntro =false;
			if (!init){
				isRotationIntro = false;
				myWrite.ecrireCameraMode("Can't change View", true);
			}
			
		}
		else if (Config.currentMISSION.Type==Config.typeFollowShoot || Config.currentMISSION.Type==Config.typeBattle  || Config.currentMISSION.Type==Config.typeBalloon){
			
			if (!init)myWrite.ecrireCameraMode("Can't change View", true);
			
			
		}
		else{
			if (!init)Config.isCockpit ++;
		
			if (Config.isCockpit > 2) Config.isCockpit = 0;
			
			// These missions have no cockpit view, so 2 falls back to 0.
			if (Config.currentMISSION.TargetCam!=0 || Config.currentMISSION.Type == Config.typeCanadair || Config.currentMISSION.Type == Config.typeDocker || Config.currentMISSION.Type == Config.typeSubMarine  || Config.currentMISSION.Type == Config.typeDockerBoat
				|| Config.currentMISSION.Type == Config.typeCanadairIn  || Config.currentMISSION.Type == Config.typeCanadairTrain  || Config.currentMISSION.Type == Config.typeCarSave) {
				if (Config.isCockpit == 2)Config.isCockpit = 0;
			}
			
			// Tetris skips the fixed cameras. From 0, the increment gives 1 and then 2.
			if (Config.isCockpit == 1 && Config.currentMISSION.Type == Config.typeTetris){
					Config.isCockpit = 2;
			}
						
			if (Config.isCockpit == 2)
			{
				Camera.main.fieldOfView = 60;
				
				distance = 0.5f;
				currentDistance = 0.5f ;
				ToggleVisibility(false);
				
				myHeliAudio.panLevel = 0;
				if (!init){
					myHeliAudio.volume = 0.5f;
					myWrite.ecrireCameraMode("Cockpit View", false);
				}
				
					
			}
			else if (Config.isCockpit == 0)
			{
				
				Camera.main.fieldOfView = 60;
				myHeliAudio.panLevel = 0;
				distance = DistanceDefault;
				currentDistance = DistanceDefault;
				ToggleVisibility(true);
				
				if (!init){
					myHeliAudio.volume = 0.5f;
					rotateView = Vector3.zero;
					myWrite.ecrireCameraMode("Normal View", false);
				}
				
				
				
			}
			else if (Config.isCockpit == 1)
			{
				// Zeroing the countdown makes staticCamera choose a fixed camera on its first
				// frame.
				deltaFreeCam = 0;
				ToggleVisibility(true);
				
				myHeliAudio.panLevel = 0.7f;
				myHeliAudio.maxDistance = 50;
		
				if (!init){
							myHeliAudio.volume = 0.7f;
							isRotationIntro = false;
							myWrite.ecrireCameraMode("Static  Cam", false);	
				}
				
				
						}
			}
		}
}
