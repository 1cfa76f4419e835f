/*
 * Turns player input calls into helicopter control. The altitude, strafe, forward and turn inputs
 * are filtered, scaled and clamped to [-1, 1], then passed to CopterPhysique.setForce and its
 * goal-rotation setters; rotor and shadow spin and engine pitch follow the altitude input. StartMe
 * must run before any input, action or update method, because it resolves every component
 * reference and the turn-curve constants. While Config.Step is stepInGameButNotReady, a nonzero
 * input moves the game to stepInGame. The axis methods share their last raw inputs so that each
 * one can cancel small movement on another.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    /*************************************************
     * VARIABLES
     ************************************************/

    //Rocket
    public Rocket myRocket;

    //Rotation des pales (voir inspecteur)
    private RotateY rotatePale1;
    private RotateZ rotatePale2;
    //Rotation de l'ombre (voir inspecteur)
    private RotateY rotateOmbre;
    //Obtenir la puissance de l'helico
    private CopterPhysique copterPhysique;
    //Machine GUn (pour gerer la puissance du tir)
    private MachineGun machineGun;
    //Pour ne pas se fixer en Y quand avancement à vit lente
    private float rotYPadValue;
    /// <summary>
    /// rotYPadValue holds the last processed turn force and rotYAccValue the last strafe force.
    /// Strafe and Tourner each check the other's value before overwriting the yaw goal through
    /// setGoalRotY.
    /// </summary>
    private float rotYAccValue;

    //Origine des rockets
    private Transform myRocketDepart;

    //La camera
    private CameraMove myCameraMove;
    //Le menu Pause
    private PauseGui pauseMenu;

    //Audio de l'helico
    private AudioSource thisAudio;

    //Force depassant la marge pour test
    private float forceAltitude;
    /// <summary>
    /// Raw inputs from the last call of Altitude, Strafe and Tourner, stored before any filtering
    /// so the other axis methods can compare against them.
    /// </summary>
    private float forceStrafe;
    private float forceTourner;

    //Fonction de clique : ininterruption !!!
    private float timeBTWfireRocket;

    /// <summary>
    /// Renderers found by scene object name in Awake and switched together by ToggleVisibility.
    /// </summary>
    private Renderer Corps;
    private Renderer Pale1;
    private Renderer Pale2;

    //Autorisation de tir en continue ou non
    public bool fireGun;
    /// <summary>
    /// fireRocket means a rocket is ready: FireRocket clears it and UpdateMe sets it again 0.5 s
    /// after the launch. fireGun is toggled by FireGun, and while it is true UpdateMe ticks the
    /// machine gun. Both flags go to ManageGUI to redraw the fire buttons.
    /// </summary>
    public bool fireRocket;

    private Transform ApacheModele;

    private FillWater myFillWater;
    private DockerMain myDocker;
    private SearchLightMain mySearchLight;
    private Tuto myTuto;

    private ManageGUI myGui;

    //Le nombre de munitions utilisées
    public int nbRocket;
    /// <summary>
    /// Reset to zero in StartMe. nbRocket counts launched rockets; nbMit counts how many times the
    /// machine gun was switched on.
    /// </summary>
    public int nbMit;

    //Audio
    private AudioSource noRocketAudio;

    private PhysiqueBoat myBoat;

    /// <summary>
    /// Runs in Awake rather than StartMe, so ToggleVisibility has its renderers even before StartMe
    /// is called.
    /// </summary>
    public void Awake()
    {
        Corps = GameObject.Find("modele_corps").renderer;
        Pale1 = GameObject.Find("modele_pale1").renderer;
        Pale2 = GameObject.Find("modele_pale2").renderer;
    }

    /// <summary>
    /// Only the references needed by the current mission type are looked up, so an action such as
    /// Canadair, Docker, SearchLight, Tuto, RopeExtend or the boat controls works only in a mission
    /// that set its reference here.
    /// </summary>
    public void StartMe()
    {

        // a minus b equals 1 in both sets, so a full turn input of 1 maps to 1 before the final
        // gain. At the dead-zone edge c, a*c - b is almost 0 (1.149*0.13 - 0.149 ≈ 0.0004), so the
        // curve rises from near zero with no jump.
        if (Config.Tablette == true)
        {
            cTourne = 0.1f;
            aTourne = 1.111f;
            bTourne = 0.111f;
        }
        else
        {
            cTourne = 0.13f;
            aTourne = 1.149f;
            bTourne = 0.149f;
        }

        nbRocket = 0;
        nbMit = 0;

        thisAudio = audio;

        pauseMenu = (PauseGui)GameObject.Find("PauseMenu").GetComponent(typeof(PauseGui));

        copterPhysique = (CopterPhysique)gameObject.GetComponent(typeof(CopterPhysique));
        machineGun = (MachineGun)gameObject.GetComponent(typeof(MachineGun));

        rotatePale1 = (RotateY)GameObject.Find("modele_pale1").GetComponent(typeof(RotateY));
        rotatePale2 = (RotateZ)GameObject.Find("modele_pale2").GetComponent(typeof(RotateZ));
        rotateOmbre = (RotateY)GameObject.Find("OmbrePlane").GetComponent(typeof(RotateY));

        ApacheModele = GameObject.Find("ApacheModele").transform;
        myRocketDepart = GameObject.Find("departRocket").transform;

        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));

        // Exactly one branch of this chain can run. The tutorial check on TypeSB is reached only
        // when Type matches none of the earlier mission types.
        if (Config.currentMISSION.Type == Config.typeCanadair || Config.currentMISSION.Type == Config.typeCanadairIn  || Config.currentMISSION.Type == Config.typeCanadairTrain) { myFillWater = (FillWater)GameObject.Find("Bucket").GetComponent(typeof(FillWater)); }
        else if (Config.currentMISSION.Type == Config.typeDocker || Config.currentMISSION.Type == Config.typeSubMarine || Config.currentMISSION.Type == Config.typeDockerBoat || Config.currentMISSION.Type == Config.typeCarSave) { myDocker = (DockerMain)GameObject.Find("Magnet").GetComponent(typeof(DockerMain)); }
        else if (Config.currentMISSION.Type == Config.typeSearchLight) { mySearchLight = (SearchLightMain)GameObject.Find("Mission").GetComponent(typeof(SearchLightMain)); }
        else if (Config.currentMISSION.TypeSB == Config.typeSBRocketMitTuto) { myTuto = (Tuto)GameObject.Find("Tuto").GetComponent(typeof(Tuto)); }

        //Sons
        if (Config.currentMISSION.maxRocket != 0) { noRocketAudio = GameObject.Find("Ombre").audio; }

        if (Config.currentMISSION.controlBoat == true)
        {
            myBoat = (PhysiqueBoat)GameObject.Find("Boat").GetComponent(typeof(PhysiqueBoat));
        }

        if (Config.currentMISSION.Type == Config.typeSubMarine)
        {
            myRope = (QuickRope2)GameObject.Find("Mesh_Rope_Start").GetComponent(typeof(QuickRope2));
        }

        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));

        fireGun = false;
        fireRocket = false;

        //Pas decollé, atterri
        if (Config.currentMISSION.takeOff == false)
        {
            // When the mission does not start with a take-off, the landed state is cleared and
            // physics enabled at once, the same steps Altitude takes on lift-off.
            copterPhysique.Atterissage = 0;
            rigidbody.isKinematic = false;
        }
    }


    /// <summary>
    /// Before play starts, a nonzero input only switches stepInGameButNotReady to stepInGame and is
    /// otherwise dropped for that call. Example in play: an input of 0.1 with no cross-talk is
    /// raised to 0.25, then times 1.9 gives 0.475. An input of 0.6 gives 1.14, which is clamped to
    /// 1.
    /// </summary>
    public void Altitude(float force)
    {
        if (Config.Step != Config.stepInGame)
        {
            //On decolle, on pese le gros bouton !!!! pour decoller
            if (Config.Step == Config.stepInGameButNotReady)
            {
                if (force != 0)
                {
                    Config.Step = Config.stepInGame;
                }
            }
        }
        else //On joue
        {
            forceAltitude = force;

            //On neutralise le mouvement sur un axe et inversement selon le pad/inclinaison
            if (Config.Pad == 2)
            {
                // On Pad 2 a small altitude input under 0.4 is zeroed while the turn input is
                // above 0.4. On other pads the strafe input is checked instead.
                if ((Mathf.Abs(forceTourner) > 0.4f) && (Mathf.Abs(force) < 0.4f))
                {
                    force = 0;
                }
            }
            else
            {
                if ((Mathf.Abs(forceStrafe) > 0.4f) && (Mathf.Abs(force) < 0.4f))
                {
                    force = 0;
                }
            }



            //filtre pour reperer uniquement le mouvement : zero entre 0-0.25 en +/-
            if ((force > 0) && (force < 0.25f))
            {
                // Any nonzero input under 0.25 in size is raised to plus or minus 0.25, so a
                // slight push still gives a clear climb or descent; an input of exactly 0 stays 0.
                force = 0.25f;
            }
            else if ((force < 0) && (force > -0.25f))
            {
                force = -0.25f;
            }

            //A modif si on veut : multiplication de la force !!!
            force = force * 1.9f;

            if (force > 1)
            {
                force = 1;
            }
            else if (force < -1)
            {
                force = -1;
            }

            //Appliquer la puissance a l'élément physique
            copterPhysique.setForce(2, force);


            //Gestion du son
            if (forceAltitude > 0)
            {
                // Pitch follows the raw input, not the filtered force: full climb (1) gives pitch
                // 2, no input gives 1, and full descent (-1) gives 0.5.
                thisAudio.pitch = forceAltitude / 1f + 1f;
            }
            else
            {
                thisAudio.pitch = forceAltitude / 2f + 1f;
            }

            //Appliquer la rotation des pales en fonction de la force
            rotatePale1.setSpeed(force);
            // Rotor and shadow spin use the filtered, clamped force.
            rotatePale2.setSpeed(force);

            rotateOmbre.setSpeed(force);

            // A climb force above 0.3 while landed takes off. Strafe, Avancer, Tourner and Uturn
            // ignore input while Atterissage is 1, so altitude is the only axis that leaves the
            // ground.
            if ((copterPhysique.Atterissage == 1) && (force > 0.3f))
            {
                copterPhysique.Atterissage = 0;
                rigidbody.isKinematic = false;
            }
        }
    }

    /// <summary>
    /// Before play starts, a nonzero input starts play only when the mission has takeOff false.
    /// While landed, the input is ignored.
    /// </summary>
    public void Strafe(float force)
    {
        if ((Config.Step != Config.stepInGame) || (copterPhysique.Atterissage == 1))
        {
            if (Config.Step == Config.stepInGameButNotReady)
            {
                if (force != 0)
                {
                    if (Config.currentMISSION.takeOff == false)
                    {
                        Config.Step = Config.stepInGame;
                    }

                }
            }
        }
        else
        {
            forceStrafe = force;

            // On layouts other than Pad 2, strafe is zeroed while the raw altitude input is above
            // 0.5 in size.
            if (Config.Pad != 2)
            {
                if (Mathf.Abs(forceAltitude) > 0.5f)
                {
                    force = 0;
                }
            }

            copterPhysique.setForce(4, force);


            // & a l'inverse
            if (Mathf.Abs(rotYPadValue) < 0.4f)
            {
                // Strafe sets the yaw goal only while the last turn force is under 0.4, so a
                // deliberate turn keeps control of yaw.
                copterPhysique.setGoalRotY(force);
            }

            //Si virage vers la gauche, on detecte des qu'on appuie sur virage
            rotYAccValue = force;
        }
    }

    /// <summary>
    /// Gain 1.3 then clamp: 0.5 becomes 0.65, while 0.8 becomes 1.04 and is clamped to 1. The same
    /// value drives force index 3 and the Z goal rotation.
    /// </summary>
    public void Avancer(float force)
    {
        if ((Config.Step != Config.stepInGame) || (copterPhysique.Atterissage == 1))
        {
            if (Config.Step == Config.stepInGameButNotReady)
            {
                if (force != 0)
                {
                    if (Config.currentMISSION.takeOff == false)
                    {
                        Config.Step = Config.stepInGame;
                    }
                }
            }
        }
        else
        {
            //Force d'avancement pour compenser les petites forces
            force = force * 1.3f;

            if (force > 1)
            {
                force = 1;
            }
            else if (force < -1)
            {
                force = -1;
            }

            copterPhysique.setForce(3, force);

            //inclinaison
            copterPhysique.setGoalRotZ(force);
        }
    }


    /// <summary>
    /// The boat methods pass their input unchanged to PhysiqueBoat index 0 (this method) or index 1
    /// (boatTourner). They need myBoat, which StartMe sets only when controlBoat is true.
    /// </summary>
    public void boatAvancer(float force)
    {
        if (Config.Step != Config.stepInGame)
        {
            //On decolle, on pese le gros bouton !!!! pour decoller
            if (Config.Step == Config.stepInGameButNotReady)
            {
                if (force != 0)
                {
                    Config.Step = Config.stepInGame;
                }
            }
        }
        else //On joue
        {
            myBoat.setForce(0, force);
        }
    }
    public void boatTourner(float force)
    {
        if (Config.Step != Config.stepInGame)
        {
            if (Config.Step == Config.stepInGameButNotReady)
            {
                if (force != 0)
                {
                    Config.Step = Config.stepInGame;
                }
            }
        }
        else
        {

            myBoat.setForce(1, force);
        }
    }
    /// <summary>
    /// Worked example with the non-tablet constants (c 0.13, a 1.149, b 0.149). An input of 0.1
    /// falls in the dead zone and becomes 0. An input of 0.5 becomes 1.149*0.5 - 0.149 = 0.4255,
    /// times 1.26 gives about 0.536. An input of 1 gives 1.26, clamped to 1.
    /// </summary>
    public void Tourner(float force)
    {
        if ((Config.Step != Config.stepInGame) || (copterPhysique.Atterissage == 1))
        {
            if (Config.Step == Config.stepInGameButNotReady)
            {
                if (force != 0)
                {
                    if (Config.currentMISSION.takeOff == false)
                    {
                        Config.Step = Config.stepInGame;
                    }
                }
            }
        }
        else
        {
            forceTourner = force;

            // Mirrors the check in Altitude: on Pad 2 a turn under 0.4 is zeroed while the raw
            // altitude input is above 0.5 in size.
            if (Config.Pad == 2)
            {
                if (Mathf.Abs(forceAltitude) > 0.5f)
                {
                    if (Mathf.Abs(force) < 0.4f)
                        force = 0;
                }
            }

            //Bouffer a zero les petits virages sur les cotés
            tmpTourner = Mathf.Abs(force);
            // The sign is taken from the original input and put back on the curved size.
            if ((tmpTourner) < cTourne)
            {
                force = 0;
            }
            else
            {
                if (force > 0)
                {
                    force = (aTourne * tmpTourner - bTourne);
                }
                else
                {
                    force = -(aTourne * tmpTourner - bTourne);
                }
            }

            // Gain before the clamp, so curved values above about 0.79 saturate at 1.
            force = force * 1.26f;

            if (force > 1)
            {
                force = 1;
            }
            else if (force < -1)
            {
                force = -1;
            }

            copterPhysique.setForce(1, force);

            // & a l'inverse
            rotYPadValue = force;
            // Turn sets the yaw goal when strafe is weak (under 0.4) or the turn is strong (over
            // 0.6), so a hard turn overrides the yaw goal set by Strafe.
            if ((Mathf.Abs(rotYAccValue) < 0.4f) || (Mathf.Abs(rotYPadValue) > 0.6f))
            {
                copterPhysique.setGoalRotY(force);
            }
        }
    }

    /// <summary>
    /// Turn-curve constants set in StartMe; tmpTourner is scratch space for the size of the turn
    /// input.
    /// </summary>
    private float aTourne;
    private float bTourne;
    private float cTourne;

    private float tmpTourner;

    /// <summary>
    /// Ignored outside stepInGame or while landed; sens is passed to CopterPhysique unchanged.
    /// </summary>
    public void Uturn(int sens)
    {
        if (Config.Step != Config.stepInGame)
        {
            return;
        }

        if (copterPhysique.Atterissage == 1)
        {
            return;
        }

        copterPhysique.fctMakeDemiTour(sens);
    }


    /// <summary>
    /// Unlike the flight actions, pause is also accepted during stepInGameButNotReady.
    /// </summary>
    public void Pause()
    {
        if ((Config.Step != Config.stepInGame) && (Config.Step != Config.stepInGameButNotReady))
        {
            return;
        }

        pauseMenu.askForPause();
    }

    public void Canadair()
    {
        if (Config.Step != Config.stepInGame)
        {
            return;
        }

        myFillWater.Vidange();
    }

    public void Docker()
    {
        if (Config.Step != Config.stepInGame)
        {
            return;
        }
        myDocker.Magnet();
    }

    public void SearchLight()
    {
        if ((Config.Step != Config.stepInGame) && (Config.Step != Config.stepInGameButNotReady))
        {
            return;
        }
        mySearchLight.OnOff();
    }

    public void Tuto()
    {
        if ((Config.Step != Config.stepInGame) && (Config.Step != Config.stepInGameButNotReady))
        {
            return;
        }
        myTuto.pressTutoButton();
    }

    private QuickRope2 myRope;

    /// <summary>
    /// 1 extends, 0 retracts, and any other value calls StopTreuil. There is no Config.Step check,
    /// and it needs myRope, which StartMe sets only in submarine missions.
    /// </summary>
    public void RopeExtend(float sens)
    {
        if (sens == 1)
        {
            myRope.ExtendRope();
        }
        else if (sens == 0)
        {
            myRope.RetractRope();
        }
        else
        {
            myRope.StopTreuil();
        }
    }

    /// <summary>
    /// Example: clicks at t = 1.0 and t = 1.3 launch one rocket; a click at t = 1.6 launches a
    /// second.
    /// </summary>
    public void FireRocket()
    {
        if (Config.Step != Config.stepInGame)
        {
            return;
        }

        //Pour éviter de tirer toutes les roquettes lors d'un click rapide
        if ((Time.time - timeBTWfireRocket) > 0.5f)
        {
            // A maxRocket of 0 means no limit. When the limit is reached, noRocketAudio plays and
            // the method returns without touching the timer.
            if (Config.currentMISSION.maxRocket != 0)
            {
                if (nbRocket >= Config.currentMISSION.maxRocket)
                {
                    noRocketAudio.Play();
                    return;
                }
            }

            nbRocket++;

            if (Config.currentMISSION.maxRocket != 0)
            {
                // Missions with a rocket limit launch level, using only the model's yaw. Unlimited
                // missions use the model's full rotation.
                Instantiate(myRocket, myRocketDepart.position, Quaternion.Euler(new Vector3(0, ApacheModele.eulerAngles.y, 0)));
            }
            else
            {//Rotations différentes en multitouch
                Instantiate(myRocket, myRocketDepart.position, Quaternion.Euler(ApacheModele.eulerAngles));
            }

            // This timestamp drives both the 0.5 s gate above and UpdateMe re-arming fireRocket.
            timeBTWfireRocket = Time.time;

            fireRocket = false;

            myGui.RefreshFireTexture(fireRocket, fireGun);

        }
    }

    public void ZoomCamera()
    {
        myCameraMove.switchMode(false);
    }


    /// <summary>
    /// Toggles the gun. Each switch-on counts in nbMit. Switching off in FollowShoot or Battle
    /// missions also resets the sight texture.
    /// </summary>
    public void FireGun()
    {
        if ((Config.Step != Config.stepInGame) && (Config.Step != Config.stepInGameButNotReady))
        {
            return;
        }

        if (fireGun)
        {
            fireGun = false;
            if ((Config.currentMISSION.Type == Config.typeFollowShoot) || (Config.currentMISSION.Type == Config.typeBattle))
            {
                myGui.ViseurSetTexture(false);
            }

        }
        else
        {
            nbMit++;
            fireGun = true;
        }

        myGui.RefreshFireTexture(fireRocket, fireGun);
    }

    public void RotateView(float x, float y)
    {
        myCameraMove.setRotate(new Vector3(x, y, 0));
    }

    /// <summary>
    /// Zeroes all four force indices and both goal rotations, with no step check;
    /// SearchLightMain.Success calls it when the mission ends.
    /// </summary>
    public void AllStop()
    {
        copterPhysique.setForce(1, 0);
        copterPhysique.setForce(2, 0);
        copterPhysique.setForce(3, 0);
        copterPhysique.setForce(4, 0);

        copterPhysique.setGoalRotY(0);
        copterPhysique.setGoalRotZ(0);
    }

    public void ResetView(bool b)
    {
        myCameraMove.setResetView(b);
    }

    /// <summary>
    /// BoatAI missions leave the helicopter's visibility untouched.
    /// </summary>
    public void ToggleVisibility(bool state)
    {
        if (Config.currentMISSION.Type == Config.typeBoatAI)
        {
            return;
        }

        Corps.enabled = state;
        Pale1.enabled = state;
        Pale2.enabled = state;
    }

    /*********************************
     * UPDATE
     *********************************/
    public void UpdateMe()
    {
        // UpdateMe and FixedUpdateMe are not Unity message names, so they run only when other code
        // calls them. The rocket re-arm redraws the fire buttons once, on the frame fireRocket
        // turns true.
        copterPhysique.UpdateMe();

        if (fireGun == true)
        {
            machineGun.UpdateMe();
        }

        if (fireRocket == false)
        {
            if ((Time.time - timeBTWfireRocket) > 0.5f)
            {
                fireRocket = true;
                myGui.RefreshFireTexture(fireRocket, fireGun);
            }
        }
    }

    public void FixedUpdateMe()
    {
        copterPhysique.FixedUpdateMe();
    }
}
