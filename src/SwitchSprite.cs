/*
 * Cycles a sprite through a list of sprite names. Awake shows the first name, and each Switch
 * advances one step with wraparound, then resizes the sprite pixel-perfect.
 */
using UnityEngine;

public class SwitchSprite : MonoBehaviour
{
    public UISprite target;

    public string[] sprites;

    private int currentIndex = 0;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        if (sprites == null)
            return;

        if (sprites.Length == 0)
            return;

        target.spriteName = sprites[0];
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Switch()
    {
        if (sprites == null)
        {
            return;
        }
        if (sprites.Length == 0)
        {
            return;
        }
        // With three names, index 2 wraps back to 0.
        currentIndex = (currentIndex + 1) % sprites.Length;
        target.spriteName = sprites[currentIndex];
        target.MakePixelPerfect();
    }
}
