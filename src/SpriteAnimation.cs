using UnityEngine;

public class SpriteAnimation : MonoBehaviour {

    /// <summary>
    /// Make sure each render have unique material instance.
    /// </summary>
    public int uvAnimationTileX = 24; 	//Here you can place the number of columns of your sheet. 
    public int uvAnimationTileY = 1; 	//Here you can place the number of rows of your sheet.
    public float framesPerSecond = 10f; //Here you can place the speed of your animation.

    /// <summary>
    /// The tile index wraps over columns times rows, e.g. 24x1 at 10 fps: at 3 s the index is 30 %
    /// 24 = 6, so the x offset is 6/24.
    /// </summary>
    void Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        index = index % (uvAnimationTileX * uvAnimationTileY);

        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

        float v = index % uvAnimationTileX;
        float u = index / uvAnimationTileX;

        Vector2 offset = new Vector2((v * size.x), 1.0f - size.y - (u * size.y));
        // Renderer.material gives this renderer its own material copy, so objects do not animate
        // each other.
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
    }
}
