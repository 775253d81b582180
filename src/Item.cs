using UnityEngine;

/// <summary>
/// A pickable scene item whose sprite is copied into an inventory slot on pickup.
/// </summary>
public class Item : MonoBehaviour
{
    public SpriteRenderer spriteRenderer { get; private set; }

    public bool Present { get; private set; } = true;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (spriteRenderer)
        {
            // Matches the parent's sorting order so the item draws at the same depth as its room.
            spriteRenderer.sortingOrder = transform.parent.GetComponentInParent<SpriteRenderer>().sortingOrder;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
