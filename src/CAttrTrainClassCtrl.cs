/*
 * One selectable course slot on the attribute training screen. SetData reads the course name from
 * the record table and picks type and colour sprites by indexing parallel lookup tables with the
 * course's resource IDs. A click hands the slot to CAttrTrainUICtrl.SelectCource, but only while
 * mCanSelect is true.
 */
using UnityEngine;
using csproto;
using ResTable;

public class CAttrTrainClassCtrl : MonoBehaviour
{
    public UISprite mSelectBg;
    public UILabel mLabelName;

    public UISprite mColor;

    public UISprite mType;
    public UISprite mTypeW;

    public GameObject mLearned;

    [System.NonSerialized]
    public bool mCanSelect;
    public CAttrTrainUICtrl mAttrTrainCtrl;

    /// <summary>
    /// Indexed by bNameResID. Entry 0 is empty, so IDs 1 to 10 name sprites and any larger ID
    /// throws IndexOutOfRangeException in SetData.
    /// </summary>
    public readonly string[] cClassSpriteName = new string[] {
        string.Empty,
        "02",
        "04",
        "03",
        "01",
        "05",
        "06",
        "07",
        "08",
        "09",
        "10",
    };

    /// <summary>
    /// Indexed by bColorResID in step with cColorSpriteName. Both hold six entries, so colour IDs 0
    /// to 5 are valid.
    /// </summary>
    public readonly Color[] cClassColor =
    {
        new Color( 1, 1, 1, 1 ),
        new Color( 0, 1, 0.09019608f, 1 ),
        new Color( 0.23529412f, 0.654902f, 1, 1 ),
        new Color( 1, 0.6f, 0, 1 ),
        new Color( 1, 0.14901961f, 0.13333334f, 1 ),
        new Color( 0.9529412f, 0.10980392f, 1, 1 ),
    };

    public readonly string[] cColorSpriteName =
    {
        string.Empty,
        "green",
        "blue",
        "Gold",
        "red",
        "purple",
    };

    void OnClickItem()
    {
        if (mCanSelect)
        {
            mAttrTrainCtrl.SelectCource(this, true);
        }
    }

    public void SetData(CSCourseData courseData)
    {
        ResSkillAttrCourse res = CGameSystem.RecordSys.GetRecord<ResSkillAttrCourse>(
                    (int)CRecordMgrSys.cIdxSkillAttrCourse, 
                    courseData.bNameResID);
        if (res != null)
        {
            // Only the label depends on the record; the sprites below are set even when it is
            // missing.
            mLabelName.text = CUtility.TdrBytesToString(res.szName);
        }

        mType.spriteName = cClassSpriteName[courseData.bNameResID];
        // The second sprite name adds a leading "0", so ID 1 gives "02" and "002".
        mTypeW.spriteName = string.Format("0{0}", cClassSpriteName[courseData.bNameResID]);
        mType.color = cClassColor[courseData.bColorResID];
        mColor.spriteName = cColorSpriteName[courseData.bColorResID];
    }
}
