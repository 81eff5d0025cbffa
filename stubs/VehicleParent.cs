// Stand-in for the vehicle physics asset's VehicleParent: it keeps the inputs the car is given; no physics.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
	public float accelInput;
	public float brakeInput;
	public float steerInput;
	public float ebrakeInput;

	public void SetAccel(float f) { accelInput = f; }
	public void SetBrake(float f) { brakeInput = f; }
	public void SetSteer(float f) { steerInput = f; }
	public void SetEbrake(float f) { ebrakeInput = f; }
}
