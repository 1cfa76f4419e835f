/*
 * Counts frames in one-second windows and flips Config.LOW_FPS only after more than three windows
 * in a row fall on the other side of Config.constLowFps; forceLOWFPS keeps low mode on.
 */
using UnityEngine;

//can be used in build
public class Fps : MonoBehaviour
{
	float lastTime;
	int nbFPS;
	int currentFPS;
	GUISkin guiskin;

	int countLowFps;

	void Start()
	{
		guiskin = (GUISkin)Resources.Load("MainGui");
		countLowFps = 0;
		lastTime = 0;
		nbFPS = 0;
	}
	
	void Update()
	{
		if ((Time.time - lastTime) >= 1f)
		{
			if (Config.LOW_FPS == true && currentFPS >= Config.constLowFps && Config.forceLOWFPS == false)
			{
				countLowFps += 1;
				if (countLowFps > 3)
				{
					countLowFps = 0;
					Config.LOW_FPS = false;
				}
			}
			else if (Config.LOW_FPS == false && currentFPS < Config.constLowFps)
			{
				countLowFps += 1;
				if (countLowFps > 3)
				{
					countLowFps = 0;
					Config.LOW_FPS = true;
				}
			}
			else
			{
				// Any window that matches the current mode resets the streak.
				countLowFps = 0;
			}
			
			lastTime = Time.time;
			nbFPS = currentFPS;
			currentFPS = 0;
		}
		else currentFPS += 1;
	}
}
