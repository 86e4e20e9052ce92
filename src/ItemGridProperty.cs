/*
 * Places a copy of prefab under this grid object on Awake and tells the copy's MaterialPrefabCtrl
 * which grid type it belongs to, so that clicks on it report that type.
 */
using UnityEngine;
using ResTable;

public class ItemGridProperty : CBaseUICtrl
{
    public enum GRID_TYPE
    {
        GT_NONE,
        GT_UP_LEVEL_ARMOR_GRID, // 升级界面神装选中格子
        GT_UP_LEVEL_MATERIAL_GRID, // 升级界面材料选中格子
        GT_ADVANCE_ARMOR_GRID, // 需要进阶的神装
        GT_ADVANCE_STEP_GRID, // 进阶步骤模版
    }
	
    public GameObject prefab = null;
    // 1 代表升级界面神装选中格子
    // 2 代表升级界面材料选中格子
    // 3 代表需要进阶的神装
    // 4 代表进阶步骤格子
    public GRID_TYPE m_type = GRID_TYPE.GT_UP_LEVEL_ARMOR_GRID;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void Awake()
    {
        // The grid type is passed before the widget check, so it is set even when the copy has no
        // UIWidget; the scale is copied and the widget is anchored with zero offsets only when a
        // widget exists.
        GameObject go = NGUITools.AddChild(this.gameObject, prefab);
        UIWidget widget = go.GetComponent<UIWidget>();
        MaterialPrefabCtrl materialCtrl = go.GetComponent<MaterialPrefabCtrl>();
        if( materialCtrl )
        {
            materialCtrl.setGridType(m_type);
        }

        if (widget == null)
        {
            Debug.LogWarning("Widget no found.");
            return;
        }
        go.transform.localScale = this.gameObject.transform.localScale;
        widget.SetAnchor(this.gameObject, 0, 0, 0, 0);
    }
}
