/*
 * Game system whose enter step only logs, and whose enter coroutine waits 100 frames, yielding
 * once per frame, before logging that it finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSoundUI : CGameSystem
{
    public override bool SysEnter()
    {
        Debug.Log("CRhythmUI::SysEnter()");
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        int waitCnt = 100;
        while (waitCnt-- > 0)
        {
            Debug.Log("CRhythmUI::SysEnterCo waiting");
            yield return null;
        }
        Debug.Log("CRhythmUI::SysEnterCo Finish");
    }
}
