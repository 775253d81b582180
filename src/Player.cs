/*
 * Drives the player from input each frame, in this order: move, toggle time with X, then interact
 * with E. Trigger enter and exit events record the single collider touched most recently and show
 * a prompt sprite. E acts by that collider's tag: entering a door, picking up an item, talking to
 * an NPC, or allowing climbing. Room, time and inventory changes go through
 * CameraController.Instance.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private float speed = 5f;

    Rigidbody2D rb;
    BoxCollider2D boxCollider;
    Animator _animator;
    /// <summary>
    /// The prompt is the SpriteRenderer on the first child, so Start needs a child at index 0.
    /// </summary>
    SpriteRenderer interactable;

    public bool canClimb;

    public Collider2D collidingWith;

    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        interactable = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        ChangeTime();
        Interact();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Only the latest collider is kept; leaving any trigger clears it and hides the prompt,
        // even while still inside another.
        collidingWith = collider;
        print(collidingWith.tag);

        switch (collidingWith.tag)
        {
            case "Door":
                interactable.enabled = true;
                break;
            case "Item":
                interactable.enabled = true;
                break;
            case "NPC":
                interactable.enabled = true;
                break;
            case "Ladder":
                canClimb = true;
                print(canClimb);
                break;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        print("EXIT");
        interactable.enabled = false;
        canClimb = false;
        collidingWith = null;
    }

    void Move()
    {
        float horizontal = Input.GetAxis("Horizontal");
        _animator.SetFloat("direction", horizontal);
        float vertical = Input.GetAxis("Vertical");
        // Vertical input only moves the player on a ladder: off a ladder, vertical 1 yields 0
        // velocity.
        float climbingMultiplier = canClimb ? 1 : 0;

        // GetAxis is smoothed within -1..1, so each axis reaches at most 5 units per second.
        rb.velocity = new Vector2(horizontal * speed, vertical * speed * climbingMultiplier);
    }

    private void EnterDoor(DoorController door)
    {
        // The destination room comes from DoorController, which takes the RoomController above its
        // spawn point.
        transform.position = door.spawnPoint.transform.position;
        CameraController.Instance.SwitchRoom(door.LeadsTo.roomNumber);
        // Zeroing velocity stops the player from carrying momentum into the new room.
        rb.velocity = Vector2.zero;
    }

    void Interact()
    {
        if (!collidingWith)
        {
            return;
        }
        if(Input.GetKeyDown(KeyCode.E))
        {
            switch (collidingWith.tag)
            {
                case "Door":
                    DoorController door = collidingWith.GetComponent<DoorController>();
                    if(!door) break;
                    EnterDoor(door);
                    break;
                case "Item":
                    Item item = collidingWith.GetComponent<Item>();
                    if (item)
                    {
                        CameraController.Instance.AddToInventory(item);
                    }
                    item.gameObject.SetActive(false);

                    // Clearing the collider stops further E presses from acting on the hidden
                    // item.
                    collidingWith = null; 
                    
                    interactable.enabled = false;
                    break;
                case "NPC":
                    DialogueTrigger dialogueTrigger = collidingWith.GetComponent<DialogueTrigger>();
                    dialogueTrigger.StartConversation();
                    break;
                case "Ladder":
                    canClimb = true;    
                    print(canClimb);
                    break;
            }
        }
    }

    void ChangeTime()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            CameraController.Instance.SwitchTime();
        }
    }
}
