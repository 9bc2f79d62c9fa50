/*
 * Builds a track by hand in play mode: C or S spawns a curve or straight piece, the arrow keys
 * step the newest piece on a grid, and Q, A and Z turn it 90 degrees. Each new piece starts where
 * the previous active piece stood, or at this object's position for the first one. Each is named
 * GridPiece plus a running count, the names MenuBackground looks up. The step size follows the
 * last piece type or the K and L keys, and Comma and Period lower or raise the spawn origin.
 */
using UnityEngine;

[System.Serializable]
public class MakeTrack : MonoBehaviour
{
	public GameObject curvePiece;
	public GameObject straightPiece;
	private bool curveActive = false;
	private bool straightActive = false;
	private GameObject activePiece = null;
	/// <summary>
	/// Grid step for arrow moves: 98 after a curve or L, 19.6 after a straight or K.
	/// </summary>
	private float pieceLength = 98f;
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
			// Holding R sets the counter back, so the next piece is named GridPiece1 again and
			// reuses earlier names.
			gridPieceNum = 0;
		}
		
		if (Input.GetKeyUp(KeyCode.C))
		{
			gridPieceNum = gridPieceNum + 1;
			if ( activePiece != null)
			{
				// The new piece appears on top of the old one with no rotation. The old piece
				// stays where it was, and only the new one moves from now on.
				activePiece = (GameObject)Instantiate(curvePiece, activePiece.transform.position, Quaternion.identity);
			}
			else
			{
				activePiece = (GameObject)Instantiate(curvePiece, this.transform.position, Quaternion.identity);
			}
			activePiece.name = "GridPiece" + gridPieceNum;
			pieceLength = 98f;
		}
		
		if (Input.GetKeyUp(KeyCode.S))
		{
			gridPieceNum = gridPieceNum + 1;
			if ( activePiece != null)
			{
				activePiece = (GameObject)Instantiate(straightPiece, activePiece.transform.position, Quaternion.identity);
			}
			else
			{
				activePiece = (GameObject)Instantiate(straightPiece, this.transform.position, Quaternion.identity);
			}
			
			activePiece.name = "GridPiece" + gridPieceNum;
			pieceLength = 19.6f;
		}
		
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
			Vector3 position = activePiece.transform.position;
			position.z += pieceLength;
			activePiece.transform.position = position;
			
		}
		if (Input.GetKeyUp(KeyCode.DownArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			Vector3 position = activePiece.transform.position;
			position.z -= pieceLength;
			activePiece.transform.position = position;
			
		}
		
		if (Input.GetKeyUp(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			Vector3 position = activePiece.transform.position;
			position.x += pieceLength;
			activePiece.transform.position = position;
		}
		
		if (Input.GetKeyUp(KeyCode.LeftArrow)&& !Input.GetKey(KeyCode.LeftShift))
		{
			Vector3 position = activePiece.transform.position;
			position.x -= pieceLength;
			activePiece.transform.position = position;
		}
		
		if (Input.GetKeyUp(KeyCode.UpArrow) && Input.GetKey(KeyCode.LeftShift))
		{
			
			Vector3 position = activePiece.transform.position;
			position.y += pieceLength;
			activePiece.transform.position = position;
		}
		if (Input.GetKeyUp(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftShift))
		{
			
			Vector3 position = activePiece.transform.position;
			position.y -= pieceLength;
			activePiece.transform.position = position;
			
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
		
		// GetKey fires every frame the key is held, so the origin moves 0.5 units per frame. It is
		// only used while no piece is active.
		if (Input.GetKey(KeyCode.Comma))
		{
			Vector3 position = this.transform.position;
			position.y -= 0.5f;
			this.transform.position = position;
			
			
		}
		if (Input.GetKey(KeyCode.Period))
		{
			Vector3 position = this.transform.position;
			position.y += 0.5f;
			this.transform.position = position;
		}
	}
}
