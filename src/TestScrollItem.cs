/*
 * Component on each item of the test scroll list: TestScrollView fills its three labels, and Start
 * wires two buttons, the first logging the item's data index and the second also deleting the
 * item.
 */
using UnityEngine;

//这个脚本是ScrollView里的单个Item的组件
//功能：展示文字（TestScrolView的数据）, 还有测试Item上的按钮输入事件.
public class TestScrollItem : MonoBehaviour
{
    public UILabel m_TestLabel; //显示TestScrollView的数据
    public UILabel m_TestLblIdx;//显示item在ScrollView里的逻辑数据索引
    public UILabel m_TestItemIdx; //显示item在ScrollView里的逻辑编号
    public UIEventListener m_Btn0;
    public UIEventListener m_Btn1;

    // Use this for initialization
    void Start()
    {
        m_Btn0.onClick = TestBtnClick0;
        m_Btn1.onClick = TestBtnClick1;
    }

    void TestBtnClick0(GameObject go)
    {
        Debug.Log(go.name + "click");
        // The index comes from an InfiniteItemBehavior on the same GameObject; if that component
        // is absent, GetComponent returns null and this line throws.
        int idx = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        Debug.Log("click idx " + idx);
    }

    void TestBtnClick1(GameObject go)
    { 
        int idx = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        Debug.Log("click idx " + idx);
        this.gameObject.GetComponent<InfiniteItemBehavior>().DeleteItem();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
