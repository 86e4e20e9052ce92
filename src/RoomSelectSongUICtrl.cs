/*
 * Drives the room screen where a player picks a scene and a play mode, and pushes each choice into
 * RoomSelectSongSys as it changes. Scenes and play modes sit in two horizontally scrolling NGUI
 * grids. Arrow clicks spring a scroll view by one cell, while drag ends and centring work out the
 * selected index from the scroll position. Scene entry 0 is a random choice with ID 0, so scene
 * indices are the system's scene list indices plus one. Play-mode indices are the system's HitMode
 * minus one.
 */
using UnityEngine;
using System.Collections.Generic;
/* 选歌界面UI逻辑控制 */

public class RoomSelectSongUICtrl : CBaseUICtrl
{
    /* UI组件变量 */
    public GameObject m_sceneGrid = null;                           //场景选择Grid       
    public GameObject m_sceneSelectPrefab = null;                   //场景选择prefab   
    
    public GameObject m_hitModeGrid = null;                         //游戏难度选择Grid  
    public GameObject m_hiModeSelectPrefab = null;                  //游戏难度选择prefab  

    public UISprite   m_selectSceneRightSprite = null;              //刷新场景右箭头图标UISprite   
    public UISprite   m_selectSceneLeftSprite = null;               //刷新场景左箭头图标UISprite  

    public Transform m_selectSceneRightTran = null;                 //场景刷新右按键坐标Transform
    public Transform m_selectSceneLeftTran = null;                  //场景刷新左按键坐标Transform 
    public UIScrollView m_sceneSelectScrollView = null;             //场景刷新UIScrollView 
    public UIScrollView m_hitModeScrollView = null;                 //难度刷新UIScrollView 
    public UIEventListener m_selectSceneRightClickEL = null;        //刷新场景按键委托 
    public UIEventListener m_selectSceneLeftClickEL = null;         //刷新场景按键委托 
    public UIEventListener m_hitModeRightClickEL = null;            //刷新游戏难度按键委托 
    public UIEventListener m_hitModeLeftClickEL = null;             //刷新游戏难度按键委托 

    public UISprite m_selectHitModeRightSprite = null;              //刷新游戏难度右箭头图标UISprite   
    public UISprite m_selectHitModeLeftSprite = null;               //刷新游戏难度左箭头图标UISprite 

    public Transform m_hitModeRightButtonTran = null;               //游戏难度右按键坐标Transform 
    public Transform m_hitModeLeftButtonTran = null;		        //游戏难度左按键坐标Transform  
    
    public UICenterOnChild m_sceneCenterOnChild = null;	    		//场景刷新UICenterOnChild
    public UICenterOnChild m_hitModeCenterOnChild = null;	    	//游戏难度UICenterOnChild

    public UILabel m_sceneName = null;	    						//场景名称Label
    public UILabel m_songModelName = null;	    					//游戏难度Label
    public UILabel m_songName = null;	    						//歌曲名称
    
    public UISprite  sprite_jigu = null;                            //击鼓UISprite
    public UISprite  sprite_lingwu = null;                          //领舞UISprite

    public UIEventListener m_closeUIEL;                             //关闭UIEventListener
    public UIEventListener m_okUIEL;                                //OKUIEventListener

    //演奏难度对应的UI
    public RoomHitModeSongUICtrl[] m_hiteModeSongList= null;        // 击鼓/领舞歌曲Ctrl

    /* 类变量 */
    private int m_selectSceneCurrentIndex = 0;		    			//场景选择当前下标变量
    /// <summary>
    /// Starts at -1 so the first SetSelectHitMode call always differs from it and applies the
    /// visibility changes.
    /// </summary>
    private int m_selectHitModeCurrentIndex= -1;			    	//选择的游戏难度

    private ResTable.EResSongDiffType m_songDifficulty;             //歌曲难度

    /// <summary>
    /// Default until Start replaces it with the system's scene count plus one for the random entry.
    /// </summary>
    private int m_numOfScene = 5;		    				    	//场景数量
    /// <summary>
    /// Two play modes, matching the two cells that initHitModeGrid creates and the two sprites that
    /// SetSelectHitMode toggles.
    /// </summary>
    private int m_numOfHitMode = 2;		    				    	//游戏难度数量

