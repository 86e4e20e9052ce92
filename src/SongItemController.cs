/*
 * Holds one song row's id, its name, artist and button widgets, which SongListController fills;
 * Start and Update are empty.
 */
using UnityEngine;

public class SongItemController : MonoBehaviour
{
    public uint id;

    public UILabel label_SongName;
    public UILabel label_Artist;

    public UIButton button_Item;

    void Start()
    {

    }

    void Update()
    {

    }
}
