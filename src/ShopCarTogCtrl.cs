using UnityEngine;

/// <summary>
/// Holds an index and a target object for a shop-cart toggle; it has no behaviour of its own.
/// </summary>
public class ShopCarTogCtrl : MonoBehaviour
{

    public int idx;
    public GameObject obj;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
