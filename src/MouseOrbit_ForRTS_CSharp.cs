/*
 * Moves a camera with the mouse. A left-button drag pans it across the ground along its yaw, and
 * the scroll wheel moves it along its view while tracking distance. A right-button drag orbits it
 * around the point that lies distance ahead of it.
 */
using UnityEngine;

public class MouseOrbit_ForRTS_CSharp : MonoBehaviour 
{
		public float ZoomSpeed = 10.0f;
		public float MovingSpeed = 0.50f;
		public float RotateSpeed = 1.0f;
		public float distance = 5.0f;	
		void Start () {
		
		}
	
		void Update () 
		{
				if(Input.GetMouseButton(0))
				{
						float up_down=Input.GetAxis("Mouse X")*MovingSpeed;
						float right_left=Input.GetAxis("Mouse Y")*MovingSpeed;
						// Only the yaw is kept, so panning stays horizontal whatever the tilt.
						Quaternion rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
						transform.position= rotation * new Vector3(-up_down,0,-right_left) + transform.position;
				}
	
				if(Input.GetAxis("Mouse ScrollWheel")!=0)
				{
						float distance_offset=-Input.GetAxis("Mouse ScrollWheel")*ZoomSpeed;
						// Scroll 0.1 with ZoomSpeed 10 gives offset -1: the camera moves 1 forward
						// and distance drops by 1, so the orbit point stays put.
						transform.Translate(0.0f,0.0f, -distance_offset);
						distance+=distance_offset;
						
				}
	
	
				if(Input.GetMouseButton(1))
				{
						float pan=Input.GetAxis("Mouse X")*RotateSpeed;
						float tilt=-Input.GetAxis("Mouse Y")*RotateSpeed;			
						// The orbit point is taken before rotating, distance ahead along the
						// current view.
						Vector3 cur_pos=transform.rotation* new Vector3(0.0f, 0.0f, distance) + transform.position;
			
						transform.Rotate(0.0f,pan,0.0f,Space.World);
						transform.Rotate(tilt,0.0f,0.0f);
						// Puts the camera distance behind the same point along its new view.
						transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + cur_pos;
	
				}
		}
	
}
