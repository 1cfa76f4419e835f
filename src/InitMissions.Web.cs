using System.Collections.Generic;
using UnityEngine;

#if UNITY_NACL || UNITY_FLASH || UNITY_WEBGL
public static class InitMissions
{
	//AfterBegin
	public static void setAllMissions()
	{
		if (Config.AllMissions != null)
		{
			if (Config.AllMissions.Count > 0) Config.AllMissions.Clear();
		}
		else Config.AllMissions = new List<OneMission>();

		//Step 1
		OneMission mission = new OneMission();
		//Le lunch code
		mission.Id = 113;
		//Le type de mission
		mission.Type = Config.typeFreeFlight;
		//Le type de ttype scoreboard
		mission.TypeSB = Config.typeSBRocketMitTuto;
		//Position init camera
		mission.initCam = new Vector3(0,-100,0);
		//Nom de la scene
		mission.Scene = "FreeFlight2";//Free2
		//Etoiles
			mission.star3 = 10f;
			mission.star2 = 40f;
		//Titre des etoiles
		mission.starmsg = "Time";
			//Unite du titre
			mission.starunite = "sec";
		//Titre mission intro
		mission.line1 = "FreeFlight";
		//Description courte de la mission
		mission.line2 = "Tutorial and Free-Flight mission";
		mission.introCam1 = "Free  Flight";
		mission.introCam2 = "Discover  the  House";//maison
		mission.introCam3 = "and  Find  the  red  Pad !";//herse
		Config.AllMissions.Add(mission);

		//Step 2
		mission = new OneMission();
		mission.Id = 101;
		mission.Type = Config.typeBirdExt;
		mission.TypeSB = Config.typeSBRocket;
		mission.Scene = "BirdExt";//2 austucieuse
		mission.star3 = 0f;
		mission.star2 = 24f;
		mission.starmsg = "Time";//120sec
			mission.starunite = "sec";
		mission.initCam = new Vector3(20,130,0);
		mission.line1 = "Birds in the garden";
		mission.line2 = "Get the Bird Out of The garden";//garden
			mission.opt1 = 4f;
		mission.introCam1 = "Birds  in  the  garden  ?!";
		mission.introCam2 = "Get  it  out  of  your  garden";
		mission.introCam3 = "by  flying  next  to  them";//pres d'eux
		Config.AllMissions.Add(mission);
		
		//Step 3
		mission = new OneMission();
		mission.Id = 118;
		mission.Type = Config.typeBalloon;
		mission.TypeSB = Config.typeSBRocket;
		mission.Scene = "Balloon";
		mission.star3 = 3f;
		mission.star2 = 5f;
		mission.starmsg = "Nb Rocket";//5roks
		mission.initCam = new Vector3(0,100,0);
		mission.starunite = "";
		mission.showExt = false;
			mission.opt1 = 5f;
			mission.opt2 = 1f;
		mission.line1 = "Helium  Balloons";
		mission.line2 = "Explode all the Balloons with rockets";//roks
		mission.TargetCam = -1;
		mission.introCam1 = "Helium  Balloons";
		mission.introCam2 = "Explode  all  the  Balloons";
		mission.introCam3 = "with  rockets !";//roks
		Config.AllMissions.Add(mission);
		
		//Step 4
		mission = new OneMission();
		mission.Id = 107;
		mission.Type = Config.typeCarSave;
		mission.TypeSB = Config.typeSBDocker;
		mission.AngleCam = 16;
		mission.TargetCam = 2;
		mission.Scene = "CarSave";
		mission.star3 = 3f;
		mission.star2 = 20f;
		mission.starmsg = "Car's Speed";//140
			mission.starunite = "km/h";
			mission.starsigne = ">=";
		mission.initCam = new Vector3(-10,-25,0);
		mission.takeOff = false;
			mission.opt1 = 1f;
		mission.line1 = "Speed  for  speed";
		mission.line2 = "Grab the car before the plunge";
		mission.introCam1 = "Speed  for  speed !";
		mission.introCam2 = "Grab  the  car";
		mission.introCam3 = "Air  Catch  for  3  Stars";//airplane en l'air
		Config.AllMissions.Add(mission);

		//Step 5
		mission = new OneMission();
		mission.Id = 111;
		mission.Type = Config.typeCheckPoint;
		mission.TypeSB = Config.typeSBNone;
		mission.Scene = "CheckMoveEZ";//4 1 cascade + faibles
			mission.star2 = 26f;
			mission.starmsg = "Time";
			mission.initCam = new Vector3(0,-60,0);
			mission.starunite = "sec";
			mission.opt1 = 0f;
			mission.opt2 = 1f;
		mission.line1 = "Move  Rings";
		mission.line2 = "Pass through the Rings";
		mission.introCam1 = "Pass  through  the  Rings";
		mission.introCam2 = "Try to not  touch  the  rings";
		mission.introCam3 = "Go !";
		Config.AllMissions.Add(mission);
		
		//Step 6
		mission = new OneMission();
		mission.Id = 103;
		mission.Type = Config.typeLandBoat;
		mission.TypeSB = Config.typeSBNone;
		mission.AngleCam = 10;
		mission.Scene = "LandBoat";//5 2 cascade ++faibles
			mission.star2 = 4f;
			mission.starmsg = "Distance";
		mission.initCam = new Vector3(20,-80,0);
		mission.starunite = "m";
		mission.line1 = "Boat Landing";
		mission.line2 = "Landing on the boat";
		mission.introCam1 = "Landing  on  the  Boat";
		mission.introCam2 = "Landing Backwards = 3 stars";//passe ou butt
		mission.introCam3 = "Go !";
		Config.AllMissions.Add(mission);
		
		//Step 7
		mission = new OneMission();
		mission.Id = 108;
		mission.TargetCam = -1;
		mission.Type = Config.typeFollowShoot;
		mission.TypeSB = Config.typeSBRocketMit;
		mission.Scene = "FollowShoot";//FSeeYou
			mission.showExt = false;
		mission.star3 = 0f;
		mission.star2 = 13f;
		mission.starmsg = "Distance";
		mission.initCam = new Vector3(0,-70,0);
			mission.starunite = "m";
			mission.opt1 = 3f;
			mission.opt2 = 18f;
			mission.maxRocket = 6;
		mission.line1 = "Catch  the  thieves";
		mission.line2 = "Shoot the copter before landing";
		mission.introCam1 = "Try  to  Shoot  the  Copter";
		mission.introCam2 = "Before  it  lands";
		mission.introCam3 = "Go !";
		Config.AllMissions.Add(mission);

		//Step 8
		mission = new OneMission();
		mission.Id = 112;
		mission.Type = Config.typeSearchLight;
		mission.TypeSB = Config.typeSBLight;
		mission.Scene = "Searchlight";//Search
		mission.star3 = 3f;
		mission.star2 = 2f;
		mission.starsigne = "=";
		mission.starmsg = "Battery";
		mission.initCam = new Vector3(0,-70,0);
		mission.starunite = "";
		mission.showExt = false;
		mission.takeOff = false;
		mission.AngleCam = 16;
		mission.TargetCam = 2;
		mission.opt1 = 6f;
		mission.line1 = "Search  the  keys";
		mission.line2 = "Find your keys with the Searchlight";
		mission.introCam1 = "Find  your  Keys";
		mission.introCam2 = "With  the  searchlight";
		mission.introCam3 = "Go !";
		Config.AllMissions.Add(mission);

		//Step 9
		//step3d
		mission = new OneMission();
		mission.Id = 110;
		mission.Type = Config.typeSubMarine;
		mission.TypeSB = Config.typeSBTreuil;
		mission.AngleCam = 16;
		mission.TargetCam = 2;
		mission.Scene = "Submarine";
			mission.star3 = 3f;
			mission.star2 = 2f;
			mission.starmsg = "Simultaneous";
			mission.initCam = new Vector3(-10,-25,0);
			mission.starunite = "";
			mission.starsigne = "=";
			mission.takeOff = false;
			mission.opt1 = 3f;
		mission.line1 = "Submarines";
		mission.line2 = "Save the submarines with your winch";
		mission.introCam1 = "Submarines  break  down";
		mission.introCam2 = "save  them";
		mission.introCam3 = "with  your  winch";
		Config.AllMissions.Add(mission);
		
		//Step 10
		mission = new OneMission();
		mission.Id = 106;
		mission.Type = Config.typeCanadairIn;
		mission.TypeSB = Config.typeSBCanadair;
		mission.AngleCam = 18;
		mission.TargetCam = 2;
		mission.Scene = "CanadairIn";//6 1 cascade ++faibles
			mission.star3 = 7f;
			mission.star2 = 15f;
		mission.takeOff = false;
		mission.initCam = new Vector3(0,-100,0);
		mission.starmsg = "Water Use";
		mission.starunite = "cl";
		mission.showExt = false;
			mission.opt2 = 0.3f;
			mission.opt3 = 5f;//nb feu
		mission.line1 = "Barbecue  Fire";
		mission.line2 = "Extinguish the Barbecue Fire";
		mission.introCam1 = "End  of  the  day";
		mission.introCam2 = "Extinguish  the  Candles";
		mission.introCam3 = "With  water";
		Config.AllMissions.Add(mission);

		//Bonus Step
		mission = new OneMission();
		mission.Id = 115;
		mission.TargetCam = -1;
		mission.Type = Config.typeBattle;
		mission.TypeSB = Config.typeSBRocketMit;
		mission.Scene = "BattleInt";
		mission.showExt = false;
		mission.starsigne = ">=";
		mission.star3 = 90f;
		mission.star2 = 45f;
		mission.starmsg = "health points";
		mission.initCam = new Vector3(0,-70,0);
		mission.starunite = "HP";
			mission.opt1 = 2f;
			mission.opt2 = 18f;
			mission.opt3 = 0f;
			mission.maxRocket = 6;
		mission.line1 = "Battle ";
		mission.line2 = "Try to kill the other copter";
		mission.introCam1 = "This  is  war !?";
		mission.introCam2 = "Shoot  the  copter";
		mission.introCam3 = "before  it  shoots  you";
		Config.AllMissions.Add(mission);

		//Step 11
		mission = new OneMission();
		mission.Id = 102;
		mission.Type = Config.typeDockerBoat;
		mission.TypeSB = Config.typeSBDocker;
		mission.AngleCam = 16;
		mission.TargetCam = 2;
		mission.Scene = "DockerBoat";//jetty ou boatlift
			mission.star3 = 3f;
			mission.star2 = 1f;
		mission.starmsg = "Boat Collision";
		mission.initCam = new Vector3(10,130,0);
		mission.starunite = "";
		mission.starsigne = ">=";
			mission.opt1 = 3f;
		mission.line1 = "Unload Boat";
		mission.line2 = "Pilot the boat and unload containers";
		mission.takeOff = false;
		mission.controlBoat = true;
		mission.currentVehicleControl = 1;
		mission.introCam1 = "Pilot  and  park  the  Boat";
		mission.introCam2 = "Unload  the  Containers";//unload
		mission.introCam3 = "Don't damage the boat";
		Config.AllMissions.Add(mission);
		
		//Step 12
		mission = new OneMission();
		mission.Id = 100;
		mission.Type = Config.typeBirdInt;
		mission.TypeSB = Config.typeSBRocket;
		mission.initCam = new Vector3(20,-40,0);
		mission.Scene = "BirdInt";//1 premiere
			mission.star3 = 3f;
			mission.star2 = 2f;
			mission.starmsg = "Bird number";
			mission.starunite = "";
			mission.starsigne = " ";
		mission.line1 = "Bird in the house";
		mission.line2 = "Get the Bird Out of The House";
		mission.introCam1 = "Bird  in  the  house  ?!";
		mission.introCam2 = "Get  it  out  of  the  house";
		mission.introCam3 = "by  flying  next  to  it";
		Config.AllMissions.Add(mission);
		
		//Step 13
		mission = new OneMission();
		mission.Id = 105;
		mission.Type = Config.typeCheckPoint;
		mission.TypeSB = Config.typeSBNone;
		mission.Scene = "CheckMove";//4 2 egeale
			mission.star2 = 28f;
			mission.starmsg = "Time";
			mission.initCam = new Vector3(0,-80,0);
			mission.starunite = "sec";
			mission.opt1 = 0f;
			mission.opt2 = 1f;
		mission.line1 = "Move  Rings  Hard";
		mission.line2 = "Pass through the Rings";
		mission.introCam1 = "Pass  through  the  Rings";
		mission.introCam2 = "Try to not  touch  the  rings";
		mission.introCam3 = "Go !";
		Config.AllMissions.Add(mission);

		//BonusStep
		mission = new OneMission();
		mission.Id = 109;
		mission.TargetCam = -1;
		mission.Type = Config.typeFollowShoot;
		mission.TypeSB = Config.typeSBRocketMit;
		mission.Scene = "FollowShootExt";//Followeye
			mission.star3 = 0f;
			mission.star2 = 11f;
			mission.starmsg = "Distance";
			mission.initCam = new Vector3(0,-70,0);
			mission.starunite = "m";
			mission.opt1 = 3f;
			mission.opt2 = 18f;
			mission.opt3 = 1f;
			mission.maxRocket = 6;
		mission.line1 = "Catch  the  thieves  2";
		mission.line2 = "Shoot the copter before landing";
		mission.introCam1 = "Try  to  Shoot  the  Copter";
		mission.introCam2 = "Before  it  lands";
		mission.introCam3 = "Go !";
		Config.AllMissions.Add(mission);

		//2Step
		mission = new OneMission();
		mission.Id = 117;
		mission.Type = Config.typeCanadairTrain;
		mission.TypeSB = Config.typeSBCanadair;
		mission.AngleCam = 18;
		mission.TargetCam = 2;
		mission.starsigne = ">=";
		mission.Scene = "TrainFire";//Train
			mission.star3 = 45f;
			mission.star2 = 25f;
		mission.takeOff = false;
		mission.initCam = new Vector3(0,-100,0);
		mission.starmsg = "Coal Left";
		mission.starunite = "%";
			mission.opt2 = 0.039f;
		mission.line1 = "Train  on  Fire";
		mission.line2 = "Extinguish the Coal Fire";
		mission.introCam1 = "Train  on  Fire !";
		mission.introCam2 = "Take  Water";
		mission.introCam3 = "and  extinguish  the  Fire";
		Config.AllMissions.Add(mission);
		
		//Bonus Step2
		mission = new OneMission();
		mission.Id = 116;
		mission.TargetCam = -1;
		mission.Type = Config.typeBattle;
		mission.TypeSB = Config.typeSBRocketMit;
		mission.Scene = "BattleExt";
		mission.starsigne = ">=";
		mission.star3 = 50f;
		mission.star2 = 10f;
		mission.starmsg = "health points";
		mission.initCam = new Vector3(0,40,0);
		mission.starunite = "HP";
			mission.opt1 = 2f;
			mission.opt2 = 18f;
			mission.opt3 = 1f;
			mission.maxRocket = 6;
		mission.line1 = "Battle";
		mission.line2 = "Try to kill the other copter";
		mission.introCam1 = "This  is  war !?";
		mission.introCam2 = "Shoot  the  copter";
		mission.introCam3 = "before  it  shoots  you";
		Config.AllMissions.Add(mission);

		//Bonus Step3
		mission = new OneMission();
		mission.Id = 114;
		mission.Type = Config.typeTetris;
		mission.TypeSB = Config.typeSBMittraillette;
		mission.initCam = new Vector3(0,-100,0);
		mission.Scene = "Tetris";
			mission.star3 = 3f;
			mission.star2 = 2f;
		mission.showExt = false;
		mission.starmsg = "Stars";
		mission.starunite = "";
			mission.DistanceCam = 7f;
		mission.starsigne = "=";
		mission.line1 = "Ventilation  shaft";
		mission.line2 = "Avoid the objects and get stars";
			mission.opt1 = 0f;
			mission.opt3 = 3f;
		mission.introCam1 = "Ventilation  shaft !";
		mission.introCam2 = "Avoid  the  objects";
		mission.introCam3 = "and  get  stars";
		Config.AllMissions.Add(mission);
	}
}
#endif
