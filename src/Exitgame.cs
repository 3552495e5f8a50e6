/*
 * Marks the level exit: the first time a locally owned collider enters the trigger, it ends the
 * local game and sends a buffered RPC. That RPC makes every peer, including ones that join later,
 * add one to PlayersFinished.
 */
using UnityEngine;

[System.Serializable]
public class Exitgame : MonoBehaviour
{

	public bool inGame;
    
	public int PlayersFinished;
	
	public Exitgame()
	{
	}

    public virtual void Start()
    {
        this.inGame = true;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
		if(other.transform.networkView.isMine && this.inGame)
		{
			this.inGame = false;
			this.networkView.RPC("AddPlayerPos", RPCMode.AllBuffered, new object[] { PlayersFinished });
		}
	}

    [RPC()]
	public virtual void AddPlayerPos(int num)
    {
        this.PlayersFinished++;
    }
}
