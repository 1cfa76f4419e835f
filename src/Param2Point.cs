/*
 * Measures the offset between two points as horizontal distance, height difference, an XZ heading
 * relative to initAngle wrapped into -180..180, and a pitch; each calculParam call overwrites the
 * fields.
 */
using UnityEngine;

public class Param2Point {
	
	public float			angleXZ;
	public float			angleXY;
	public float			distanceXZ;
	public float			distanceY;
	
	Vector3		vDiff;
	
	public Param2Point() {
		vDiff = new Vector3(0, 0, 0);
	}
	
	public void calculParam(Vector3 p1, Vector3 p2, float initAngle) {
		
		vDiff.x = p2.x - p1.x;
		vDiff.y = p2.y - p1.y;
		vDiff.z = p2.z - p1.z;
		
		distanceXZ = Mathf.Sqrt(vDiff.x * vDiff.x + vDiff.z * vDiff.z);
		distanceY = vDiff.y;
		
		if (distanceXZ == 0) {
			angleXZ = 0;
			angleXY = 0;
		}
		else {
			if (vDiff.x == 0) {
				if (vDiff.z <= 0)
					angleXZ = 180;
				else
					angleXZ = 0;
			}
			else
				angleXZ = Mathf.Acos(vDiff.z / distanceXZ) * Mathf.Rad2Deg;
			
			// Acos only spans 0..180, so negative x mirrors it; offset (-1,0,0) with initAngle 0
			// gives 90, then 270, then -90.
			if (vDiff.x < 0)
				angleXZ = 360 - angleXZ;
			angleXZ = angleXZ - initAngle;
			if (angleXZ > 180)
				angleXZ = angleXZ - 360;
			if (angleXZ < -180)
				angleXZ = angleXZ + 360;
			
			angleXY = -Mathf.Atan(distanceY / distanceXZ) * Mathf.Rad2Deg;
		}
	}
	
	public float maxDistance() {
		
		return Mathf.Max(distanceXZ, Mathf.Abs(distanceY));
	}
}
