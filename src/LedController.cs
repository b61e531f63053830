/*
 * Blinks an LED texture by switching the y offset of _MainTex between the current state's offset
 * and noneOffset every 1.5 seconds. Initialize only picks that offset and plays an audience sound
 * for spares and strikes, and Update applies it.
 */
using UnityEngine;

public class LedController : MonoBehaviour {

    public Material mat;
    public float strikeOffset, spareOffset, normalOffset, noneOffset;
    public float currentOffset;
    public GameObject _GoStrikePopup;
    private float timer = 0;
    private Vector2 textureOffset;
    private bool isOnflag = false;

    public ScreenManager subScreenManager;
    void Start ()
    {
        if (mat == null)
            mat = this.gameObject.GetComponent<Renderer>().sharedMaterial;
        Initialize(FrameState.Normal);
    }

    void Update ()
    {
        timer += Time.deltaTime;
        if (timer > 1.5f)
        {
            isOnflag = isOnflag ? false : true; 
            timer = 0;
            textureOffset = mat.GetTextureOffset("_MainTex");
            textureOffset.y = isOnflag ? currentOffset : noneOffset;
            mat.SetTextureOffset("_MainTex", textureOffset);
        }
    }

    /// <summary>
    /// A new state shows only at the next toggle that turns the LED on, up to about 3 seconds
    /// later; unlisted states leave currentOffset unchanged.
    /// </summary>
    public void Initialize(FrameState state)
    {
        switch (state)
        {
            case FrameState.None:
                currentOffset = noneOffset;
                break;
            case FrameState.Normal:
                currentOffset = normalOffset;
                break;
            case FrameState.Spare:
                currentOffset = spareOffset;
                SoundManager.instance.AudienceEffectSound(FrameState.Spare);
                break;
            case FrameState.Strike:
                currentOffset = strikeOffset;
                SoundManager.instance.AudienceEffectSound(FrameState.Strike);
                break;
        }
    }
}
