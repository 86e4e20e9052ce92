/*
 * Ties a draggable scene marker to one camera key. UpdateData copies the key's position and index
 * into the transform, object name and label. OnMove runs as the marker is dragged: it asks the
 * stream to validate the new spot, then either writes it back into the key or snaps the marker
 * back to the key's stored position.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

public class CNoteCamCtrl : CBaseCtrl {
    [NonSerialized]
    public CNoteCamData mCamData;
    public TextMesh mText;

    [XmlIgnore]
    protected CTrackInfo TrackInfo
    {
        get {
            CTrackDataLoader gs = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return gs.TrackInfo;
        }
    }

    [XmlIgnore]
    protected CPaPaStream PaPaStream
    {
        get {
            CTrackDataLoader gs = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return gs.PaPaStream;
        }
    }

    public void UpdateData(CNoteCamData camData) {
        mCamData = camData;
        gameObject.transform.localPosition = new Vector3(camData.Pos.x, camData.Pos.y, 0);
        gameObject.name = CPaPaNoteCamSys.GetCamObjName(camData.mIdx);
        mText.text = mCamData.mIdx.ToString();
    }

    public void SaveData() {
        if (mCamData != null) {
            mCamData.mPos = new Vector2(transform.position.x, transform.position.y);
        }
    }

    
    /// <summary>
    /// The stream may shrink size to fit the frame around pos, or clamp pos when the size is fixed,
    /// so both come back through ref before being stored. A spot that is refused, meaning one
    /// outside the canvas, restores the key's last accepted position.
    /// </summary>
    public override void OnMove() {
        Vector2 pos = new Vector2(transform.position.x, transform.position.y);
        float size = mCamData.Size;
        if (PaPaStream._IsVaildCamPosChange(ref pos, ref size)) {
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            mCamData.Pos = pos;
            mCamData.Size = size;
        } else {
            transform.position = new Vector3(mCamData.Pos.x, mCamData.Pos.y, transform.position.z);
        }
    } 
}
