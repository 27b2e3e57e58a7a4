/*
 * Moves an orthographic camera horizontally after a target, with damping and a look-ahead offset
 * in the direction of travel. It keeps its height fixed and clamps x so the view stays inside the
 * inner edges of two limit colliders.
 */
using UnityEngine;


namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;
        public BoxCollider2D LeftLimit;
        public BoxCollider2D RightLimit;
        public float damping = 1f;
        public float lookAheadFactor = 3f;
        public float lookAheadReturnSpeed = 0.5f;
        public float lookAheadMoveThreshold = 0.1f;

        private float m_OffsetZ;
        private Vector3 m_LastTargetPosition;
        private Vector3 m_CurrentVelocity;
        private Vector3 m_LookAheadPos;
        Camera currentCamera;

        // Use this for initialization
        private void Start()
        {
            m_LastTargetPosition = target.position;
            // Keeps the starting depth gap, so the camera stays at that z relative to the target.
            m_OffsetZ = (transform.position - target.position).z;
            // Detaching means the camera no longer moves with its former parent.
            transform.parent = null;
            currentCamera = GetComponent<Camera>();
        }


        private void FixedUpdate()
        {

            // only update lookahead pos if accelerating or changed direction
            float xMoveDelta = (target.position - m_LastTargetPosition).x;

            bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

            if (updateLookAheadTarget)
            {
                m_LookAheadPos = lookAheadFactor*Vector3.right*Mathf.Sign(xMoveDelta);
            }
            else
            {
                // Without movement over the threshold, the offset drifts back to zero at
                // lookAheadReturnSpeed units per second.
                m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime*lookAheadReturnSpeed);
            }


            Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward*m_OffsetZ;
            Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);
            // Only x follows the target; y stays wherever the camera already is.
            newPos.y = currentCamera.transform.position.y;

            // Half the visible width: orthographic size 5 on a 1920 by 1080 screen gives about
            // 8.89.
            float cameraHorizontalExtend = currentCamera.orthographicSize * Screen.width/Screen.height;

            // A left collider centred at -20 and 2 wide has its inner edge at -19, so with that
            // half-width the camera x stops at about -10.11.
            float leftLimitX = LeftLimit.bounds.center.x + LeftLimit.size.x * 0.5F + cameraHorizontalExtend;
            float rightLimitX = RightLimit.bounds.center.x - RightLimit.size.x * 0.5F - cameraHorizontalExtend;

            if(newPos.x < leftLimitX)
            {
                newPos.x = leftLimitX;
            }
            else if(newPos.x > rightLimitX)
            {
                newPos.x = rightLimitX;
            }

            m_LastTargetPosition = target.position;
            transform.position = newPos;
        }
    }
}
