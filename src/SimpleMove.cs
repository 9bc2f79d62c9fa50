/*
 * Flies the object like a free camera: the mouse adds to yaw and pitch, the Vertical and
 * Horizontal axes move it along its own forward and right, Q and E move it up and down, Tab
 * freezes mouse look, and F1 toggles a hidden, locked cursor.
 */
using UnityEngine;

[System.Serializable]
public class simpleMove : MonoBehaviour {
 public  float lookSpeed  = 5.0f;
public   float moveSpeed  = 10.0f;
public   float rotationX  = 0.0f;
public   float rotationY  = 0.0f;
public   bool mouseLockTabKey  = false;
public   bool mouseHiddenF1Key  = false;
public void Update(){
  if (Input.GetKeyDown(KeyCode.Tab)){mouseLockTabKey=!mouseLockTabKey;}
  if (mouseLockTabKey==false)
  {
      rotationX += Input.GetAxis("Mouse X") * lookSpeed;
	  rotationY += Input.GetAxis("Mouse Y") * lookSpeed; 
  }
  if (  Input.GetKeyDown(KeyCode.F1)) {			
	  // Shows the cursor again if F1 hid it, else hides and locks it.
	  if(mouseHiddenF1Key)
		{
			Screen.showCursor = true;
			Screen.lockCursor = false;
			mouseHiddenF1Key=false;
		}
		else
		{
			Screen.showCursor = false;
			Screen.lockCursor = true;
			mouseHiddenF1Key=true;
		}
  }
  // Pitch is clamped to ±90 degrees so the view cannot flip over the top, while yaw is left
  // unbounded.
  rotationY = Mathf.Clamp (rotationY, -90, 90);
  // Rotation is rebuilt from the stored angles every frame, with yaw about world up and then pitch
  // applied about the local left axis.
  transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
  transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
  transform.position += transform.forward * (moveSpeed) * Input.GetAxis("Vertical") * Time.deltaTime;
  transform.position += transform.right * (moveSpeed) * Input.GetAxis("Horizontal") * Time.deltaTime;



  float upDown  = 0;
  if (Input.GetKey("q")) upDown  = 1;
  // If both Q and E are held, E wins because it is checked last.
  if (Input.GetKey("e")) upDown  = -1;
  transform.position += transform.up * (moveSpeed) * upDown  * Time.deltaTime;
}
public void Main() {
}
}
