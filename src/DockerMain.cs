using UnityEngine;

//AfterBegin()
//DockerCan[Every Frame]
//DockerBoat[Every Frame]
public class DockerMain : MonoBehaviour
{	
	ManageGUI myGui;
	Clignote myWarn;
	bool isMagnet;
	QuickRope2 rope;
	CanMagnet[] allCan;
	DockerEnd dockerEnding;
	#if !UNITY_WEBPLAYER
	AudioSource myAudio;
	#else
	AudioSource myAudio;
	#endif
	Transform myMagnet;

	void Awake()
	{
		isMagnet = false;
		myMagnet = GameObject.Find("Magnet").transform;
		myGui = GameObject.Find("GuiControl").GetComponent<ManageGUI>();
		rope = GameObject.Find("Mesh_Rope_Start").GetComponent<QuickRope2>();
		#if !UNITY_WEBPLAYER
		dockerEnding = GameObject.Find("Trash").GetComponent<DockerEnd>();
		#endif
		myAudio = GetComponent<AudioSource>();
	}

	void Start()
	{
		allCan = GameObject.Find("Mission").GetComponentsInChildren<CanMagnet>();
	}

	public void Magnet()
	{
		if (isMagnet == true)
		{
			myAudio.Play();
			#if !UNITY_WEBPLAYER
			dockerEnding.resetSimultanous();
			#endif
			isMagnet = false;
			myGui.RefreshDockerTexture(isMagnet);
			foreach (CanMagnet cancmd in allCan)
			{
				if (cancmd.isConnect)
				{
					cancmd.isConnect = false;
					cancmd.DetachInWatter();
					rope.DetachObject(cancmd.gameObject);
				}
			}
		}
	}

	void OnTriggerEnter(Collider check)
	{
		if (Config.currentMISSION.Type == Config.typeDockerBoat) magnetTouch(check.gameObject);
	}

	void OnCollisionEnter(Collision check)
	{
		if (Config.currentMISSION.Type != Config.typeDockerBoat) magnetTouch(check.gameObject);
	}

	void magnetTouch(GameObject check)
	{
		if (check.CompareTag("DockerCan"))
		{
			CanMagnet cancmd = check.GetComponent<CanMagnet>();
			if (cancmd != null && cancmd.isConnect == false && cancmd.isInTrash == false)
			{
				isMagnet = true;
				myAudio.Play();
				cancmd.isConnect = true;
				#if !UNITY_WEBPLAYER
				if (Config.currentMISSION.Type == Config.typeCarSave)
					cancmd.gameObject.GetComponent<CarDrive>().setAttach();
				#endif
				cancmd.rigidbody.useGravity = true;
				cancmd.rigidbody.constraints = RigidbodyConstraints.None;
				cancmd.AttachInWatter();
				myGui.RefreshDockerTexture(isMagnet);
				rope.AttachObject(check, rope.Joints.Count - 1, false);
			}
		}
	}
	
	public void isMagnetAboveAndFLIP()
	{
		const float h = 0.1f;
		foreach (CanMagnet compt in allCan)
		{
			if ((!isMagnet || (isMagnet && compt.isConnect)) && !compt.isInTrash)
			{
				if ((myMagnet.position.x + h) >= compt.thisRenderer.bounds.min.x)
				{
					if ((myMagnet.position.x - h) <= compt.thisRenderer.bounds.max.x)
					{
						if ((myMagnet.position.z + h) >= compt.thisRenderer.bounds.min.z)
						{
							if ((myMagnet.position.z - h) <= compt.thisRenderer.bounds.max.z)
							{
								if (!compt.isGreen)
								{
									compt.thisRenderer.material.color = compt.Green;
									compt.isGreen = true;
								}
							}
							else
							{
								if(compt.isGreen)
								{
									compt.thisRenderer.material.color = Color.white;
									compt.isGreen = false;
								}
							}
						}
						else
						{
							if(compt.isGreen)
							{
								compt.thisRenderer.material.color = Color.white;
								compt.isGreen = false;
							}
						}
					}
					else
					{
						if(compt.isGreen)
						{
							compt.thisRenderer.material.color = Color.white;
							compt.isGreen = false;
						}
					}
				}
				else
				{
					if(compt.isGreen)
					{
						compt.thisRenderer.material.color = Color.white;
						compt.isGreen = false;
					}
				}
			}
			else
			{
				if(compt.isGreen)
				{
					compt.thisRenderer.material.color = Color.white;
					compt.isGreen = false;
				}
			}
			//FLIP
			if ((!compt.isFlip && !compt.isConnect) && (((compt.transform.eulerAngles.x > 80 && compt.transform.eulerAngles.x < 280) || (compt.transform.eulerAngles.z > 80 && compt.transform.eulerAngles.z < 280))))
			{
				compt.isFlip = true;
				Config.currentScore2 -= 1;
			}
		}
	}
}
