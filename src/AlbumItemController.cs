/*
 * Holds inspector references for one album entry: its button listener, cover texture and numeric
 * id.
 */
using UnityEngine;

public class AlbumItemController : MonoBehaviour
{
    public UIEventListener eventListener_Button_Item;
    public UITexture texture_Cover;
    public uint id;


    // Use this for initialization
    void Start ()
    {
      
	}
	

}
