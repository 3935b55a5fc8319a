/*
 * Moves an elevator platform with the motor of a 2D slider joint and, if a door object is set,
 * swings its door with a hinge joint motor. Operate picks a target speed, and Update ramps toward
 * it and opens or closes the door from the platform's slide position.
 */
using UnityEngine;

public class ElevatorController : MonoBehaviour
{
    public float speed;
    public float speedCurrent;
    public float speedDest;
    public GameObject elevatorObj;
    SliderJoint2D elevatorJoint;
    JointMotor2D elevatorJointMotor;
    //elevator door
    public float doorSpeed;
    public GameObject elevatorDoorObj;
    HingeJoint2D elevatorDoorJoint;
    JointMotor2D elevatorDoorJointMotor;

    // Start is called before the first frame update
    void Start()
    {
        elevatorJoint = elevatorObj.GetComponent<SliderJoint2D>();
        elevatorJointMotor = elevatorJoint.motor;
        //elevator door
        if(elevatorDoorObj)
        {
            elevatorDoorJoint = elevatorDoorObj.GetComponent<HingeJoint2D>();
            elevatorDoorJointMotor = elevatorDoorJoint.motor;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(speedCurrent != speedDest)
        {
            // A full reversal restarts the ramp at zero instead of crossing the whole range.
            // Example: speed 2, current -2, target 2 sets current to 0, then MoveTowards adds up
            // to Time.deltaTime per frame, so it reaches 2 after about two seconds.
            if(speedCurrent == -speed && speedDest == speed)
            {
                speedCurrent = 0f;
            }
            if(speedCurrent == speed && speedDest == -speed)
            {
                speedCurrent = 0f;
            }
            speedCurrent = Mathf.MoveTowards(speedCurrent, speedDest, Time.deltaTime);
            elevatorJointMotor.motorSpeed = speedCurrent;
            // JointMotor2D is a struct, so the edited copy only takes effect once it is assigned
            // back to the joint.
            elevatorJoint.motor = elevatorJointMotor;
        }

        //elevator door
        if(elevatorDoorObj)
        {
            // Below -1 of translation the door runs at doorSpeed, otherwise at -doorSpeed; the
            // motor is rewritten only when that sign must change.
            if(elevatorJoint.jointTranslation < -1f)
            {
                if(elevatorDoorJointMotor.motorSpeed != doorSpeed)
                {
                    elevatorDoorJointMotor.motorSpeed = doorSpeed;
                    elevatorDoorJoint.motor = elevatorDoorJointMotor;
                }
            } else
            {
                if(elevatorDoorJointMotor.motorSpeed != -doorSpeed)
                {
                    elevatorDoorJointMotor.motorSpeed = -doorSpeed;
                    elevatorDoorJoint.motor = elevatorDoorJointMotor;
                }
            }
        }
    }

    public void Operate(string v)
    {
        if(v == "up")
        {
            speedDest = -speed;
        }
        if(v == "down")
        {
            speedDest = speed;
        }
    }
}
