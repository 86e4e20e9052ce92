/*
 * Handles editor input every frame. Hotkeys delete the selection, toggle full screen, toggle grid
 * snapping, and nudge or copy the selection. In create mode, mouse releases are routed to the
 * editor to place notes, or to build long and slide notes point by point. The handler publishes
 * the snapped mouse world position in a static field. It also attaches a grid renderer to the note
 * camera the first time that camera lacks one. The editor root, editor and stream are looked up
 * through the game root on every access.
 */
using UnityEngine;
using System.IO;

public class CPaPaEditorSupport : CGameSystem {

	/// <summary>
	/// World-space mouse position from the latest Update, snapped to the grid when mKeepOnGrid is
	/// set. It is readable without an instance.
	/// </summary>
	public static Vector2 sMouseWorldPos;
	public CPaPaEditorSupport() {
	}
	
	public IEditorRoot EditorRoot {
		get {
			CEditorSupport aEditroSupport = CGameRoot.GetGameSystem<CEditorSupport>();
			return aEditroSupport.mEditorRoot;
		}
	}

	public IPaPaEditor PaPaEditor {
		get {
			return EditorRoot.PaPaEditor;
		}
	}
	
	public CPaPaStream PaPaStream {
		get {
			CTrackDataLoader aTrackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();		
			return aTrackDataLoader.PaPaStream;
		}
	}

	void Update() {
		// All input is ignored until both an editor root and a hotkey config exist.
		if (EditorRoot == null || HotKeyCfg.I == null) {
			return;	
		}
		
		if(Input.GetKeyDown(HotKeyCfg.I.NoteDelete)) {
			PaPaEditor.DeleteSelected();
		}

		if(Input.GetKeyDown(HotKeyCfg.I.FullScreenSwitch)) {
			CPaPaNoteCamSys aCamSys = CGameRoot.GetGameSystem<CPaPaNoteCamSys>();
			if (aCamSys != null) {
				if (aCamSys.IsFullScreen) {
					aCamSys.SwitchToCamera();	
				}
				else {
					aCamSys.SwitchToFullScreen();
				}
			}	
		}
		
		if(Input.GetKeyDown(HotKeyCfg.I.KeepOnGridSwitch)) {
			PaPaStream.mKeepOnGrid = !PaPaStream.mKeepOnGrid;
			EditorRoot.Repaint();
		}
		
		// Create mode runs before the note camera check below, because DoCreate fetches its own
		// camera.
		if(EditorRoot.OperType == EEditorOperType.Create) {
			DoCreate();	
		}
		
		Camera aNoteCamera = CEditorSupport.GetNoteCamera();
		if (aNoteCamera == null) {
			return;	
		}

		// Added on first need, so the grid draws on whichever camera is currently the note camera.
		if (aNoteCamera.GetComponent<CGridRenderer>() == null) {
			aNoteCamera.gameObject.AddComponent<CGridRenderer>();	
		}

		//Editor Commond
		Vector2 aMousePos = aNoteCamera.ScreenToWorldPoint(Input.mousePosition);
		sMouseWorldPos = aMousePos;
		if(PaPaStream.mKeepOnGrid) {
			sMouseWorldPos = PaPaStream.GetNearestPosGrid(sMouseWorldPos);
		}
		if(EditorRoot.OperType == EEditorOperType.Select) {
			// With Ctrl held, a nudge moves one unit instead of one grid step. Because of the
			// else-if chain, at most one direction applies per frame.
			bool bCtrl = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
			if(Input.GetKeyDown(HotKeyCfg.I.MovePosDown))
				PaPaEditor.SelectMovePos(0, bCtrl ? -1 : -PaPaStream.mPosGridSize);
			else if(Input.GetKeyDown(HotKeyCfg.I.MovePosUp))
				PaPaEditor.SelectMovePos(0, bCtrl ? 1 : PaPaStream.mPosGridSize);
			else if(Input.GetKeyDown(HotKeyCfg.I.MovePosLeft))
				PaPaEditor.SelectMovePos(bCtrl ? -1 : -PaPaStream.mPosGridSize, 0);
			else if(Input.GetKeyDown(HotKeyCfg.I.MovePosRight))
				PaPaEditor.SelectMovePos(bCtrl ? 1 : PaPaStream.mPosGridSize, 0);

			bool bShift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
			// Copying needs Shift held together with the copy key.
			if(Input.GetKeyDown(HotKeyCfg.I.CopySelected) && bShift) {
				PaPaEditor.CopySelected();
			}
		}
	}
	
