using UnityEngine;

/// <summary>
/// Holds the album items of a single row.
/// </summary>
public class AlbumItemGroupController : MonoBehaviour
{
    public AlbumItemController[] controllers;

    // Use this for initialization
    void Start ()
    {
	}
	

}
