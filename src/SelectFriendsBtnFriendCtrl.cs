using UnityEngine;

/// <summary>
/// Holds the uid of the friend shown in a chosen-friend slot, or the item index when that uid is 0,
/// and 0 when the slot is empty.
/// </summary>
public class SelectFriendsBtnFriendCtrl : MonoBehaviour
{
    public ulong mId;


    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
