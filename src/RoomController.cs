/*
 * Controls a room's sprite and children. A room is either current or not, and either present or
 * past. SetCurrent tints the room and its children white when current; otherwise it fades them by
 * layer relative to CameraController. Child colliders are enabled only in the current room, and
 * SetChildren keeps past/present children active only when they match the camera's time flag.
 * SwitchTime swaps the room sprite and re-runs SetChildren.
 */
using UnityEngine;

public class RoomController : MonoBehaviour
{
    [SerializeField] private bool current;

    public bool Current
    {
        get { return current; }
        private set { current = value; }
    }

    [SerializeField] private Sprite presentSprite;
    [SerializeField] private Sprite pastSprite;
    [SerializeField] public int roomNumber;
    public int layer;
    public int level;
    
    SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (spriteRenderer)
        {
            // Applies the serialized current flag once the renderer is known.
            SetCurrent(current);
            return;
        }
        
        print("Missing sprite renderer " + transform.name);
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCurrent(bool state)
    {
        current = state;
        spriteRenderer.color = current ? Color.white : DeactivateColor();
        SetChildren();
    }

    void SetChildren()
    {
        foreach (Transform child in transform)
        {
            
            if (child.GetComponent<SpriteRenderer>())
            {
                child.GetComponent<SpriteRenderer>().color = current ? Color.white : DeactivateColor();
                
            }

            BoxCollider2D collider = child.GetComponent<BoxCollider2D>();
            PastPresentController pastPresentController = child.GetComponent<PastPresentController>();
            DialogueTrigger dialogueTrigger = child.GetComponent<DialogueTrigger>();
            
            if (collider)
            {
                // Colliders stay off outside the current room, so its doors, items and ladders
                // cannot trigger.
                collider.enabled = (current);
                
            }

            if (pastPresentController)
            {
                // With the camera in the present, a child whose isPresent is false is hidden.
                child.gameObject.SetActive(pastPresentController.isPresent == CameraController.Instance.present);
                if (child.gameObject.activeSelf && dialogueTrigger)
                {
                    dialogueTrigger.ToggleEnable();
                }
            }
        }
    }

    Color DeactivateColor()
    {
        int currentLayer = CameraController.Instance.layer;
        // Rooms below the camera's layer stay half visible and the others nearly vanish: with
        // current layer 2, layer 1 gives alpha .5 and layer 2 or 3 gives .1.
        return new Color(1, 1, 1, layer < currentLayer ? .5f : .1f);
    }

    public void SwitchTime(bool isPresent)
    {
        spriteRenderer.sprite = isPresent ? presentSprite : pastSprite;
        SetChildren();
    }
}
