/*
 * Steers a fish-like body toward a target point with a Rigidbody it adds itself. MoveToTarget and
 * MoveToRandomPoint store a target and a callback. While the callback is set, FixedUpdate turns
 * the heading by a limited step and pushes the body with velocity changes. Within 0.1 of the
 * target, Stop runs the callback once. With no callback the body coasts: its speed decays and, if
 * enabled, its pitch levels out. OnEnable creates the Rigidbody and OnDisable destroys it, while
 * the trigger and collision handlers add small push-away forces.
 */
using System;
using UnityEngine;

public class NavigationVolumeClientPhysics : MonoBehaviour
{
    private Rigidbody m_Rigidbody;

    private Vector3 m_CurrentTarget;
    /// <summary>
    /// A non-null callback doubles as the "moving" flag, so MoveToTarget with a null callback
    /// starts no movement.
    /// </summary>
    private Action m_currentCallback;

    [SerializeField]
    private float m_CurrentDistanceToTarget;

    private float m_SpeedMultipler = 1.0f;
    private float m_MoveAccuracy = 0.05f;
    /// <summary>
    /// Negative, so forces along the direction to another object push away from it.
    /// </summary>
    private float m_MagneticPushAwayPower = -0.001f;

    [SerializeField]
    private float maxFishSpeed = 0.35f;
    /// <summary>
    /// The current speed, kept between 0 and maxFishSpeed while moving, and reset on enable.
    /// </summary>
    private float fishSpeed;

    [SerializeField]
    private float rotateStep = 40;

    [SerializeField]
    private float accelerationRate = 0.4f;
    [SerializeField]
    private float decelerationRate = 0.1f;

    private float angleBeforeRotate;
    private float angleAfterRotate;
    [SerializeField]
    private float utmostAngleOfInclinationToHorizon = 90;

    /// <summary>
    /// Its x holds the pitch correction in degrees that MoveDirection applies when the heading
    /// exceeds the inclination limit.
    /// </summary>
    private Vector3 moveDirectionOffset = new Vector3(0, 0, 0);
    [SerializeField]
    private bool stabilizePosition;
    private float stabilizePositionStep = 30;
    public float angleWithOX;
    public void OnDisable()
    {
        // Searches the children as well and destroys the Rigidbody at once; OnEnable will add a
        // fresh one.
        m_Rigidbody = GetComponentInChildren<Rigidbody>();

        if (m_Rigidbody != null)
        {
            DestroyImmediate(m_Rigidbody);
        }
    }

    private void OnTriggerStay(Collider collider)
    {

        if (m_Rigidbody != null)
        {
               if (collider.gameObject.layer == LayerMask.NameToLayer("Physics") && collider.gameObject.GetInstanceID() != this.GetInstanceID())
                {
                // Only "Physics"-layer objects tagged "Obstracle" push the body. At 0.5 away, the
                // velocity change is 0.002 per physics step directed away from the obstacle.
                if (collider.gameObject.tag == "Obstracle" && collider.gameObject.tag != "Fish"){


                    Vector3 path = collider.transform.position - transform.position;
                    if (path.magnitude > 0)
                    {
                        m_Rigidbody.AddForce(1 / path.magnitude * path.normalized * m_MagneticPushAwayPower, ForceMode.VelocityChange);
                    }
                }
            }
        }
    }
     

    private void OnCollisionStay(Collision collision)
    {

          
        if (m_Rigidbody != null)
        {
            if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Navigation") && collision.collider.gameObject.GetInstanceID() != this.GetInstanceID())
            {
                Vector3 path = collision.collider.transform.position - transform.position;
                // The push runs sideways, perpendicular to both the direction to the other object
                // and the body's up. It has a magnitude of 0.01, plus a 0.005 lift.
                Vector3 U = Vector3.Cross(path, transform .up).normalized ;
                m_Rigidbody.AddForce(U * m_MagneticPushAwayPower*10+Vector3.up*0.005f, ForceMode.VelocityChange);
            }
        }
    }


    public void OnEnable()
    {

        fishSpeed = 0;
        moveDirectionOffset = new Vector3(0, 0, 0);
        m_currentCallback = null;
        m_Rigidbody = GetComponent<Rigidbody>();

        if (m_Rigidbody == null)
        {
            // These settings apply only when the Rigidbody is created here: it is very light and
            // gravity-free, and its rotation is frozen so that only this script turns the body.
            m_Rigidbody = gameObject.AddComponent<Rigidbody>();

            m_Rigidbody.isKinematic = false;

            m_Rigidbody.mass = 0.001f;
            m_Rigidbody.drag = 2;
            m_Rigidbody.angularDrag = 1;
            m_Rigidbody.useGravity = false;
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        }
    }


    public void MoveToTarget(Action callback, Vector3 target)
    {
      
        this.BeginMove(callback, target);
      
    }

    public void SetSpeedMultipler(float multipler)
    {
        m_SpeedMultipler = multipler;
    }

    private void BeginMove(Action callback, Vector3 newTarget)
    {

        m_CurrentTarget = newTarget;
        m_currentCallback = callback;

    }

    public void Stop()
    {
        // The callback is cleared before it is invoked, so the callback can start a new move
        // without that move being wiped.
        Action PlayHandler = m_currentCallback;
        m_currentCallback = null;
        if(PlayHandler != null)
        {
            PlayHandler();
        }
    }

    public void MoveToRandomPoint(Action callback)
    {
        // Needs a NavigationVolume in the scene.
        this.BeginMove(callback, NavigationVolume.Instance.GetRandomPointInside());
    }

