/*
 * Turns a fixed array of cards assigned in the scene into an accordion when Start runs. Each card
 * starts folded. Clicking an Operable card unfolds it and folds every other card. A card's action
 * button reports its mActionId through OnItemOper when a handler is set. FoldAll collapses every
 * card at once.
 */
using UnityEngine;

public class PartyListUICtrl : MonoBehaviour
{
    public PartyListItemUICtrl [] mItems;

    public DPartyItemOper OnItemOper;

    public void FoldAll()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i].Fold();
        }
    }

    protected virtual void Start()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            // idx is copied per iteration so each click handler refers to its own card rather than
            // the loop's final index.
            int idx = i;
            mItems[i].Fold();
            mItems[i].mFoldEventListener.onClick = (GameObject go) =>
            {
                if (mItems[idx].Operable)
                {
                    for (int j = 0; j < mItems.Length; j++)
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
