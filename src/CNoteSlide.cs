/*
 * Holds the data for a directional slide note, adding mSlideDirection, default Right, to the base
 * fields and carrying it through NewCopy and CopyFrom.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class CNoteSlide : CNoteBase
{
    public CNoteSlide()
    {
    }

    public EDirection mSlideDirection = EDirection.Right;

    [XmlIgnore]
    public override EPaPaNoteType NoteType
    {
        get { return EPaPaNoteType.Slide; }
    }

    public override CNoteBase NewCopy()
    {
        CNoteSlide noteSingle = new CNoteSlide();
        noteSingle.CopyFrom(this);
        return noteSingle;
    }

    protected override void CopyFrom(CNoteBase noteBase)
    {
        base.CopyFrom(noteBase);
        // The source must be a CNoteSlide, or this cast throws InvalidCastException.
        CNoteSlide noteSlide = (CNoteSlide)noteBase;

        mSlideDirection = noteSlide.mSlideDirection;

    }
}
