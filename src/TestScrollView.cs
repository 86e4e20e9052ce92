/*
 * Shows how to drive an InfiniteListPopulator: the list is given only a count and the TestItem
 * fill callback, and it asks TestItem to fill each item by data index, so m_Data must stay in step
 * with the counts passed to BindDataSource and AddItemData.
 */
using UnityEngine;
using System.Collections.Generic;

//测试如何使用ScrollView
public class TestScrollView : MonoBehaviour
{
    public InfiniteListPopulator m_InfinitList;
    public UIEventListener m_AddNewDataBtn;

    List<string> m_Data = new List<string>(); 

    // Use this for initialization
    void Start()
    {
        //从1000个数据开始
        m_Data.Clear();
        for (int i = 0, imax = 1000; i < imax; ++i)
        {
            string str = "song " + i;
            m_Data.Add(str);
        }

        ////无限制列表
        m_InfinitList.BindDataSource(m_Data.Count, TestItem);
        m_InfinitList._ProcessDeleteItem = deleteItem;

        m_AddNewDataBtn.onClick = AddNewData;
    }

    void deleteItem(int curClickItemDataIndex)
    {
        // Removing an entry shifts every later index down by one.
        m_Data.RemoveAt(curClickItemDataIndex);
    }

    void AddNewData(GameObject go)
    {
        // Reverse, two appends and reverse again put two new entries at the front, newest first:
        // [a,b,c] becomes [song4,song3,a,b,c].
        m_Data.Reverse();
        string str = "song" + m_Data.Count;
        m_Data.Add(str);

        str = "song" + m_Data.Count;
        m_Data.Add(str);

        m_Data.Reverse();


        // Passes the new total, two more than before.
        m_InfinitList.AddItemData(m_Data.Count);
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 最重要的函数：为每一个item填充数据
    // * 第二个参数idx是每个item的逻辑索引, 用来在这个函数中获取、填充对应的ScrollView数据.
    // * 第一个参数t，用t.GetComponent<>()来设置UI组件.
    void TestItem(Transform t, int idx)
    {
        //每个item数据只是一个字符串,赋值给UITest
        t.GetComponent<TestScrollItem>().m_TestLabel.text = m_Data[idx];

        t.GetComponent<TestScrollItem>().m_TestLblIdx.text = "data idx=" +t.GetComponent<InfiniteItemBehavior>().itemDataIndex.ToString();
        t.GetComponent<TestScrollItem>().m_TestItemIdx.text ="no:"+ t.GetComponent<InfiniteItemBehavior>().itemNumber.ToString();
    }
}
