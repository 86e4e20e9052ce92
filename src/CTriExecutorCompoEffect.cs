/*
 * Shows exactly one object from EffectArray when triggered and hides the rest. The index comes
 * from the first element of the event's second parameter, which must be an int array; an index
 * outside the array hides every entry.
 */
using UnityEngine;

[AddComponentMenu("Trigger/SetCompoEffect")]
public class CTriExecutorCompoEffect : CTriExecutor
{
    public GameObject[] EffectArray;

    protected override void OnTrigger(CTriggerEvent triEvt)
    {
        object param2 = triEvt.GetParam2();
        int[] comboEffectParams = (int[])param2;

        for (int i = 0; i < EffectArray.Length; ++i)
        {
            if(comboEffectParams[0] == i)
                EffectArray[i].SetActive(true);
            else
                EffectArray[i].SetActive(false);
        }
    }
}
