/*
 * Shows a randomly chosen serialized background texture at start, rebuilding the sprite and sizing
 * it pixel-perfect.
 */
using UnityEngine;

public class FishGameBgMgr : MonoBehaviour {
    public tk2dSprite bgSprite ;
    public tk2dSpriteFromTexture tkTexture;
    [SerializeField]
    private Texture2D[] bg;

    void Start () {
        tkTexture.texture = bg[Random.Range(0,bg.Length)];
        tkTexture.ForceBuild();
        bgSprite.Build();
        bgSprite.MakePixelPerfect();
    }
}
