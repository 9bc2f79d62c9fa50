using UnityEngine;

/// <summary>
/// Keyboard track editor: C and S spawn pieces, arrows move the active piece by pieceLength, Q/A/Z
/// rotate it, comma and period move this object.
/// </summary>
[System.Serializable]
public class MakeTrack : MonoBehaviour
{
	public GameObject curvePiece;
	public GameObject straightPiece;
	private bool curveActive = false;
	private bool straightActive = false;
	private GameObject activePiece = null;
	private float pieceLength = 98f;
	/// <summary>
	/// Counter used to name pieces "GridPiece1", "GridPiece2" and so on; R resets it, so later
	/// pieces can reuse names already in the scene.
	/// </summary>
	private int gridPieceNum = 0;

	void Start ()
	{
		pieceLength = 98f;
		gridPieceNum = 0;
	}
	
	void Update ()
	{
		if (Input.GetKey (KeyCode.R))
		{
			gridPieceNum = 0;
		}
		
		// A new curve spawns where the active piece is (or at this object if none yet) and becomes
		// the active piece; the previous one stays where it was.
		if (Input.GetKeyUp(KeyCode.C))
		{
			gridPieceNum = gridPieceNum + 1;
			if ( activePiece != null)
			{
				Vector3 activePos;
				activePos = activePiece.transform.position;
				activePiece = (GameObject)Instantiate(curvePiece, activePos, Quaternion.identity);
			}
			else
			{
				activePiece = (GameObject)Instantiate(curvePiece, this.transform.position, Quaternion.identity);
			}
			activePiece.name = "GridPiece" + gridPieceNum;
			// Curves step by 98 units, straights by 19.6, so a straight moves one fifth as far per
			// key press.
			pieceLength = 98f;
		}
		
		if (Input.GetKeyUp(KeyCode.S))
		{
			gridPieceNum = gridPieceNum + 1;
			if ( activePiece != null)
			{
				Vector3 activeStraightPos;
				activeStraightPos = activePiece.transform.position;
				activePiece = (GameObject)Instantiate(straightPiece, activeStraightPos, Quaternion.identity);
			}
			else
			{
				activePiece = (GameObject)Instantiate(straightPiece, this.transform.position, Quaternion.identity);
			}
			
			activePiece.name = "GridPiece" + gridPieceNum;
			pieceLength = 19.6f;
		}
		
		// K and L override the step size without changing the piece, e.g. to nudge a curve by a
		// straight's length.
		if (Input.GetKeyUp(KeyCode.K))
		{	
			pieceLength = 19.6f;
		}
		if (Input.GetKeyUp(KeyCode.L))
		{
			pieceLength = 98f;
		}
		
		
		// Before any C or S press there is no active piece, so arrow and rotate keys do nothing.
		if (activePiece != null) {
		if (Input.GetKeyUp(KeyCode.UpArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			float tmpeightZ;
			tmpeightZ = activePiece.transform.position.z + pieceLength;
			Vector3 tmpPosVec = activePiece.transform.position;
			tmpPosVec.z = tmpeightZ;
			activePiece.transform.position = tmpPosVec;
			
		}
		if (Input.GetKeyUp(KeyCode.DownArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			float tmpeightZ1;
			tmpeightZ1 = activePiece.transform.position.z - pieceLength;
			Vector3 tmpPosVec1 = activePiece.transform.position;
			tmpPosVec1.z = tmpeightZ1;
			activePiece.transform.position = tmpPosVec1;
			
		}
		
		if (Input.GetKeyUp(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			float tmpeightX1;
			tmpeightX1 = activePiece.transform.position.x + pieceLength;
			Vector3 tmpPosVec2 = activePiece.transform.position;
			tmpPosVec2.x = tmpeightX1;
			activePiece.transform.position = tmpPosVec2;
		}
		
		if (Input.GetKeyUp(KeyCode.LeftArrow)&& !Input.GetKey(KeyCode.LeftShift))
		{
			float tmpeightX;
			tmpeightX = activePiece.transform.position.x - pieceLength;
			Vector3 tmpPosVec3 = activePiece.transform.position;
			tmpPosVec3.x = tmpeightX;
			activePiece.transform.position = tmpPosVec3;
		}
		
		// Shift turns Up/Down into vertical moves; without Shift they move along z.
		if (Input.GetKeyUp(KeyCode.UpArrow) && Input.GetKey(KeyCode.LeftShift))
		{
			
			float tmpeightY1;
			tmpeightY1 = activePiece.transform.position.y + pieceLength;
			Vector3 tmpPosVec4 = activePiece.transform.position;
			
			tmpPosVec4.y = tmpeightY1;
			activePiece.transform.position = tmpPosVec4;
		}
		if (Input.GetKeyUp(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftShift))
		{
			
			float tmpeightY2;
			tmpeightY2 = activePiece.transform.position.y - pieceLength;
			Vector3 tmpPosVec5 = activePiece.transform.position;
			
			tmpPosVec5.y = tmpeightY2;
			activePiece.transform.position = tmpPosVec5;
			
		}
		if (Input.GetKeyUp(KeyCode.Q))
		
		{
			activePiece.transform.Rotate(0, 0, 90);
			
		}
		if (Input.GetKeyUp(KeyCode.A))
		{
			activePiece.transform.Rotate(0, 90, 0);
		}
		if (Input.GetKeyUp(KeyCode.Z))
		{
			activePiece.transform.Rotate(90, 0, 0);
		}
		}
		
		// GetKey repeats every frame the key is held, so this moves 0.5 units per frame, not per
		// press.
		if (Input.GetKey(KeyCode.Comma))
		{
			float tmpeightY3;
			tmpeightY3 = this.transform.position.y - 0.5f;
			Vector3 tmpPosVec6 = this.transform.position;
			
			tmpPosVec6.y = tmpeightY3;
			this.transform.position = tmpPosVec6;
			
			
		}
		if (Input.GetKey(KeyCode.Period))
		{
			float tmpeightY4;
			tmpeightY4 = this.transform.position.y + 0.5f;
			Vector3 tmpPosVec7 = this.transform.position;
			
			tmpPosVec7.y = tmpeightY4;
			this.transform.position = tmpPosVec7;
		}
	}
}
