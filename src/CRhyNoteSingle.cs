/*
 * A single tap note that is judged once; copying uses only the base fields.
 */
using System.Xml.Serialization;
//单点note
public class CRhyNoteSingle : CRhyNoteBase
{
    [XmlIgnore]
    public override ERhyNoteType NoteType { get { return ERhyNoteType.Single; } }

    // 初始化
    public override void Initial()
    {
        mJudeState = ERhyNoteJudeState.None;
        // Exactly one slot, matching the single judge that CRhythmStream counts for this type.
        mHitResult = new ERhyHitResult[1];
    }

    public override CRhyNoteBase NewCopy()
    {
        CRhyNoteSingle noteSingle = new CRhyNoteSingle();
        noteSingle.CopyFrom(this);
        return noteSingle;
    }
}
