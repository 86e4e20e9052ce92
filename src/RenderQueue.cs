/*
 * At start, this walks every descendant of this object and raises each one's material render queue
 * by num.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour {
    //开始序队
    public int num = 15;

	// Use this for initialization
	void Start () {
        EnumRender(gameObject);
	}

    void EnumRender(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Renderer render = go.transform.GetChild(i).GetComponent<Renderer>();
            if (render != null)
            {
                //改变队序
                render.material.renderQueue += num;
            }
            // Depth-first recursion; only descendants are changed, never this object's own
            // renderer.
            EnumRender(go.transform.GetChild(i).gameObject);
        }
    }
}
