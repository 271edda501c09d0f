/*
 * Fades a UITexture. resetColor sets alpha to 0, sets the target to 1 and turns fading on or off.
 * While fading is on, each frame moves alpha 1.5 × deltaTime of the way toward the target.
 * resetAlphaColor sets the target to 0, so the texture fades out.
 */
using UnityEngine;

public class IslandTextScript : MonoBehaviour
{
    private UITexture texture;

    private float alpha_;
    private bool activo;
    private float alphaValor;

    // Use this for initialization
    void Start()
    {
        texture = gameObject.GetComponent<UITexture>();
    }

    public void resetColor(bool id)
    {
        alpha_ = 0f;
        alphaValor = 1f;
        if (texture) texture.alpha = alpha_;

        activo = id;
    }

    public void zeroAlpha()
    {
        if (texture) texture.alpha = 0f;
    }

    public void resetAlphaColor()
    {
        alphaValor = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (activo)
        {
            if (texture) texture.alpha = Mathf.Lerp(texture.color.a, alphaValor, 1.5f * Time.deltaTime);
        }
    }
}