    /// <summary>
    /// Captured in Start; this x is the left edge of the window used to decide which cell is
    /// selected after a drag.
    /// </summary>
    private Vector3 m_sceneScrollViewInitPos = new Vector3(0.0f, 0.0f, 0.0f);   //场景UIScrollView初始位置
    private Vector3 m_hitModeScrollViewInitPos = new Vector3(0.0f, 0.0f, 0.0f); //难度UIScrollView初始位置

    /// <summary>
    /// Used only if the grid has no UIGrid component; otherwise Start replaces it with the grid's
    /// cellWidth.
    /// </summary>
    private float m_sceneGridWidth = 262f;		    			    //场景Grid宽
    private float m_hitModeGridWidth = 236f;		    			//难度Grid宽

    private float m_halfSceneGridWidth = 131f;		    	        //场景Grid一半宽
    private float m_halfHitModeGridWidth = 118f;		            //难度Grid一半宽

    private List<GameObject> m_songList = new List<GameObject>();			    //包含的歌曲列表

    /// <summary>
    /// Holds one object per scene cell in display order, with the random entry first; SelectScene
    /// indexes into it.
    /// </summary>
    private List<GameObject> m_sceneList = new List<GameObject>();		        //场景列表
    /// <summary>
    /// Holds the two play-mode cells, indexed the same way as m_selectHitModeCurrentIndex.
    /// </summary>
    private List<GameObject> m_songTypeList = new List<GameObject>();			//歌曲类型列表

    private bool m_testb = false;
    /// <summary>
    /// Set while an arrow-started spring runs and cleared in its onFinished, so further arrow
    /// clicks are ignored until the move ends.
    /// </summary>
    private bool bScenePanelMoving = false;         				//场景刷新判断
    private bool bHitModePanelMoving = false;        				//难度刷新判断

	/* Unity脚本特定方法域 */
    //选择演奏模式
    private void SetSelectHitMode(int nIndex)
    {
        // Calling again with the current index does nothing. Otherwise only the song list at
        // nIndex stays active, sprite_jigu shows for index 0 and sprite_lingwu for index 1.
        if (m_selectHitModeCurrentIndex != nIndex)
        {
			m_selectHitModeCurrentIndex = nIndex;

			for(int i=0; i<m_hiteModeSongList.Length; i++)
			{
				m_hiteModeSongList[i].gameObject.SetActive(i == m_selectHitModeCurrentIndex);
			}

			sprite_jigu.gameObject.SetActive(m_selectHitModeCurrentIndex == 0);
			sprite_lingwu.gameObject.SetActive(m_selectHitModeCurrentIndex == 1);
        }
    }

