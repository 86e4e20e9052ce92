using System.Collections;
using UnityEngine;

public class DelayToOpenAndCloseObj : MonoBehaviour {
    public float[] delayTime;

    public float[] lastTime;

    private IEnumerator Start()
    {
        // lastTime needs at least as many entries as delayTime; pair i waits delayTime[i], shows
        // the children, then hides them lastTime[i] seconds later; the object itself is hidden
        // only after the last pair, since hiding it ends this coroutine.
        for (int i = 0; i < delayTime.Length; ++i)
        {
            yield return new WaitForSeconds(delayTime[i]);
            Transform[] trans = gameObject.GetComponentsInChildren<Transform>(true);

            foreach (Transform t in trans)
            {
                t.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(lastTime[i]);
            Transform[] trans01 = gameObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in trans01)
            {
                if (t == transform && i < delayTime.Length - 1) continue;
                t.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        
    }
}
