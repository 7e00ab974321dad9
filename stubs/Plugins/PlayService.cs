using UnityEngine;

// Stand-in for the Play games sign-in service: a connection request is answered as connected.
public class PlayService : MonoBehaviour
{
	public void ConnectToPlaySertivce()
	{
		SendMessage("PlayerConnectd");
	}
}