    /// <summary>
    /// Wires the handlers and records the resting positions and cell widths, then restores the
    /// previous play mode and difficulty from GameInfo.
    /// </summary>
    void Start() 
    {
        //外界接口函数赋值
        m_selectSceneRightClickEL.onClick = selectSceneRightButtonOnClick;	
        m_selectSceneLeftClickEL.onClick = selectSceneLeftButtonOnClick;	
        m_hitModeRightClickEL.onClick = selectHitModeRightButtonOnClick;	
        m_hitModeLeftClickEL.onClick = selectHitModeLeftButtonOnClick;	
       
        // Drag ends and centre-on-child completion both run the drag-finish handlers, so a
        // centring snap works out the index again at its final position.
        m_sceneSelectScrollView.onDragFinished += selectSceneDragFinish;     
        m_hitModeScrollView.onDragFinished += selectHitModeDragFinish;

        m_sceneCenterOnChild.onFinished += selectSceneDragFinish;			
        m_hitModeCenterOnChild.onFinished += selectHitModeDragFinish;		
       
        m_closeUIEL.onClick= onClose;
        m_okUIEL.onClick = onOK;

        //场景设置初始相对位置
        m_sceneScrollViewInitPos = m_sceneSelectScrollView.transform.localPosition;
        //难度设置初始相对位置
        m_hitModeScrollViewInitPos = m_hitModeScrollView.transform.localPosition;

        // The scroll positions captured above must be read before any spring moves the views.
        // cellWidth replaces the defaults so the window maths match the real grid spacing.
        UIGrid sceneGridInfo = m_sceneGrid.GetComponent<UIGrid>();	//场景获取UIGrid
        if (sceneGridInfo != null)
        {
            m_sceneGridWidth = sceneGridInfo.cellWidth;
            m_halfSceneGridWidth = m_sceneGridWidth*0.5f;
        }

        UIGrid hitModeGridInfo = m_hitModeGrid.GetComponent<UIGrid>();	//难度获取UIGrid
        if (hitModeGridInfo != null)
        {
            m_hitModeGridWidth = hitModeGridInfo.cellWidth;
            m_halfHitModeGridWidth = m_hitModeGridWidth * 0.5f;
        }

        m_songDifficulty = ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;
        
        RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        if (songSys)
        {
            // The extra one counts the random cell that initSceneSelectGrid adds first; for
            // example, four configured scenes give five cells.
            m_numOfScene = songSys.m_sceneList.Count+1;
        }

        // GameInfo.HitMode counts from 1 and the index from 0, so HitMode 2 selects index 1.
        SetSelectHitMode((int)songSys.GameInfo.HitMode-1);
        upateSceleSceneButtonSprite();//中场景刷新按键图片

		//设置歌曲难度
		ResTable.EResSongDiffType songdifftype = songSys.GameInfo.diffType;
        // Each toggle is true only when diffType equals its difficulty, so at most one of easy,
        // normal and hard starts checked on the active mode's list.
        m_hiteModeSongList[m_selectHitModeCurrentIndex].m_simpleToggle.value = songdifftype == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;
		m_hiteModeSongList[m_selectHitModeCurrentIndex].m_normalToggle.value = songdifftype == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL;
		m_hiteModeSongList[m_selectHitModeCurrentIndex].m_hardToggle.value = songdifftype == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_HARD;
    }
	
    private void onClose(GameObject obj)
    {
        m_testb = true;
        // Leaves this screen by switching the game state to RoomWaitingSys.
        CGameRoot.SwitchToState(EStateType.RoomWaitingSys);
	}

	private void onOK(GameObject go)
	{

		RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
		// No selection is passed here, because SetSceneID and SetHitMode already sent each choice
		// to the system as it changed.
		songSys.selectOK();
	}

    private void selectSceneDragFinish()
    {
        // Picks the first cell whose centre lies within one cell width to the right of the resting
        // x. With width 262, rest x 0 and the view at -524, the centres are -393, -131 and 131, so
        // index 2 is chosen. If no centre falls in the window, the previous index is kept.
        float sMinScenePosX = m_sceneScrollViewInitPos.x;
        float sMaxScenePosX = m_sceneScrollViewInitPos.x + m_sceneGridWidth;
        float fCurScrollViewPosX = m_sceneSelectScrollView.transform.localPosition.x;
        for (int nSceneIndex = 0; nSceneIndex < m_numOfScene; nSceneIndex++)
        {
            float fScenePosX = fCurScrollViewPosX + ((float)nSceneIndex + 0.5f) * m_sceneGridWidth;
            if (fScenePosX >= sMinScenePosX && fScenePosX <= sMaxScenePosX)
            {
                m_selectSceneCurrentIndex = nSceneIndex;
                break;
            }
        }
        upateSceleSceneButtonSprite();
        SelectScene(m_selectSceneCurrentIndex);
    }


