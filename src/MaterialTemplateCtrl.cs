/*
 * Creates a material slot from prefab under this object on Awake, anchors it, sets its grid type,
 * and shows or hides its plus icon. updateStepArrows sets the arrow between advance steps, and
 * getMaterialPrefabCtrl gives callers the slot's controller, or null before Awake has created the
 * copy.
 */
using UnityEngine;

// 升级界面要选择材料需要使用
public class MaterialTemplateCtrl : MonoBehaviour 
{
    public GameObject prefab = null;
    public UISprite m_stepArrows = null;
    private GameObject m_prefabInstance = null;
    public enum SHOW_ADD_ICON
    {
        SAI_NO = 0,
        SAI_YES, //加号
    }
    public enum ADVANCE_STEP
    {
        AS_START = 0,
        AS_MIDDLE,
        AS_END,        
    }

    public ADVANCE_STEP m_advanceStep = ADVANCE_STEP.AS_START;
    // 1 代表升级界面神装选中格子
    // 2 代表升级界面材料选中格子
    // 3 代表需要进阶的神装
    // 4 代表进阶步骤格子
    public ItemGridProperty.GRID_TYPE m_type = ItemGridProperty.GRID_TYPE.GT_ADVANCE_STEP_GRID;
    public SHOW_ADD_ICON m_showAddIcon = SHOW_ADD_ICON.SAI_YES;
    // Use this for initialization
    void Start()
    {

    }
    void Awake()
    {
        m_prefabInstance = NGUITools.AddChild(this.gameObject, prefab);
        UIWidget widget = m_prefabInstance.GetComponent<UIWidget>();
        // Without a UIWidget, Awake stops here, so the grid type and the plus icon are not set
        // either.
        if (widget == null)
        {
            Debug.LogWarning("Widget no found.");
            return;
        }
        widget.SetAnchor(this.gameObject, 0, 0, 0, 0);

        MaterialPrefabCtrl materialCtrl = PrefabHelper.Find<MaterialPrefabCtrl>(m_prefabInstance);
        if( materialCtrl )
        {
            materialCtrl.setGridType(m_type);
        }
        showAddIcon(m_prefabInstance);
    }

    public void updateStepArrows( ADVANCE_STEP step )
    {
        if (step == ADVANCE_STEP.AS_START)
        {
            m_stepArrows.spriteName = "arrow_yellow";
        }
        else if( step == ADVANCE_STEP.AS_MIDDLE )
        {
            m_stepArrows.spriteName = "arrow_green";
        }
        else
        {
            // The end step hides the arrow, and this method never shows it again, so a later start
            // or middle step only changes the sprite name.
            m_stepArrows.gameObject.SetActive(false);
        }
    }

    void showAddIcon( GameObject go )
    {
        if (go == null)
        {
            return;
        }
        MaterialPrefabCtrl materialCtrl = go.GetComponent<MaterialPrefabCtrl>();
        if (materialCtrl == null)
        {
            return;
        }
        // Only a MaterialPrefabCtrl on the copy's root object is used here; without one, the plus
        // icon is left as it is.
        materialCtrl.m_addIcon.SetActive(m_showAddIcon == SHOW_ADD_ICON.SAI_YES);
    }

    public MaterialPrefabCtrl getMaterialPrefabCtrl()
    {
        if (m_prefabInstance == null)
        {
            return null;
        }
        return m_prefabInstance.GetComponent<MaterialPrefabCtrl>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
