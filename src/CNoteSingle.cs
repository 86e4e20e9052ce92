/*
 * Holds the data for a single-tap note whose type is always Single; NewCopy clones through
 * CopyFrom, and Initial resets the judge state to None and allots one hit result slot.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class CNoteSingle : CNoteBase
{
    public CNoteSingle()
    {
    }

    [XmlIgnore]
    public override EPaPaNoteType NoteType
    {
        get { return EPaPaNoteType.Single; }
    }

    public override CNoteBase NewCopy()
    {
        CNoteSingle noteSingle = new CNoteSingle();
        noteSingle.CopyFrom(this);

        return noteSingle;
    }

    public override void Initial()
    {
        mJudeState = EPaPaNoteJudeState.None;
        mHitResult = new EPaPaHitResult[1];
    }
}