    private void selectHitModeDragFinish()
    {
        // Uses the same window test as the scene handler, over the two play-mode cells.
        float sMinHitModePosX = m_hitModeScrollViewInitPos.x;
        float sMaxHitModePosX = m_hitModeScrollViewInitPos.x + m_hitModeGridWidth;
        float fCurScrollViewPosX = m_hitModeScrollView.transform.localPosition.x;
        for (int nHitModeIndex = 0; nHitModeIndex < m_numOfHitMode; nHitModeIndex++)
        {
            float fNotePosX = fCurScrollViewPosX + ((float)nHitModeIndex + 0.5f) * m_hitModeGridWidth;
            if (fNotePosX >= sMinHitModePosX && fNotePosX <= sMaxHitModePosX)
            {
                SetSelectHitMode(nHitModeIndex);
                break;
            }
        }
        upateSceleHitModeButtonSprite();
        updateButtonSongTypeName(m_selectHitModeCurrentIndex);
        
        RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        // The index is sent as a 1-based hit mode even when no cell matched and the index stayed
        // the same.
        songSys.SetHitMode(m_selectHitModeCurrentIndex + 1);
    }

    public void selectSceneRightButtonOnClick(GameObject obj)
    {
        // Ignored at the last cell, or while a previous spring is still moving.
        if (m_selectSceneCurrentIndex + 1 >= m_numOfScene)
            return;
        if (bScenePanelMoving == true)
            return;
        
        // The index moves before the spring starts so the arrow sprites show the target at once;
        // the scene itself is selected only when the spring finishes.
        m_selectSceneCurrentIndex++;
        UIGrid sceneGrid = m_sceneGrid.GetComponent<UIGrid>();
        if (sceneGrid == null)
            return;

        // Moving the view one cell to the left brings the next cell into the selection window.
        Vector3 sceneGridPos = m_sceneSelectScrollView.transform.localPosition + new Vector3(-sceneGrid.cellWidth, 0.0f, 0.0f);

        // SpringPanel eases the view toward sceneGridPos; a strength of 15 sets how quickly it
        // gets there.
        SpringPanel panelR = SpringPanel.Begin(m_sceneSelectScrollView.gameObject, sceneGridPos, 15f);
        bScenePanelMoving = true;
        
        upateSceleSceneButtonSprite();

        panelR.onFinished = delegate {
            SelectScene(m_selectSceneCurrentIndex);
            bScenePanelMoving = false;
        };//选中场景
    }

    public void selectSceneLeftButtonOnClick(GameObject obj)
    {
        if (m_selectSceneCurrentIndex <= 0)
            return;
        if (bScenePanelMoving == true)
            return;

        m_selectSceneCurrentIndex--;
        UIGrid sceneGrid = m_sceneGrid.GetComponent<UIGrid>();
        if (sceneGrid == null)
            return;

        // Moving the view one cell to the right brings the previous cell into the window.
        Vector3 sceneGridPos = m_sceneSelectScrollView.transform.localPosition + new Vector3(sceneGrid.cellWidth, 0.0f, 0.0f);

        SpringPanel panelL = SpringPanel.Begin(m_sceneSelectScrollView.gameObject, sceneGridPos, 15f);
        bScenePanelMoving = true;
       
        upateSceleSceneButtonSprite();

        panelL.onFinished = delegate {
            SelectScene(m_selectSceneCurrentIndex);//选中场景
            bScenePanelMoving = false;
        };
    }

    public void selectHitModeRightButtonOnClick(GameObject obj)
    {
        if (m_selectHitModeCurrentIndex + 1 >= m_numOfHitMode)
            return;
        if (bHitModePanelMoving == true)
            return;

        UIGrid hitModeGrid = m_hitModeGrid.GetComponent<UIGrid>();
        if (hitModeGrid == null)
            return;
        
        // Unlike scenes, the mode's song list switches and the system is told at once; only the
        // mode name label waits for the spring to finish.
        SetSelectHitMode(m_selectHitModeCurrentIndex + 1);
        Vector3 hitModeGridPos = m_hitModeScrollView.transform.localPosition + new Vector3(-hitModeGrid.cellWidth, 0.0f, 0.0f);
        SpringPanel panelR = SpringPanel.Begin(m_hitModeScrollView.gameObject, hitModeGridPos, 15f);
        bHitModePanelMoving = true;

        upateSceleHitModeButtonSprite();

        panelR.onFinished = delegate
        {
            bHitModePanelMoving = false;
            updateButtonSongTypeName(m_selectHitModeCurrentIndex);
        };
        
        RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        songSys.SetHitMode(m_selectHitModeCurrentIndex + 1);
    }

