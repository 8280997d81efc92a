using UnityEngine;

/// <summary>
/// Full-screen sprite fader. In darkens it and then turns to InEnd, Out clears it, Pausa dims it at
/// once. With textOn its text shows while it fades in.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    public enum FadeState { In, InEnd, Out, Pausa }

    public FadeState fadeState = FadeState.Out;
    public bool textOn;
    public float fadeSpeed = 1f;
    public float pauseAlpha = 0.5f;
    public SpriteRenderer sprite;
    public Renderer text;

    void Update()
    {
        Color col = sprite.material.color;
        if (fadeState == FadeState.In)
        {
            col.a = Mathf.Min(1f, col.a + fadeSpeed * Time.deltaTime);
            if (col.a >= 1f)
                fadeState = FadeState.InEnd;
        }
        else if (fadeState == FadeState.Out)
            col.a = Mathf.Max(0f, col.a - fadeSpeed * Time.deltaTime);
        else if (fadeState == FadeState.Pausa)
            col.a = pauseAlpha;
        sprite.material.color = col;
        sprite.enabled = col.a > 0f;
        if (text)
            text.enabled = textOn && (fadeState == FadeState.In || fadeState == FadeState.InEnd);
    }
}
