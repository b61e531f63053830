/*
 * Tints a legacy GUITexture or GUIText once at start, then pulses its alpha back and forth between
 * two limits while the parent's GUIItemsManager reports Settled. One of the Init overloads sets
 * the speed, the alpha range and the item kind, and enables the component. Update then moves alpha
 * toward targetAlpha and flips the target each time it reaches an end.
 */
using UnityEngine;
/// <summary>
/// Fades UI(Texture or Text) based on requirement and give call back events with current alpha value
/// </summary>
public class UIFade : MonoBehaviour
{
    /// <summary>
    /// Read from the parent in Start, so the object must sit under a parent that carries a
    /// GUIItemsManager before Update runs.
    /// </summary>
    private GUIItemsManager manager;
    public enum Type
    {
        Internal,
        External
    }

    public enum ColorType
    {
        None,
        Red,
        Blue,
        Manual
    }
    
    public enum ItemType
    {
        TextureType,
        TextType
    }

    public Type type;
    public ColorType colorType;
    public ItemType _itemtype;
    public Color customColor;
    public float animSpeed;
    /// <summary>
    /// Alpha change per second used by MoveTowards; with 2 and a 0 to 1 range, each fade direction
    /// takes half a second.
    /// </summary>
    private float _speed;
    private float minAlpha, maxAlpha;
    private float targetAlpha;

	// Use this for initialization
	void Start ()
    {
        manager = transform.parent.GetComponent<GUIItemsManager>();

        switch (_itemtype)
        {
            case ItemType.TextureType:
                switch (colorType)
                {
                    case ColorType.None:
                        break;
                    case ColorType.Red:
                        GetComponent<GUITexture>().color = Color.red;
                        break;
                    case ColorType.Blue:
                        GetComponent<GUITexture>().color = Color.blue;
                        break;
                    case ColorType.Manual:
                        // Manual on a texture uses this fixed color, while Manual on text uses
                        // customColor.
                        GetComponent<GUITexture>().color = new Color(255f / 256, 90f / 256, 0f, 1);
                        break;
                    default:
                        break;
                }
                break;
            case ItemType.TextType:
                switch (colorType)
                {
                    case ColorType.None:
                        break;
                    case ColorType.Red:
                        GetComponent<GUIText>().color = Color.red;
                        break;
                    case ColorType.Blue:
                        GetComponent<GUIText>().color = Color.blue;
                        break;
                    case ColorType.Manual:
                        GetComponent<GUIText>().color = customColor;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
       
        switch (type)
        {
            case Type.External:
                break;
            case Type.Internal:
                break;
        }
    }

    void Update()
    {
        // Outside the Settled state the alpha stays where it is, so the pulse pauses rather than
        // resets.
        if (manager.State == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            switch (_itemtype)
            {
                // Texture Type
                case ItemType.TextureType:
                    // change target Alpha
                    if (Mathf.Approximately(GetComponent<GUITexture>().color.a, minAlpha))
                    {
                        // MoveTowards lands exactly on its target, so these checks catch each end
                        // and reverse direction; an alpha between the limits keeps heading to the
                        // current target.
                        targetAlpha = maxAlpha;
                    }
                    else if (Mathf.Approximately(GetComponent<GUITexture>().color.a, maxAlpha))
                    {
                        targetAlpha = minAlpha;
                    }
                    GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r, GetComponent<GUITexture>().color.g, GetComponent<GUITexture>().color.b, Mathf.MoveTowards(GetComponent<GUITexture>().color.a, targetAlpha, _speed * Time.deltaTime));
                    break;

                // Text type
                case ItemType.TextType:
                    // Text moves first and checks afterwards, the reverse of the texture order;
                    // either way the direction reverses at each end.
                    GetComponent<GUIText>().color = new Color(GetComponent<GUIText>().color.r, GetComponent<GUIText>().color.g, GetComponent<GUIText>().color.b, Mathf.MoveTowards(GetComponent<GUIText>().color.a, targetAlpha, _speed * Time.deltaTime));

                    // change target Alpha
                    if (Mathf.Approximately(GetComponent<GUIText>().color.a, minAlpha))
                    {
                        targetAlpha = maxAlpha;
                    }
                    else if (Mathf.Approximately(GetComponent<GUIText>().color.a, maxAlpha))
                    {
                        targetAlpha = minAlpha;
                    }
                    break;
                default:
                    break;
            }           
        }
    }

    /// <summary>
    /// Setting enabled lets Update run, and _itemtype decides which component it animates.
    /// </summary>
    public void Init(float speed, float min, float max, ItemType itemType)
    {
        _speed = speed;
        minAlpha = min;
        maxAlpha = max;
        // Starting toward maxAlpha makes the first fade go up, e.g. from 0 to 0.8 with min 0 and
        // max 0.8.
        targetAlpha = maxAlpha;
        enabled = true; // enabling script
        _itemtype = itemType;
    }

    public void Init(float speed, ItemType itemType, Color _color)
    {
        _speed = speed;
        // customColor is applied only in Start, and only for text items set to Manual, so it takes
        // effect only when this overload runs before Start.
        customColor = _color;
        minAlpha = 0;
        maxAlpha = 1;
        targetAlpha = maxAlpha;
        enabled = true; // enabling script
        _itemtype = itemType;
    }

    /// <summary>
    /// A full 0 to 1 pulse that leaves the tint unchanged.
    /// </summary>
    public void Init(float speed, ItemType itemType)
    {
        _speed = speed;
        minAlpha = 0f;
        maxAlpha = 1f;
        targetAlpha = maxAlpha;
        enabled = true; // enabling script
        _itemtype = itemType;
    }
}