    public void selectHitModeLeftButtonOnClick(GameObject obj)
    {
        if (m_selectHitModeCurrentIndex <= 0)
            return;
        if (bHitModePanelMoving == true )
            return;
        
        // Mirrors the right-arrow handler: the mode switches and the system is told at once, and
        // the name label updates after the spring.
        SetSelectHitMode(m_selectHitModeCurrentIndex - 1);
        
        UIGrid hitModeGrid = m_hitModeGrid.GetComponent<UIGrid>();
        if (hitModeGrid == null)
            return;

        Vector3 hitModeGridPos = m_hitModeScrollView.transform.localPosition + new Vector3(hitModeGrid.cellWidth, 0.0f, 0.0f);
        SpringPanel panelL = SpringPanel.Begin(m_hitModeScrollView.gameObject, hitModeGridPos, 15f);
        bHitModePanelMoving = true;
       
        upateSceleHitModeButtonSprite();

        panelL.onFinished = delegate
        {
            bHitModePanelMoving = false;
            updateButtonSongTypeName(m_selectHitModeCurrentIndex);
        };

		RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
		songSys.SetHitMode(m_selectHitModeCurrentIndex + 1);
	}

    private void initSelectSongGrid()
    {

    }

    private void ClearSongSelectScrollView(GameObject scrollView)
    {
        UIGrid grid = scrollView.GetComponentInChildren<UIGrid>();
        if (grid == null)
            return;

        // Walks children from last to first because each detached child leaves the grid and lowers
        // childCount; detaching before DestroyImmediate takes it out of the grid at once.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject childObj = grid.transform.GetChild(i).gameObject;
            childObj.transform.parent = null;
            GameObject.DestroyImmediate(childObj);
        }
    }

    //初始化场景选择
    public void initSceneSelectGrid()
    {
        // Without a prefab nothing is built and m_sceneList stays empty, so SelectScene then finds
        // no entry.
        if (m_sceneSelectPrefab == null)
            return;
			
		// The first cell is the random choice with scene ID 0; its icon loads asynchronously.
		GameObject newObj = NGUITools.AddChild(m_sceneGrid, m_sceneSelectPrefab);
        SceneSelectCtrl radomSSC = newObj.GetComponent<SceneSelectCtrl>();
        if (radomSSC)
        {
            radomSSC.nSceneID = 0;
            radomSSC.m_sceneName.text = "随机";
            CGameRoot.GetGameSystem<CResourceSys>().LoadIcon(EIconPoolType.RoomSelectSong, CResPathMgr.GetSceneIconPath("Random"),
                delegate(Texture2D tex)
                {
                    // The texture arrives later, so the assignment is skipped once this.Destroyed
                    // is set.
                    if (!this.Destroyed)
                        radomSSC.m_sceneTexture.mainTexture = tex;
                });
        }
        m_sceneList.Add(newObj);

        RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        if (songSys != null)
        {
			CRoomSelectSceneRes curSceneInfo = songSys.GameInfo.ResScene;   
			for (int nIndex = 0; nIndex < songSys.m_sceneList.Count; ++nIndex)
            {
                CRoomSelectSceneRes sceneCofig = songSys.m_sceneList[nIndex];	
                GameObject tmpObj = NGUITools.AddChild(m_sceneGrid, m_sceneSelectPrefab);
                SceneSelectCtrl ssc = tmpObj.GetComponent<SceneSelectCtrl>();
                if (ssc)
                {
                    ssc.nSceneID = sceneCofig.ID;
                    ssc.m_sceneName.text = sceneCofig.SceneName;
                    CGameRoot.GetGameSystem<CResourceSys>().LoadIcon(EIconPoolType.RoomSelectSong, CResPathMgr.GetSceneIconPath(sceneCofig.FileName),
                        delegate(Texture2D tex)
                        {
                            if (!this.Destroyed)
                                ssc.m_sceneTexture.mainTexture = tex;
                        });
                    Debug.Log(sceneCofig.FileName);
                }

                m_sceneList.Add(tmpObj);

                // The current scene's cell is preselected only when GameInfo is not in
                // random-scene mode. nIndex + 1 skips the random cell, so the system's scene at
                // index 2 becomes cell 3.
                if(songSys.GameInfo.mIsRandomScene == false &&
						curSceneInfo != null && curSceneInfo.ID == sceneCofig.ID)
                {
                    m_selectSceneCurrentIndex = nIndex + 1;
                }
            }
        }
        else
        {
            // With no system available, m_numOfScene plain cells are created without any
            // controller data.
            for (int nIndex = 0; nIndex < m_numOfScene; nIndex++)
            {
                GameObject tmpObj = NGUITools.AddChild(m_sceneGrid, m_sceneSelectPrefab);
                m_sceneList.Add(tmpObj);
            }
        }
        UIGrid grid = m_sceneGrid.GetComponent<UIGrid>();
        // Reposition lays out the new children before the scroll view is moved relative to them.
        grid.Reposition();

        if (m_selectSceneCurrentIndex > 0)
        {
            UIGrid sceneGrid = m_sceneGrid.GetComponent<UIGrid>();
            if (sceneGrid == null)
                return;

            // Shifts by the whole index in one spring: index 3 with width 262 moves the view 786
            // left. Strength 30 makes it quicker than an arrow click.
            Vector3 sceneGridPos = m_sceneSelectScrollView.transform.localPosition + new Vector3(-sceneGrid.cellWidth*m_selectSceneCurrentIndex, 0.0f, 0.0f);

            SpringPanel panelR = SpringPanel.Begin(m_sceneSelectScrollView.gameObject, sceneGridPos, 30f);
            upateSceleSceneButtonSprite();//场景刷新按键图片
            
            panelR.onFinished = delegate
            {
                SelectScene(m_selectSceneCurrentIndex);//选中场景
            };
        }
        else
        {
            // At index 0 the view is already in place, so the scene is selected straight away.
            SelectScene(m_selectSceneCurrentIndex);//选中场景
        }
    }
    //场景刷新按键比配图片
    private void upateSceleSceneButtonSprite()
    {
        // The left arrow is bright and turned 180 degrees when a previous cell exists, and dark at
        // 0 otherwise. The right arrow is bright at 0 while a next cell exists, and dark at 180 at
        // the end. With five scenes at index 4, left is bright and right is dark.
        if (m_numOfScene > 1 && m_selectSceneCurrentIndex != 0)
        {
            m_selectSceneLeftSprite.spriteName = "arrow_bright";
            Vector3 vSceneL = new Vector3(0, 0, 180);
            m_selectSceneLeftTran.localEulerAngles = vSceneL;
        }
        else
        {
            m_selectSceneLeftSprite.spriteName = "arrow_dark";
            Vector3 vSceneL = new Vector3(0, 0, 0);
            m_selectSceneLeftTran.localEulerAngles = vSceneL;
        }
 
        if (m_selectSceneCurrentIndex + 1 < m_numOfScene)
        {
            m_selectSceneRightSprite.spriteName = "arrow_bright";
            Vector3 vSceneR = new Vector3(0, 0, 0);
            m_selectSceneRightTran.localEulerAngles = vSceneR;
        }
        else
        {
            m_selectSceneRightSprite.spriteName = "arrow_dark";
            Vector3 vSceneR = new Vector3(0, 0, 180);
            m_selectSceneRightTran.localEulerAngles = vSceneR;
        }
    }
    //难度刷新按键比配图片
    private void upateSceleHitModeButtonSprite()
    {
        // Applies the same rule to the two play-mode cells: index 0 dims the left arrow and index
        // 1 dims the right.
        if (m_numOfHitMode > 1 && m_selectHitModeCurrentIndex != 0)
        {
            m_selectHitModeLeftSprite.spriteName = "arrow_bright";
             Vector3 vHitModeL = new Vector3(0, 0, 180);
            m_hitModeLeftButtonTran.localEulerAngles = vHitModeL;
        }
        else
        {
            m_selectHitModeLeftSprite.spriteName = "arrow_dark";
            Vector3 vHitModeL = new Vector3(0, 0, 0);
            m_hitModeLeftButtonTran.localEulerAngles = vHitModeL;
        }

        if (m_selectHitModeCurrentIndex + 1 < m_numOfHitMode)
        {
            m_selectHitModeRightSprite.spriteName = "arrow_bright";
            Vector3 vHitModeR = new Vector3(0, 0, 0);
            m_hitModeRightButtonTran.localEulerAngles = vHitModeR;
        }
        else
        {
            m_selectHitModeRightSprite.spriteName = "arrow_dark";
            Vector3 vHitModeR = new Vector3(0, 0, 180);
            m_hitModeRightButtonTran.localEulerAngles = vHitModeR;
        }
    }
    //初始化游戏难度选择容器
    public void initHitModeGrid()
    {
        // Creates two cells. The first keeps the prefab's look, and the second is restyled as the
        // lingwumoshi mode, matching sprite_lingwu at index 1.
        GameObject newObj = NGUITools.AddChild(m_hitModeGrid, m_hiModeSelectPrefab);

        m_songTypeList.Add(newObj);

        newObj = NGUITools.AddChild(m_hitModeGrid, m_hiModeSelectPrefab);
        m_songTypeList.Add(newObj);

        HitModelCtrl cubeCrtl = newObj.GetComponent<HitModelCtrl>();
        if (cubeCrtl != null)
        {
            cubeCrtl.m_bgSprite.spriteName = "lingwumoshi";
            cubeCrtl.m_songModeName.text = "领舞模式";
        }
        
        UIGrid grid = m_hitModeGrid.GetComponent<UIGrid>();
        grid.Reposition();

        // Restores the mode from GameInfo and springs to its cell, as initSceneSelectGrid does for
        // scenes.
        SetSelectHitMode((int)CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo.HitMode -1);
        
        if (m_selectHitModeCurrentIndex > 0)
        {
            UIGrid hitModeGrid = m_hitModeGrid.GetComponent<UIGrid>();
            if (hitModeGrid == null)
                return;

            Vector3 hitModeGridPos = m_hitModeScrollView.transform.localPosition + new Vector3(-hitModeGrid.cellWidth * m_selectHitModeCurrentIndex, 0.0f, 0.0f);

            SpringPanel panelR = SpringPanel.Begin(m_hitModeScrollView.gameObject, hitModeGridPos, 30f);
            upateSceleHitModeButtonSprite();
            panelR.onFinished = delegate
            {
                updateButtonSongTypeName(m_selectHitModeCurrentIndex);
            };
        }
        else
        {
            updateButtonSongTypeName(m_selectHitModeCurrentIndex);
        }
    }
    
    void Update()
    {
    }

    public void UpdateSelectSongName(Song song)
    {
        // A null song stands for the random choice and shows the random label; otherwise the name
        // goes through CUtility.FormatPlayerName with 8.
        if (song == null)
            m_songName.text = "随机";
        else
            m_songName.text = CUtility.FormatPlayerName(song.songName, 8);
    }

    private void updateButtonSongTypeName(int index)
    {
        // Only the upper bound is checked, so callers must pass a non-negative index. The label
        // copies the chosen cell's mode name text.
        if (index >= m_songTypeList.Count)
            return;

        GameObject obj = m_songTypeList[index];
        if (obj == null)
            return;
     
        HitModelCtrl cubeCtrl = obj.GetComponent<HitModelCtrl>();
        if (cubeCtrl == null)
            return;
        m_songModelName.text = cubeCtrl.m_songModeName.text;
    }

    private void SelectScene(int index)
    {
        // Index 0 sends scene ID 0, so the system gets the random choice through the same call as
        // a real scene.
        if (index >= m_sceneList.Count)
            return;

        GameObject obj = m_sceneList[index];
        if (obj == null)
            return;

        SceneSelectCtrl ssc = obj.GetComponent<SceneSelectCtrl>();
        if (ssc == null)
            return;

        m_sceneName.text = ssc.m_sceneName.text;
        CGameRoot.GetGameSystem<RoomSelectSongSys>().SetSceneID(ssc.nSceneID);
    }
}
