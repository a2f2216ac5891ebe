/*
 * Follower for an orthographic camera. After Awake it keeps x and y at fixed values and tracks
 * only the target's z plus offset.z. While a game mode is set, ToolUtility.GetValidPosZ limits
 * that z using half the view width. LateUpdate eases toward this point each frame, while
 * SetFollowTarget with immediately true and SetMoveImmediately jump straight to it.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
     // The target we are following
     public Transform target;
     // The distance in the x-z plane to the target
     public Vector3 offset;
     // the height we want the camera to be above the target
     float baseY;
     float baseX;                          
     public float smoothing = 5f;
     Camera camera;
     bool follow = true;

    public bool isNormal = true;

     void Awake ()
     {
          camera = this.GetComponent<Camera>();
          // baseY is the orthographic size, so with size 5 the camera later sits at y 5; Awake
          // itself places it at y 0.
          baseY = camera.orthographicSize;
          baseX = transform.position.x;
          Vector3 targetPos = new Vector3(baseX , 0 , 0);
          targetPos = CheckRegionLegal(targetPos);
          transform.position = targetPos;
     }

     public void SetFollowTarget(Transform t , bool immediately , bool firstInBattle = false)
     {
         target = t;
         // With immediately false, only the target is stored, and LateUpdate eases the camera
         // toward it.
         if (immediately)
         {
             Vector3 targetPos = new Vector3(baseX, baseY, this.target.position.z + offset.z); //目标
             targetPos = CheckRegionLegal(targetPos);

             transform.position = targetPos;
         }
     }

     public void RemoveFollowTarget()
     {
         target = null;
     }

     public void SetFollowState(bool isFollow)
     {
         follow = isFollow;
     }

     public void SetMoveImmediately()
     {
         // target must already be set, since its position is read here.
         Vector3 targetPos = new Vector3(baseX, baseY, this.target.position.z + offset.z); //目标
         targetPos = CheckRegionLegal(targetPos);

         transform.position = targetPos;
     }

     void Update()
     {
     }

     private Vector3 CheckRegionLegal(Vector3 targetPoint)
     {
         // Half the visible width, for example 5 * 16/9 ≈ 8.89 units.
         var halfWidth = camera.orthographicSize * camera.aspect;
         float posZ = targetPoint.z;
         // With no current game mode, z passes through unchanged.
         if (GameSystem.Instance.mClient.mCurrentGameMode != null)
         {
             posZ = ToolUtility.GetValidPosZ(targetPoint.z, halfWidth);
         }
         Vector3 targetPos = new Vector3(targetPoint.x, targetPoint.y, posZ); //目标
         return targetPos;
     }
	 
	void LateUpdate()
	{
		// With following off or no target, the camera stays where it is.
		if(follow == false || this.target == null)
			return;
		
         Vector3 targetPos = new Vector3(baseX, baseY, this.target.position.z + offset.z); //目标

         // With isNormal false, the z limit is skipped in this per-frame path.
         if (isNormal)
         {
             targetPos = CheckRegionLegal(targetPos);
         }

         // The Lerp factor is smoothing * deltaTime. For example, 5 * 0.02 = 0.1 moves the camera
         // 10% of the remaining distance each frame.
         transform.position = Vector3.Lerp(transform.position, targetPos, smoothing * Time.deltaTime);
     }
}
