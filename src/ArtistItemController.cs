using UnityEngine;

/// <summary>
/// One artist row in the list; id is a string key.
/// </summary>
public class ArtistItemController : MonoBehaviour
{
    public string id;

    public UILabel label_Name;
    public UIButton button_Item;


    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
