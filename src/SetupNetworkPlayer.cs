/*
 * Sets up each networked bike instance according to who owns it. The owner's copy shows the bike
 * and camera, paints the bike in the menu colour and, with a buffered call, tells other peers to
 * colour their marker. Remote copies show only the marker. The owner then reports its player
 * number once and keeps the marker on the bike's pose. The RPC handlers fill
 * LevelManagerMulti.playerTs and colour the marker meshes and particles.
 */
using UnityEngine;
[System.Serializable]
public class SetupNetworkPlayer : MonoBehaviour
{
	public Transform cameraObj;
	public Transform playerObj;
	public Transform markerObj;

	public Material[] bikeMats;


	/// <summary>
	/// Static, so shared by all bike instances: each Start resets myPlayerNbr, and each received
	/// number overwrites it.
	/// </summary>
	static public GameObject myPlayer = null;
	static public int myPlayerNbr = 0;
	private NetworkView theNetworkView;
	private bool playerNbrSent;
	private bool playerTsSent;
	private bool bikeColorSet = false;
	public Transform markerPtcl;
	public bool ptclColorSet = false;

	
	void Start ()
	
	{
		myPlayerNbr = 0;
		playerNbrSent = false;
		playerTsSent = false;
		bikeColorSet = false;
		ptclColorSet = false;
		theNetworkView = networkView;
		
		
		if (!networkView.isMine)
		{
		// Both branches hide these three renderers of the marker.
		markerObj.GetChild(0).GetChild(0).renderer.enabled = false;
		markerObj.GetChild(0).GetChild(1).renderer.enabled = false;
		markerObj.GetChild(0).renderer.enabled = false;
			
		playerObj.active = false;
		markerObj.active = true;
		cameraObj.active = false;
		
		
	}
	else
	{
		
		markerObj.GetChild(0).GetChild(0).renderer.enabled = false;
		markerObj.GetChild(0).GetChild(1).renderer.enabled = false;
		markerObj.GetChild(0).renderer.enabled = false;
			
				playerObj.active = true;
				cameraObj.active = true;

		SetBikeColor();
		
		// OthersBuffered stores the call, so peers that join later also colour this player's
		// marker.
		networkView.RPC("SetMarkerColor", RPCMode.OthersBuffered, MenuBackground.newBikeMat);
		markerPtcl.active = false;
		
	}
	}
	
	
	
	void Update ()
	
	{
		// The owner's copy sends once, after LevelManagerMulti gives a player number above zero.
		if (!playerNbrSent && networkView.isMine && LevelManagerMulti.myPlayerNum > 0)
		{
			
			myPlayerNbr = LevelManagerMulti.myPlayerNum;
			networkView.RPC("SetServerPlayerNumber", RPCMode.Server, myPlayerNbr);
			networkView.RPC("SetServerPlayerTPlyrNbr", RPCMode.OthersBuffered, myPlayerNbr);
			
			
			playerNbrSent = true;
		}
		if (networkView.isMine)
		{
			
		// Copies the pose every frame, so the marker follows the owner's bike.
		markerObj.position = playerObj.position;
		markerObj.rotation = playerObj.rotation;
		}
	}
	[RPC]
	public void SetPlayerT()
	{
		if (networkView.isMine)
		{
			myPlayer = this.gameObject;
		}
	}
	[RPC]
        public void SetServerPlayerTPlyrNbr(int tmpPlayerNbr)
        {
                // Out-of-range numbers are dropped, so a bad value cannot index past the end of
                // playerTs.
                if (tmpPlayerNbr < 0 || tmpPlayerNbr >= LevelManagerMulti.playerTs.Length)
                {
                        return;
                }
                myPlayerNbr = tmpPlayerNbr;
                LevelManagerMulti.playerTs[tmpPlayerNbr] = this.transform;
        }
	[RPC]
	public void SetMarkerColor(int tmpMatNbr)
	{
		// Ignores bad indices. Otherwise it paints the renderers under child 1's first child,
		// turns on markerPtcl, and gives it and its first two children the material's colour.
		if (bikeMats == null || tmpMatNbr < 0 || tmpMatNbr >= bikeMats.Length)
		{
			return;
		}
		 foreach (Renderer comp in gameObject.transform.GetChild(1).GetChild(0).GetComponents(typeof(Renderer)))
		{
			comp.material = bikeMats[tmpMatNbr];
		}
		
		foreach (Renderer comp in gameObject.transform.GetChild(1).GetChild(0).GetComponentsInChildren (typeof(Renderer),false))
		{
			comp.material = bikeMats[tmpMatNbr];
		}
		markerPtcl.active = true;
		ptclColorSet = true;
		markerPtcl.particleSystem.startColor = bikeMats[tmpMatNbr].color;
		markerPtcl.GetChild(0).particleSystem.startColor = bikeMats[tmpMatNbr].color;
		markerPtcl.GetChild(1).particleSystem.startColor = bikeMats[tmpMatNbr].color;

	}
	public void SetBikeColor ()
	{

		
		foreach (Renderer comp in gameObject.transform.GetChild(0).GetComponentsInChildren (typeof(Renderer),false))
		{
			comp.material = bikeMats[MenuBackground.newBikeMat];
			
			
		}
	}
	
}
