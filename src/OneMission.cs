/*
 * Holds one mission's settings, read through Config.currentMISSION by the camera, gun, vehicle and
 * shadow scripts.
 */
using UnityEngine;

public class OneMission {
	public int Id=1;
	public int Type;
	public string strType=string.Empty;
	public string strDesc1=string.Empty;
	public string strDesc2=string.Empty;
	public string strDesc3=string.Empty;
	public int TypeSB=Config.typeSBNone;
	public string Scene="FreeFlight";
	public bool showExt=true;
	public float DistanceCam=7.8f;
	public int AngleCam=13;
	public bool takeOff=true;
	/// <summary>
	/// Euler offset that IntroCam adds to the vehicle's heading to aim the final intro camera.
	/// </summary>
	public Vector3 initCam=new Vector3(0,100f,0);
	
	public float star3;
	public float star2;
	public string starmsg=string.Empty;
	public string starunite=string.Empty;
	public string starsigne="<=";
	
	public string line1=string.Empty;
	public string line2=string.Empty;
	
	public string introCam1=string.Empty;
	public string introCam2=string.Empty;
	public string introCam3=string.Empty;
	/// <summary>
	/// When nonzero for the helicopter, IntroCam lowers its look-at point by this amount and uses a
	/// different caption mode.
	/// </summary>
	public int TargetCam;
	public int modeCam;
	
	/// <summary>
	/// MachineGun subtracts this from currentScore2 on each shot that hits a layer-20 target.
	/// </summary>
	public float opt1;
	public float opt2;
	public float opt3;
	
	public bool controlBoat;
	/// <summary>
	/// 0 selects the helicopter ("Apache") and 1 the boat, both in IntroCam.
	/// </summary>
	public int currentVehicleControl;
	
	public int maxRocket;
}
