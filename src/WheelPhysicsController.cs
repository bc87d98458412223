/*
 * While UpdateWheels is set, copies the control wheel's mass, damping, suspension and friction
 * settings onto each listed WheelCollider every frame, so the others follow one tuned wheel.
 */
using UnityEngine;

public class WheelPhysicsController : MonoBehaviour
{
    public WheelCollider controlWheel;
    public WheelCollider[] wheelColliders;

    public bool UpdateWheels = false;

	void Start ()
    {

	}

    void Update()
    {
        if (UpdateWheels)
        {
            foreach (WheelCollider wheelCollider in wheelColliders)
            {
                wheelCollider.mass = controlWheel.mass;
                wheelCollider.wheelDampingRate = controlWheel.wheelDampingRate;
                wheelCollider.suspensionDistance = controlWheel.suspensionDistance;
                wheelCollider.forceAppPointDistance = controlWheel.forceAppPointDistance;
                // Spring and friction curves are structs, so each assignment copies the values;
                // later edits to controlWheel take effect on the next frame.
                wheelCollider.suspensionSpring = controlWheel.suspensionSpring;

                wheelCollider.forwardFriction = controlWheel.forwardFriction;
                wheelCollider.sidewaysFriction = controlWheel.sidewaysFriction;
            }
        }
    }
}
