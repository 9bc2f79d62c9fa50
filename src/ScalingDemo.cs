/*
 * Draws a paged level-select menu of eight buttons in two rows of four, over seven pages, with
 * prev/next, single/multiplayer and main-menu buttons. Start reads the unlock count from
 * PlayerPrefs. OnGUI draws a level as clickable when levelsCompleted exceeds its number, and as an
 * inert locked button otherwise. Clicking an unlocked level stores its number in currentLevel and
 * OptionControlMenu.multiplayerLevelNum, then loads the single- or multiplayer gameplay scene.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class ScalingDemo : MonoBehaviour
{
	[NonSerialized()]
	public static int levelsCompleted;

	[NonSerialized()]
	public static int currentLevel;

	public Texture titleTex;
	public GUISkin guiskintoUse;
	
	public int levelPage;
	
	public Texture prevTex;
	public Texture nextTex;
	
	public Texture mainMenuTex;
	
	public String singleGameplayLvl= "GameplayLevel";
	public String multiGameplayLvl= "GameplayLevelMulti";
	
	public bool multiplayerMode;
	
	public Texture singlePlyrTex;
	public Texture multiPlyrTex;
	
	float height;
	float scrollWidth = 16;
	
	Matrix4x4 guiMatrix;
	
	float nativeWidth;
	float nativeHeight;

	int tmp_levelsCompleted;

	/// <summary>
	/// i is reset to level_i at the start of each OnGUI pass and goes up by one after each of the
	/// eight level buttons.
	/// </summary>
	int i = 1;
	int level_i = 1; // "level_i" simplifies the level calculation of the loop, starts at level-1
	
	public Vector2 scrollPosition0 = Vector2.zero;
	
	public virtual void  Start ()
	{
		i = 1;
		level_i = 1;
		
		// Defaults to 2 when nothing has been saved. With 2, only level 1 is clickable, because a
		// button needs levelsCompleted > its level number.
		levelsCompleted = PlayerPrefs.GetInt("LevelsCompleted", 2);
		
		// Smallest possible "levelsCompleted" value
		
		if (levelsCompleted < 1)
		{
			levelsCompleted = 2; // Allways enough unlocked levels
		}
		
		levelPage = 1;
	}
	
	// Required for adjusting native resolution
	
	public virtual void  UpdateScale ()
	{
	float nativeAspect = Screen.width * 1f / Screen.height;
	nativeWidth = Screen.width;
	// nativeWidth has just been set to Screen.width, so xscale is 1.
	float xscale = Screen.width / nativeWidth;
	nativeHeight = Screen.height;
	float yscale = 2.0f;

	// GUI Matrix completed with adjusted vertical scaling and position

	guiMatrix = Matrix4x4.TRS( new Vector3(0, Screen.height/6, 0) , Quaternion.identity, new Vector3(xscale, yscale, 1));
	// At 1920x1080 this translates by 1080/6 = 180 (integer division) and scales by (1, 2, 1), so
	// GUI drawn after this is stretched twice as tall and moved 180 pixels down.
	GUI.matrix = guiMatrix;
	}

	
	// Locked level text information
	
	public virtual String GetLevelStatus(int levelNum)
	{
		// Treats levelNum as zero-based: with levelsCompleted 3, 0 gives "Level 1", 2 gives "Level
		// 3", and 3 or more gives "< Locked >".
		return levelNum >= levelsCompleted ? "< Locked >" : "Level "+(levelNum+1);
	}
	
	public virtual void  Update ()
	{
		scrollPosition0 = GUIDrag.Update(scrollPosition0, 0);
	}
	
	public virtual void  OnGUI ()
	{
		// Image option
		
		GUI.DrawTexture(new Rect(Screen.width/2-Screen.width/4, 0, Screen.width/2, Screen.height/8f), titleTex);
		
		// Basic functional design, buttons fill the screen via level iterator i
		
		// Required title and level buttons styles added
		GUI.skin = guiskintoUse;
		
		// When levelsCompleted is negative, only the title texture is drawn.
		if (levelsCompleted >= 0)
		{	
			
			
			// OnGUI runs more than once per frame, so the counter restarts at the page's first
			// level on every pass instead of carrying over.
			i = level_i;
			
			// Unlock rule: level i is playable only when levelsCompleted > i, so with 5 saved,
			// levels 1 to 4 are playable.
			if (levelsCompleted > i)
			{
				// x, y, width and height
				
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					// Static fields keep their values across a scene load, so both numbers are
					// still set when the loaded scene starts.
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
				}
				
			}
			else
			{
				// The result is ignored, so a locked slot looks like a button but clicking it does
				// nothing.
				GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			// Each increment moves to the next slot, so the eight slots cover level_i through
			// level_i + 7.
			i++;
			
			if (levelsCompleted > i)
			{
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
				
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			i++;
			
			if (levelsCompleted > i)
			{
				if (GUI.Button(new Rect(Screen.width/2 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			i++;
			
			if (levelsCompleted > i)
			{
				if (GUI.Button(new Rect(Screen.width/2 + Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 + Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/24, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			i++;
			
			if (levelsCompleted > i)
			{
				// The second row uses the same columns at y = h/4 + h/5, e.g. 270 + 216 = 486 at
				// 1080 high.
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
				
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			i++;
			
			if (levelsCompleted > i)
			{
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
				
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			i++;
			
			if (levelsCompleted > i)
			{
				if (GUI.Button(new Rect(Screen.width/2 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			i++;
			
			if (levelsCompleted > i)
			{
				if (GUI.Button(new Rect(Screen.width/2 + Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "Level "+i))
				{
					currentLevel = i;
					OptionControlMenu.multiplayerLevelNum = i;
					
					if (multiplayerMode)
					{
						Application.LoadLevel(multiGameplayLvl);
					}
					else
					{
						Application.LoadLevel(singleGameplayLvl);
					}
					
				}
			}
			else
			{
				GUI.Button(new Rect(Screen.width/2 + Screen.height/4.8f*2 + Screen.width/24, Screen.height/4f + Screen.height/5, Screen.height/2.4f - Screen.width/12, Screen.height/12), "<Locked>");
			}
			
			// Paging moves level_i by 8, which keeps it on the page starts 1, 9, ..., 49, while
			// levelPage keeps the page between 1 and 7.
			if (levelPage > 1)
			{
				// The prev button's y is h/4.4*2 + h/6, about 490.9 + 180 = 670.9 at 1080 high,
				// which is below the second row (that row ends at 576).
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/24, Screen.height/4.4f*2 + Screen.height/6, Screen.height/2.4f, Screen.height/12), prevTex))
				{
					level_i-=8;
					levelPage--;
				}
			}
			
			// Next is hidden on page 7, so the highest level that can be reached is 56.
			if (levelPage < 7)
			{
				if (GUI.Button(new Rect(Screen.width/2 + Screen.height/4.8f*2 + Screen.width/24, Screen.height/4.4f*2 + Screen.height/6, Screen.height/2.4f - Screen.width/12, Screen.height/12), nextTex))
				{
					level_i+=8;
					levelPage++;
				}
			}
			
			// The button shows the texture for the current mode and a click switches to the other
			// mode, which decides the scene an unlocked level loads.
			if (multiplayerMode)
			{
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/12, Screen.height/12, Screen.height/4.4f, Screen.height/8), multiPlyrTex))
				{
					multiplayerMode = false;
				}
			}
			else
			{
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f*4 + Screen.width/12, Screen.height/12, Screen.height/4.4f, Screen.height/8), singlePlyrTex))
				{
					multiplayerMode = true;
				}
			}
			
			// Main Menu option
			
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f, Screen.height/4.4f*2 + Screen.height/6, Screen.height/2.4f, Screen.height/12), mainMenuTex))
			{
				Application.LoadLevel("MainMenu");
			}
			
			// Escape leaves the menu the same way as the main-menu button.
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	public virtual void  Main ()
	{
	}
}