	/// <summary>
	/// Mouse buttons act on release. While building a long or slide note, left release adds a point
	/// and right release finishes the note. Other frames only update the preview point.
	/// </summary>
	void DoCreate() {
		CPaPaNoteCamSys aCamSys = CGameRoot.GetGameSystem<CPaPaNoteCamSys>();
		Camera aNoteCamera = aCamSys != null ? aCamSys.NoteCamera : null;
		if (aNoteCamera == null) {
			return;
		}
		Vector3 aMousePos = aNoteCamera.ScreenToWorldPoint(Input.mousePosition);
		// z is zeroed so notes sit on the z=0 plane instead of at camera depth.
		aMousePos.z = 0;
		if(PaPaStream.mKeepOnGrid) {
			aMousePos = PaPaStream.GetNearestPosGrid(aMousePos);
		}

		if(PaPaEditor.IsCreatingLongSlideNote()) {
			CNoteLongSlide aLongSlideNote = PaPaEditor.GetCurCreatingLongSlideNote();
			aLongSlideNote.mCreatingPoint = new Vector2(aMousePos.x, aMousePos.y);
			if(Input.GetMouseButtonUp(0)) {
				PaPaEditor.AddLongSlideNotePoint(aMousePos.x, aMousePos.y);
			}
			else if(Input.GetMouseButtonUp(1)) {
				// With a circle tail, right release adds one point and ends. Otherwise it adds the
				// point, and if the note then has more than two points it adds the same point
				// again before ending.
				if (aLongSlideNote.mIsCircleTail) {
					PaPaEditor.AddLongSlideNotePoint(aMousePos.x, aMousePos.y);		
					PaPaEditor.EndLongSlideNoteCreating();
				}
				else {
					PaPaEditor.AddLongSlideNotePoint(aMousePos.x, aMousePos.y);
					if(aLongSlideNote.mPoints.Count > 2) {
						PaPaEditor.AddLongSlideNotePoint(aMousePos.x, aMousePos.y);
					}
					PaPaEditor.EndLongSlideNoteCreating();
				}
			}
			else {
				PaPaEditor.UpdateLongSlideNoteCreating();
			}
		}
		else if(PaPaEditor.IsCreatingLongNote()) {
			CNoteLong aLongNote = PaPaEditor.GetCurCreatingLongNote();
			// The frame is skipped when the editor returns no long note.
			if (aLongNote != null) {
				aLongNote.mCreatingPoint = new Vector2(aMousePos.x, aMousePos.y);
				if(Input.GetMouseButtonUp(0)) {
					PaPaEditor.AddLongNotePoint(aMousePos.x, aMousePos.y);
				}
				else if(Input.GetMouseButtonUp(1)) {
					if (aLongNote.mIsCircleTail) {
						PaPaEditor.AddLongNotePoint(aMousePos.x, aMousePos.y);		
						PaPaEditor.EndLongNoteCreating();
					}
					else {
						PaPaEditor.AddLongNotePoint(aMousePos.x, aMousePos.y);
						if(aLongNote.mPoints.Count > 2) {
							PaPaEditor.AddLongNotePoint(aMousePos.x, aMousePos.y);
						}
						PaPaEditor.EndLongNoteCreating();
					}
				}
				else {
					PaPaEditor.UpdateLongNoteCreating();
				}
			}
		}
		else {
			// Outside long-note creation, the create model follows the cursor and a left release
			// places the current note.
			GameObject aCreateModel = PaPaEditor.CreateModel;
			aCreateModel.transform.position = aMousePos;
			if(Input.GetMouseButtonUp(0)) {
				PaPaEditor.CreateCur(aMousePos.x, aMousePos.y);	
			}
		}
	}
}
