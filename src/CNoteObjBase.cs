/*
 * Holds a note's scene GameObject behind an overridable property and toggles its active state to
 * show or hide it.
 */
using UnityEngine;

public class CNoteObjBase
{
    public GameObject mGameObj;

    virtual public GameObject GameObj { 
        get {
            return mGameObj;
        }
        set {
            mGameObj = value;
        }   
    }

    public void Show(){
        mGameObj.SetActive(true);
    }

    public void Hide(){
        mGameObj.SetActive(false);
    }

}
