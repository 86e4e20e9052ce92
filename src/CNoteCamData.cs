/*
 * Holds one camera key of a chart: its grid slot, a time derived from that slot, and the camera
 * centre and half-height size. Setting Grid or calling _OnBPMDataModify re-derives the time
 * through the track's tempo data.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

public class CNoteCamData
{
    public int mIdx;
    public int mGrid;
    public int mTick;
    public Vector2 mPos;
    public float mSize;


    [XmlIgnore]
    public CNoteCamCtrl mNoteCamCtrl;

    [XmlIgnore]
    protected CTrackInfo TrackInfo {
        get {
            CTrackDataLoader gs = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return gs.TrackInfo;
        }
    }
    

    [XmlIgnore]
    public int Grid { 
        get { 
            return mGrid; 
        }
        set {
            mGrid = value;
            Time = TrackInfo.GetTimeFromGrid(value);
        } 
    }

    [XmlIgnore]
    public float Time {
        get { 
            return mTick / 1000f;
        }
        set { 
            // Time is kept as whole milliseconds in mTick and the setter truncates, so 1.2349 s is
            // stored as 1234 and read back as 1.234.
            mTick = (int)(value * 1000);
        }
    }

    public Vector2 Pos {
        get {
            return mPos;
        }
        set {
            mPos = value;
        }
    }

    public float Size {
        get {
            return mSize;
        }
        set {
            mSize = value;
        }
    }

    public void _OnBPMDataModify() {
        Time = TrackInfo.GetTimeFromGrid(mGrid);
    }

    /// <summary>
    /// Copies the grid, tick, position and size. mIdx and the scene control keep their defaults, so
    /// the copy has no marker of its own.
    /// </summary>
    public CNoteCamData NewCopy() {
        CNoteCamData camData = new CNoteCamData();
        camData.mGrid = this.mGrid;
        camData.mPos = this.mPos;
        camData.mTick = this.mTick;
        camData.mSize = this.mSize;
        return camData;
    }
}
