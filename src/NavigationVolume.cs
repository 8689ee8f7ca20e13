/*
 * Wraps one collider as the volume fish swim in, and picks random target points inside it. Most
 * pickers sample positions in the collider's world bounds, often limited to a slice of the bounds'
 * depth along z. They pull each sample onto or inside the collider with OffsetOfPointToCollider
 * and keep the first one that passes their checks: overlapping the collider, free of solid
 * colliders on the collision layer, far enough from a start point, or within a maximum climb or
 * dive angle. Each picker makes at most 100 attempts per call. Awake registers the instance and
 * caches the collider, so the pickers need it to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavigationVolume : MonoBehaviour
{
    /// <summary>
    /// The axis-aligned box around the collider in world space, not the collider's exact shape.
    /// </summary>
    public Bounds VolumeBounds
    {
        get
        {

            return m_Collider.bounds;
        }
    }
    [Header("Для тестирования включить в скрипте -define DEBUG_POINTS- ")]
    [SerializeField]
    private Collider m_Collider;
    [SerializeField]
    private LayerMask m_CollisionsLayer;

    /// <summary>
    /// Shared by the static and instance overlap checks; it only holds the result of the most
    /// recent call.
    /// </summary>
    private static Collider[] m_RaycastResults;

    private const float m_DefaultFishRadius = 0.3f;
    /// <summary>
    /// Caps the sampling attempts made by every picker in one call.
    /// </summary>
    private static int m_NumberOfRandomPointsToTry = 100;
    [SerializeField]
    private Vector3[] fishesGoAwayFromLocationPoints;
    [SerializeField]
    private Vector3[] fishesReturnToLocationPoints;
    [SerializeField]
    private Vector3[] sayMessageFishPositionPoints;

    private static NavigationVolume m_Instance;

    /// <summary>
    /// The six axis directions OffsetOfPointToCollider probes around a point to keep it clear of
    /// the collider surface.
    /// </summary>
    private List<Vector3> SphereRaycastList = new List<Vector3>
    {
        new Vector3(1, 0, 0),
        new Vector3(0, 1, 0),
        new Vector3(0, 0, 1),
        new Vector3(-1, 0, 0),
        new Vector3(0, -1, 0),
        new Vector3(0, 0, -1)
    };

    public static NavigationVolume Instance
    {
        get
        {
            // Falls back to a scene search when no volume has run Awake yet, and logs that it did;
            // the result stays null if the scene has no volume.
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<NavigationVolume>();
                Debug.Log("Navigation Volume requested but hasn`t been set in current location! Navigation Volume has been found!");
            }
            return m_Instance;
        }
    }

    private void Awake()
    {
        // Whichever volume wakes last becomes the instance. GetComponent here replaces any
        // collider assigned in the inspector.
        m_Instance = this;
        m_Collider = GetComponent<Collider>();
        if (m_Collider == null)
        {
            Debug.LogError("Can not find collider on Navigation Volume!");
        }
    }

    private void OnDestroy()
    {
        // Clearing the instance makes the next Instance access search the scene again.
        m_Instance = null;
    }
    public List<Vector3> GetFishesGoAwayFromLocationPoints()
    {
        // Returns a fresh list on each call, so callers can change it without touching the
        // serialized array.
        List<Vector3> fishesGoAwayPosition = new List<Vector3>();
        fishesGoAwayPosition.AddRange(fishesGoAwayFromLocationPoints);
        return fishesGoAwayPosition;
    }
    public List<Vector3> GetFishesReturnToLocationPoints()
    {
        List<Vector3> fishesReturnPosition = new List<Vector3>();
        fishesReturnPosition.AddRange(fishesReturnToLocationPoints);
        return fishesReturnPosition;
    }
    public List<Vector3> GetSayMessageFishPositionPoints()
    {
        List<Vector3> sayMessageFishPosition = new List<Vector3>();
        sayMessageFishPosition.AddRange(sayMessageFishPositionPoints);
        return sayMessageFishPosition;
    }

    public Vector3 GetRandomPointInside()
    {
        // The bounds are shrunk by the 0.3 fish radius on each side. A sample is kept when a 0.6
        // sphere around it touches the collider and IsPlaceFree passes. After 100 misses the last
        // sample is returned.
        Vector3 result = m_Collider.bounds.center;
        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {
            result = RandomVectorInsideBounds(m_Collider.bounds.min.x, m_Collider.bounds.max.x, m_Collider.bounds.min.y,
                                                           m_Collider.bounds.max.y, m_Collider.bounds.min.z, m_Collider.bounds.max.z, m_DefaultFishRadius);

            if (IsSphereInside(m_Collider, result, 0.6f) && IsPlaceFree(result))
            {
                return result;
            }
        }
        return result;
    }
    private Vector3 RandomVectorInsideBounds(float minX, float maxX, float minY,float maxY, float minZ, float maxZ, float sphereSize)
    {
        return new Vector3(Random.Range(minX + sphereSize, maxX - sphereSize), Random.Range(minY + sphereSize, maxY - sphereSize),Random.Range(minZ + sphereSize, maxZ - sphereSize));
    }
   
    /// <summary>
    /// Maps z linearly across the bounds and clamps it to 0..1. For example, with bounds z from 2
    /// to 6, a point at z 3 gives (3 − 2) / 4 = 0.25.
    /// </summary>
    public float NormalizedDepthInside(Vector3 point)
    {
        if (point.z > m_Collider.bounds.max.z) return 1;
        if (point.z < m_Collider.bounds.min.z) return 0;

        var bDepth = point.z - m_Collider.bounds.min.z;
        return bDepth / m_Collider.bounds.size.z;
    }

    /// <summary>
    /// x and y span the full bounds, while z spans the depth fractions. With min z 2, size 4, near
    /// 0.25 and far 0.5, z falls in 3..4. The point is then moved by OffsetOfPointToCollider, so
    /// its final z can leave that range.
    /// </summary>
    private Vector3 GenerateRandomVectorInsideBound(float sphereSize, float nearNormalized, float farNormalized)
    {
        Vector3 result = new Vector3();
            Vector3 randomPoint = new Vector3(Random.Range(m_Collider.bounds.min.x, m_Collider.bounds.max.x),
                                                           Random.Range(m_Collider.bounds.min.y, m_Collider.bounds.max.y),
                                                           Random.Range(m_Collider.bounds.min.z + m_Collider.bounds.size.z * nearNormalized, m_Collider.bounds.min.z + m_Collider.bounds.size.z * farNormalized));
       Vector3 adjustPointInToColliderBouns = OffsetOfPointToCollider(randomPoint, sphereSize);
        result = adjustPointInToColliderBouns;
        return result;
    }


    /// <summary>
    /// Casts from the point toward the bounds centre over the distance to it. A hit on this
    /// collider tagged "NavigationVolume" moves the point onto that surface. The point is then
    /// stepped 1.1 × sphereSize inward, which is 0.33 for a radius of 0.3. Last, each axis probe
    /// pushes it away from any surface closer than sphereSize.
    /// </summary>
    public Vector3 OffsetOfPointToCollider(Vector3 Point, float sphereSize = 0.3f, bool flag = false)
    {
        Vector3 newPosition = new Vector3(Point.x, Point.y, Point.z);

        var pointsOfEntrance = Physics.RaycastAll(new Ray(newPosition, (m_Collider.bounds.center-newPosition).normalized), (newPosition - m_Collider.bounds.center).magnitude);
        foreach(RaycastHit hit in pointsOfEntrance)
        {
            if (hit.collider == m_Collider && hit.collider.gameObject.tag=="NavigationVolume")
            {
                newPosition = hit.point;
                break;
            }
        }

        // This step is applied whether or not the first cast hit anything.
        newPosition +=  (m_Collider.bounds.center-newPosition).normalized* sphereSize*1.1f;

        Vector3 hitTheNormalSum = new Vector3(0, 0, 0);
    
        foreach(Vector3 rayOrientation in SphereRaycastList)
        {
            // The probe starts sphereSize out along the axis and casts back toward the point. A
            // hit at distance h means the surface lies sphereSize − h from the point. Subtracting
            // h along that axis leaves the surface exactly sphereSize away.
            pointsOfEntrance = Physics.RaycastAll(new Ray(newPosition+rayOrientation*sphereSize, -rayOrientation), sphereSize);
            foreach (RaycastHit hit in pointsOfEntrance)
            {
                if (hit.collider == m_Collider)
                {
                    newPosition -= hit.distance * rayOrientation;
                    break;
                }
            }
        }
        return newPosition;
    }

    /// <summary>
    /// A sample is accepted only when it is farther than minDistance from initialPosition, within
    /// the slope limit, and free of obstacles. After 100 misses an error is logged and the last
    /// sample is returned.
    /// </summary>
    public Vector3 GetRandomPointInsideInDepthRangeWithMinimalDistance(float nearNormalized, float farNormalized, 
                                                           float minDistance, Vector3 initialPosition, float maxFishAngleToGround)
    {
        Vector3 result = m_Collider.bounds.center;

        var near = m_Collider.bounds.min.z + m_Collider.bounds.size.z * nearNormalized;
        var far = m_Collider.bounds.min.z + m_Collider.bounds.size.z * farNormalized;

        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {

           result = GenerateRandomVectorInsideBound(m_DefaultFishRadius, nearNormalized, farNormalized);
            if (Vector3.Distance(initialPosition, result) > minDistance)
            {
                if (IsPermissibleFishAngleToGround(result, initialPosition, maxFishAngleToGround) && IsPlaceFree(result))
                {
                return result;
                }
            }
        }
        Debug.LogError("Does not enought attempts!");
        return result;
    }
    public Vector3 GetRandomPointInsideInDepthRange(float nearNormalized, float farNormalized)
    {
        Vector3 result = m_Collider.bounds.center;

        var near = m_Collider.bounds.min.z + m_Collider.bounds.size.z * nearNormalized;
        var far = m_Collider.bounds.min.z + m_Collider.bounds.size.z * farNormalized;

        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {
            result = GenerateRandomVectorInsideBound(m_DefaultFishRadius, nearNormalized, farNormalized);
            // Only the obstacle check applies here; there is no distance or slope test.
            if (IsPlaceFree(result))
            {
                return result;
            }
        }
        return result;
    }
    public Vector3 GetRandomPointInsideInDepthRange(float nearNormalized, float farNormalized, Vector3 initialPosition, float maxFishAngleToGround)
    {
        Vector3 result = m_Collider.bounds.center;

        var near = m_Collider.bounds.min.z + m_Collider.bounds.size.z * nearNormalized;
        var far = m_Collider.bounds.min.z + m_Collider.bounds.size.z * farNormalized;

        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {
            result = GenerateRandomVectorInsideBound(m_DefaultFishRadius, nearNormalized, farNormalized);
            // Both the slope limit from initialPosition and the obstacle check must pass.
            if (IsPermissibleFishAngleToGround(result, initialPosition, maxFishAngleToGround) && this.IsPlaceFree(result))
            {
                return result;
            }
        }
        return result;
    }


    public Vector3 GetRandomPointAroundPosition(Vector3 mainPosition, float minDistance, float maxDistance, bool onlyFrontPart, Vector3 mainPositionPivotOffset,  Vector3 initialPosition, float maxFishAngleToGround)
    {


        Vector3 result = Vector3.zero;
        Vector3 randomPoint = Vector3.zero;

        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {
            if (onlyFrontPart)
            {
                // Each component lands in −1..1. With onlyFrontPart, z lands in 0..1, so samples
                // fall only on the world +z side of mainPosition.
                randomPoint = new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value * 0.5f) * 2;
            }
            else
            {
                randomPoint = new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f) * 2;
            }

            // The whole offset is scaled by one random distance. Its length therefore depends on
            // direction: an offset of (1,1,1) scaled by 2 is about 3.46 long.
            randomPoint *= Random.Range(minDistance, maxDistance);

            result = OffsetOfPointToCollider(mainPosition + randomPoint + mainPositionPivotOffset, m_DefaultFishRadius);
            // Only the slope limit is checked here, not IsPlaceFree.
            if (IsPermissibleFishAngleToGround(result, initialPosition, maxFishAngleToGround))
            {
                return result;
            }

        }


        return result;
    }

    private bool IsPermissibleFishAngleToGround(Vector3 newPoint, Vector3 fishPosition, float maxFishAngleToGround)
    {
       Vector3 deltaPos  = newPoint - fishPosition;
        // This is the elevation of the move above or below horizontal, in degrees from 0 to 90.
        // For example, a delta of (3,4,0) gives about 53.1°, which a 45° limit rejects.
        float angleWithOxz= Vector3.Angle(deltaPos, Vector3.ProjectOnPlane(deltaPos,Vector3.up));
        if (angleWithOxz <= maxFishAngleToGround) return true;
           
        return false;    
    }

    /// <summary>
    /// A static version for any collider. It uses the same shrunk bounds but only checks overlap
    /// with the collider, not obstacles.
    /// </summary>
    public static Vector3 GetRandomPointInside(Collider collider)
    {
        Vector3 result = Vector3.zero;
        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {
            result = new Vector3(Random.Range(collider.bounds.min.x + m_DefaultFishRadius, collider.bounds.max.x - m_DefaultFishRadius),
                                 Random.Range(collider.bounds.min.y + m_DefaultFishRadius, collider.bounds.max.y - m_DefaultFishRadius),
                                 Random.Range(collider.bounds.min.z + m_DefaultFishRadius, collider.bounds.max.z - m_DefaultFishRadius));

            if (IsSphereInside(collider, result, m_DefaultFishRadius))
            {
                return result;
            }
        }
       

        return result;
    }
    public bool GetRandomPointInRange(out Vector3 result, Vector3 currentPoint, float maxDistance, float minDistance = 0)
    {
        for (int i = 0; i < m_NumberOfRandomPointsToTry; i++)
        {
            // Each attempt calls GetRandomPointInside, which itself makes up to 100 tries, so one
            // call can sample up to 100 × 100 points. Both distance bounds are inclusive.
            result = this.GetRandomPointInside();
            if (Vector3.Distance(currentPoint, result) >= minDistance
                && Vector3.Distance(currentPoint, result) <= maxDistance
                && IsSphereInside(m_Collider, result, m_DefaultFishRadius))
            {
                return true;
            }
        }
        
        // On failure the out value is zero and the method returns false.
        result = Vector3.zero;
        return false;
    }

    public bool IsSphereInside(Vector3 point, float radius)
    {
        return IsSphereInside(m_Collider, point, radius);
    }

    /// <summary>
    /// Overlaps on all layers. The result is true as soon as any collider on the given collider's
    /// GameObject intersects the sphere, because instance IDs are compared per GameObject.
    /// </summary>
    public static bool IsSphereInside(Collider collider, Vector3 point, float radius)
    {
        m_RaycastResults = Physics.OverlapSphere(point, radius);
        if (m_RaycastResults != null && m_RaycastResults.Length > 0)
        {
            for (int i = 0; i < m_RaycastResults.Length; i++)
            {
                if (m_RaycastResults[i].gameObject.GetInstanceID() == collider.gameObject.GetInstanceID())
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsPlaceFree(Vector3 point)
    {
        // The 0.285 radius is a little under the 0.3 fish radius. Only colliders on
        // m_CollisionsLayer are tested, and triggers are ignored.
        m_RaycastResults = Physics.OverlapSphere(point, 0.285f, (int)m_CollisionsLayer);
        if (m_RaycastResults != null && m_RaycastResults.Length > 0)
        {
            for (int i = 0; i < m_RaycastResults.Length; i++)
            {
                if (!m_RaycastResults[i].isTrigger)
                {
                    return false;
                }
            }
        }
        return true;
    }



    public bool IsWayClear(Transform objectToMove, Vector3 endPoint, float radius)
    {
        Vector3 direction = endPoint - objectToMove.position;
        // Sweeps on all layers. Only a hit whose collider sits on the moving object's own
        // transform is ignored; colliders on its children still block.
        RaycastHit[] hits = Physics.SphereCastAll(objectToMove.position, radius, direction, direction.magnitude);

        for (int i = 0; i < hits.Length; i++)
        {
            if (!hits[i].collider.isTrigger && hits[i].collider.transform.GetInstanceID() != objectToMove.GetInstanceID())
            {
                return false;
            }
        }

        return true;
    }
}
