/*
 * Shows gallery models in a row along the x axis and slides the row one item at a time toward the
 * chosen index. Start spawns the models, Update moves and spins them each frame, and OnGUI changes
 * the chosen index, switches scenes and draws the shown item's outlined name.
 */
using UnityEngine;

[System.Serializable]
public  class gallery_item
{
    public string name = "";
    public Transform model;
    public Transform pointer;
}
[System.Serializable]
public class gallery_script : MonoBehaviour {
	
 public  bool rotate  = true;
 public  gallery_item[] gallery_items;
/// <summary>
/// timer runs from 0 to 1 over a third of a second for each one-step slide, and a new step starts
/// only once it has reached exactly 1.
/// </summary>
private  float timer  = 1;
private  int current_item;
private  int go_to_item;
private  int old_go_to_item;
public float distance = 2;
public Font font;

  public void update_position()
{
	current_item = Mathf.Clamp(current_item , 0 , gallery_items.Length-1);
	if ( current_item != go_to_item && timer == 1 ) {
		old_go_to_item = go_to_item;
		timer = 0;
		// go_to_item moves one index per slide, so a jump of three items takes three back-to-back
		// slides.
		if (go_to_item < current_item ) go_to_item ++;
		if (go_to_item > current_item ) go_to_item --;
	}
	
	timer = Mathf.Min(timer + Time.deltaTime*3,1);
	
	for (int i= 0; i < gallery_items.Length; i++) 
	{
		  // Each item sits at (i - shown index) * distance, so the shown item ends at x = 0; for
		  // example, with distance 2, item 3 glides from x 2 to x 0 while go_to_item goes from 2
		  // to 3.
		  gallery_items[i].pointer.position=	new Vector3(Mathf.Lerp((i-old_go_to_item)*distance,(i-go_to_item)*distance,timer),	0,0);
		  
		  Vector3 angles = gallery_items[i].pointer.eulerAngles;
		  if (rotate) 
		  {
				angles.y=Time.time*26;
		  } 
		  else 
		  {
				angles.y=90;
		  }
		  gallery_items[i].pointer.eulerAngles = angles;
	}
}
public void Start () {
	for (int i= 0; i < gallery_items.Length; i++) {
		gallery_items[i].pointer=(Transform)Instantiate(gallery_items[i].model,new Vector3(i*distance,0,0),Quaternion.identity);
	}
}
public void Update () {
	update_position();
}
public void OnGUI () {
	    GUI.skin.font = null;
	        GUI.color=Color.white;
	    if (GUI.Button(new Rect(10,Screen.height-30,100,30),"Items")) Application.LoadLevel("gallery");
	    if (GUI.Button(new Rect(120,Screen.height-30,100,30),"Animations")) Application.LoadLevel("gallery 2");
	    if (GUI.Button(new Rect(230,Screen.height-30,100,30),"Shells")) Application.LoadLevel("gallery 3");
	
	    if (GUI.Button(new Rect(100,0,100,50),"Next")) current_item++;
	    if (GUI.Button(new Rect(0,0,100,50),"Previous")) current_item--;
	
	    GUI.skin.font = font;
	    GUI.color=Color.black;
	    
	    // Eight black copies offset by 5 pixels around the centre form an outline, and the white
	    // label drawn last sits on top.
	    GUI.Label(new Rect(Screen.width/2-205,105,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-205,95,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-195,95,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-205,100,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-195,100,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-200,95,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-200,105,400,100),gallery_items[go_to_item].name);
	    GUI.Label(new Rect(Screen.width/2-195,105,400,100),gallery_items[go_to_item].name);
	
	     GUI.color=Color.white;
	    GUI.Label(new Rect(Screen.width/2-200,100,400,100),gallery_items[go_to_item].name);
}
public void Main() {
}
}
