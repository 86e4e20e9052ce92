/*
 * Editor types: component and operation names, grid kinds with a grid data struct, note lengths,
 * and interfaces for timing, data saving, resource loading and the track, note and root editors.
 * IEditorRoot ties these together by exposing the track editor, note editor, track info and
 * streams, and by routing selection, undo, redo, save and load.
 */
using UnityEngine;

public enum ECompoName
{
    None = 0,
    TrailRenderer,
    MeshRenderer,
    LineRenderer,
    ParticleRenderer,
    SkinnedMeshRenderer,
    Animation,
    CClipCombiner,
    CRandomClipCombiner,
}

public enum EEditorOperType
{
    Select = 0,
    Create,
}

public enum EEnumGridType
{
    Grid = 0,
    VisualGrid,
    Beat,
    Section,
    BPMChange,
}

/// <summary>
/// Bundles one grid point: its kind, the BPM in effect, grid and section indices and a float time.
/// </summary>
public struct SEnumGridData
{
    public EEnumGridType mGridType;
    public float mCurBPM;
    public int mGrid;
    public int mSection;
    public float mGridTime;
}

[System.Serializable]
public enum EVisualGridType
{
    /// <summary>
    /// Each value equals the number in its name, so casting to int gives that number, e.g. G12 is
    /// 12; 5, 7, 9, 10 and 11 have no member.
    /// </summary>
    G1 = 1,
    G2 = 2,
    G3 = 3,
    G4 = 4,
    G6 = 6,
    G8 = 8,
    G12 = 12,
}

public enum NoteDuration
{
    /// <summary>
    /// Implicit values run from 0 for ThirtySecond to 9 for Whole.
    /// </summary>
    ThirtySecond = 0,
    Sixteenth,
    Triplet,
    Eighth,
    DottedEighth,
    Quarter,
    DottedQuarter,
    Half,
    DottedHalf,
    Whole,
}

/// <summary>
/// Handlers receive the time both before and after a change, so they can work with the difference.
/// </summary>
public delegate void TimeChangeDelegate(float oldTime, float newTime);

public interface ITimingable
{
    float CurTime { get; set; }

    void Play(float curTime);

    void Pause();
}

public interface IDataEditSupportor
{
    void OnNewData();

    void OnChangeData();

    void SaveData();
}

public interface IEditorResLoader
{
    object LoadRes(string path);

    void LoadScene(string scenePath);

    bool IsResExist(string path);
}

public interface ITrackEditor
{
    void AddTime(float time);

    void AddSection(int p);

    void AddVisualGrid(int p);

    void SwitchPlayPause();

    void CopySelected();
}

public interface IPaPaEditor
{
    GameObject CreateModel { get; }

    void CreateCur(float x, float y);

    bool IsCreatingLongSlideNote();

    CNoteLongSlide GetCurCreatingLongSlideNote();

    void UpdateLongSlideNoteCreating();

    void AddLongSlideNotePoint(float x, float y);

    void EndLongSlideNoteCreating();

    bool IsCreatingLongNote();

    CNoteLong GetCurCreatingLongNote();

    void UpdateLongNoteCreating();

    void AddLongNotePoint(float x, float y);

    void EndLongNoteCreating();

    void DeleteSelected();

    void SelectMovePos(float x, float y);

    void CopySelected();
}

public interface IEditorRoot
{
    ITrackEditor TrackEditor { get; }

    CTrackInfo TrackInfo { get; }

    IPaPaEditor PaPaEditor { get; }

    CCameraStream CameraStream { get; }

    CRhythmStream RhythmStream { get; }

    CAnimationStream AnimationStream { get; }

    CPaPaStream PaPaStream { get; }

    EEditorOperType OperType { get; set; }

    void SelectGameObj(GameObject go);

    void SelectGameObj(GameObject[] gos);

    void UnDo();

    void ReDo();

    void UnDoSave();

    void Save();

    void Load();

    void Repaint();

    bool IsAutoPlayInRhythm();
}
