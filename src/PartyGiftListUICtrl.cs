/*
 * Builds a list of card items from a prefab and wires them as an accordion. AddItem instantiates a
 * card under this object and records its controller. Initial then positions the list, lays out the
 * grid and hooks the clicks of every card recorded so far. Cards added after Initial get no click
 * handlers. Clicking an Operable card unfolds it and folds the rest, and a card's action button
 * passes its mActionId to OnItemOper when a handler is set.
 */
using System.Collections.Generic;
using UnityEngine;

// 小卡片元素
public class PartyGiftListUICtrl : MonoBehaviour
{
    public GameObject mItemPrefab;
    public UIGrid mGrid;
    public List<PartyListItemUICtrl> mItems = new List<PartyListItemUICtrl>();

    public DPartyItemOper OnItemOper;

    public void FoldAll()
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            mItems[i].Fold();
        }
    }

    public PartyListItemUICtrl AddItem()
    {
        // The card's scale is reset to 1 after parenting so it keeps its prefab size under this
        // transform.
        GameObject go = (GameObject)Object.Instantiate(mItemPrefab);
        go.transform.parent = this.transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);

        PartyListItemUICtrl ctrl = go.GetComponent<PartyListItemUICtrl>();
        mItems.Add(ctrl);
        return ctrl;
    }

    public void Initial()
    {
        Vector3 vPos = gameObject.transform.localPosition;
        // Puts the list 70 units in from the left screen edge. For a 1280-wide screen, x = -640 +
        // 70 = -570.
        vPos.x = -Screen.width / 2 + 70;
        transform.localPosition = vPos;

        mGrid.Reposition();
        for (int i = 0; i < mItems.Count; i++)
        {
            // idx gives each click handler its own copy of the index; capturing i directly would
            // leave every handler with the loop's final value.
            int idx = i;
            mItems[i].Fold();
            mItems[i].mFoldEventListener.onClick = (GameObject go) =>
            {
                if (mItems[idx].Operable)
                {
                    for (int j = 0; j < mItems.Count; j++)
                    {
                        if (idx == j)
                        {
                            mItems[j].UnFold();
                        }
                        else
                        {
                            mItems[j].Fold();
                        }
                    }
                }
            };

            mItems[i].mDoBtnListener.onClick = (GameObject go) =>
            {
                if (OnItemOper != null)
                {
                    OnItemOper(mItems[idx].mActionId);
                }
            };
        }
    }
}
