/*
 * Stores the latitude and longitude parsed from a location notification string and passes them to
 * the callback most recently given to GetLocation, which saves that callback and then asks MSDK
 * for a location.
 */
using UnityEngine;

public class CLBSSys : CGameSystem {

    public delegate void LBSGetLocationDelegate(float fLat, float fLong);
    private float mLatitude = 0;
    private float mLongitude = 0;
    private LBSGetLocationDelegate mCallBack;

    public void OnNotifyLocation(string strNotify)
    {
        var parser = new KeyValueParser();
        parser.Parse(strNotify);
        mLatitude = parser.GetFloatValue("Latitude");
        mLongitude = parser.GetFloatValue("Longitude");
        if (mCallBack != null)
        {
            mCallBack(mLatitude, mLongitude);
        }        
    }

    public void GetLocation(LBSGetLocationDelegate callBack)
    {
        mCallBack = callBack;
        MSDK.Instance.GetLocation();
    }
}
