/*
 * Exposes an OnClick method whose body is empty, so clicks do nothing.
 */
using UnityEngine;

public class MailItemClick : MonoBehaviour 
{
    public void OnClick()
    {

    }
}//end class
