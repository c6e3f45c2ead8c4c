/*
 * Gives the camera an off-center perspective projection from left, right, top and bottom extents
 * measured at the near plane. The projection is rebuilt every LateUpdate, and also in edit mode.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
	[ExecuteInEditMode]
	public class OffProjection : MonoBehaviour
	{
		public float left = -0.2f;
        
		public float right = 0.2f;
        
		public float top = 0.2f;
        
		public float bottom = -0.2f;
        
        
		void LateUpdate()
		{
			Camera cam = GetComponent<Camera>();
            
			// get aspect ratio
			float width = right - left;
			// With the defaults, width and height are both 0.4, giving an aspect of 1.
			float height = top - bottom;
            
			// set aspect ratio
			cam.aspect = width / height;
            
			// The angles to the top and bottom edges are summed. With near 0.3 and extents ±0.2,
			// each is atan(0.667), about 33.7°, for a field of view of about 67.4°.
			float fieldOfView = (Mathf.Atan(top / cam.nearClipPlane) - Mathf.Atan(bottom / cam.nearClipPlane)) * Mathf.Rad2Deg;
            
			// set field of view
			cam.fieldOfView = fieldOfView;
            
			// create projection matrix
			Matrix4x4 m = PerspectiveOffCenter(left, right, bottom, top, cam.nearClipPlane, cam.farClipPlane);
            
			// Set projection matrix
			cam.projectionMatrix = m;
		}
        
		// Set matrix for projection transform
		private static Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far)
		{
			// These are the standard off-center frustum terms; x and y scale the extents to clip
			// space.
			float x = (2.0f * near) / (right - left);
			float y = (2.0f * near) / (top - bottom);
			// a and b shift the frustum center and are zero when the extents are symmetric.
			float a = (right + left) / (right - left);
			float b = (top + bottom) / (top - bottom);
			float c = -(far + near) / (far - near);
			float d = -(2.0f * far * near) / (far - near);
			// Placing -1 in row 3 puts the negated view depth into w for the perspective divide.
			float e = -1.0f;
			Matrix4x4 m = new Matrix4x4{
				[0,0]=x,[0,1]=0,[0,2]=a,[0,3]=0,
				[1,0]=0,[1,1]=y,[1,2]=b,[1,3]=0,
				[2,0]=0,[2,1]=0,[2,2]=c,[2,3]=d,
				[3,0]=0,[3,1]=0,[3,2]=e,[3,3]=0
			};

			return m;
		}
	}
}
