/*
 * At start, this moves the avatar camera's local x by ScrMov when the screen's height-to-width
 * ratio is at least LWidthScr, and otherwise leaves it as it is.
 */
using UnityEngine;

public class ScreenscoreCfg : MonoBehaviour
{

    public GameObject avatarcam;
    private float HWidthScr = (0.5f);
    private float LWidthScr = (0.6f);
    public float ScrMov = (-0.05f);


    // Use this for initialization
    void Start()
    {
        if (avatarcam != null)
        {
            Vector3 avatarloc = avatarcam.transform.localPosition;
            Vector3 locbase = new Vector3(avatarloc.x, avatarloc.y, avatarloc.z);
            Vector3 locadd = new Vector3(avatarloc.x + ScrMov, avatarloc.y, avatarloc.z);
            // E.g. 1080/1920 = 0.5625 keeps the position, while 768/1024 = 0.75 moves x by ScrMov;
            // at exactly 0.6 both ifs run and the shift wins.
            float wh = (Screen.height * 1.0f / Screen.width);

            if (wh <= LWidthScr)
            {
                avatarcam.transform.localPosition = locbase;
            }

            if (wh >= LWidthScr)
            {
                avatarcam.transform.localPosition = locadd;
            }
        }
    }
}