    private void FixedUpdate()
    {
        m_CurrentDistanceToTarget = Vector3.Distance(transform.position, m_CurrentTarget);

        if (m_currentCallback != null )
    {
        // With the default accuracy of 0.05, arrival means within 0.1.
        if (m_CurrentDistanceToTarget > m_MoveAccuracy * 2)
        {
            RotateTowardsTarget();
            MoveTowardsTarget();
        }
        else
        {
            this.Stop();
        }
    }
    else
    {
            StabilizePosition();
            SimulateInertia();
            moveDirectionOffset = new Vector3(0, 0, 0);
        }
    }

    private Vector3 MoveDirection()
    {
        // The body's forward, pitched about its local x by the offset.
        return transform.rotation * Quaternion.AngleAxis(moveDirectionOffset.x, Vector3.right) * Vector3.forward;
    }

    /// <summary>
    /// The angle between the direction to the target and the direction to it from the next step's
    /// position. A drop after rotating means the turn helped.
    /// </summary>
    private float CalculateAngleBetweenCurrentAndNewPosition(Vector3 targetPosition, Vector3 currentPosition, Vector3 speedDirection)
    {
        Vector3 vecFromMeToOb = targetPosition - currentPosition;
        Vector3 vecObToOb = targetPosition - (currentPosition + speedDirection);
        float angle = Vector3.Angle(vecFromMeToOb, vecObToOb);
        return angle;
    }

    private void StabilizePosition()
    {
        if (stabilizePosition)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Vector3.ProjectOnPlane(transform.forward, Vector3.up)), stabilizePositionStep * Time.fixedDeltaTime);
        }
    }

    private void SimulateInertia()
    {
            // Decays at twice the braking rate. With the defaults that is 0.07 per second, so full
            // speed of 0.35 coasts to 0 in 5 seconds.
            fishSpeed -= decelerationRate * 2 * maxFishSpeed * Time.fixedDeltaTime;
            if (fishSpeed > 0)
            {
                m_Rigidbody.AddForce(MoveDirection() * fishSpeed * Time.fixedDeltaTime, ForceMode.VelocityChange);
            }
            else
            {
                fishSpeed = 0;
            }        
    }

    private void RotateTowardsTarget()
    {
        angleBeforeRotate = CalculateAngleBetweenCurrentAndNewPosition(m_CurrentTarget, transform.position, MoveDirection() * fishSpeed * Time.fixedDeltaTime);
        // The turn step scales from half to full rotateStep as speed rises from 0 to maximum: 20°
        // per second at rest with the defaults.
        Quaternion rotation = Quaternion.RotateTowards(Quaternion.LookRotation(MoveDirection()), Quaternion.LookRotation((m_CurrentTarget - transform.position)), rotateStep * Time.fixedDeltaTime * (0.5f + fishSpeed / maxFishSpeed * 0.5f));
       Vector3 newMoveDir = rotation * Vector3.forward;
        angleWithOX = Vector3.Angle(newMoveDir,Vector3.ProjectOnPlane(newMoveDir,Vector3.up));
        
        // When the new heading is steeper than the limit, it is rotated back toward horizontal by
        // the excess. The signed excess is also kept in moveDirectionOffset.
        if (angleWithOX > utmostAngleOfInclinationToHorizon)
        {
            int sign = -1;
            if(newMoveDir.y> 0  ) sign = 1;
            moveDirectionOffset.x = -(angleWithOX- utmostAngleOfInclinationToHorizon)*sign;
            rotation = Quaternion.LookRotation(Vector3.RotateTowards(newMoveDir, Vector3.ProjectOnPlane(newMoveDir, Vector3.up), (angleWithOX - utmostAngleOfInclinationToHorizon) / 180 * Mathf.PI, 0f));
            
        }
        else
        {
            moveDirectionOffset = new Vector3(0, 0, 0);
        }
        transform.rotation = rotation;
       
        angleAfterRotate = CalculateAngleBetweenCurrentAndNewPosition(m_CurrentTarget, transform.position, MoveDirection() * fishSpeed * Time.fixedDeltaTime);
    }

    private void MoveTowardsTarget()
    {
        if (m_Rigidbody != null)
        {
            m_Rigidbody.isKinematic = false;
            var angle = Vector3.Angle(MoveDirection(), m_CurrentTarget - transform.position);
            // Accelerates when below half maximum speed, when the turn cut the target angle by
            // more than 5%, or when facing within 5° of the target; otherwise it brakes. With the
            // defaults, 0 to 0.35 takes 2.5 seconds.
            if (fishSpeed < maxFishSpeed * 0.5f || angleAfterRotate < angleBeforeRotate * 0.95 || angle < 5)
            {
                fishSpeed += accelerationRate * maxFishSpeed * Time.fixedDeltaTime; 
            }
            else
            {
                fishSpeed -= decelerationRate * maxFishSpeed * Time.fixedDeltaTime;
            }
            if (fishSpeed > maxFishSpeed)
            {
                fishSpeed = maxFishSpeed;
            }
            if (fishSpeed < 0)
            {
                fishSpeed = 0;
            }
            // Adds velocity on every step; the Rigidbody's drag of 2 offsets it.
            m_Rigidbody.AddForce(MoveDirection() * fishSpeed * Time.fixedDeltaTime, ForceMode.VelocityChange);
          
        }
    }

    private void OnDrawGizmos()
    {
        // Shows the line to the target and the current move direction in the editor.
        Gizmos.DrawLine(transform.position, m_CurrentTarget);
        Gizmos.DrawLine(transform.position, transform.position+ MoveDirection());
    }
}
