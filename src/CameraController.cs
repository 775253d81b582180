/*
 * Keeps the camera following the player horizontally and the current room vertically, easing its
 * orthographic size toward the room's layer each physics step. It also tracks which room is
 * current, the present/past flag and the collected items. Start collects every RoomController and
 * numbers each by its array position. Player calls SwitchRoom, AddToInventory and SwitchTime
 * through the static Instance. Those calls recolour the rooms, refresh the inventory UI, or swap
 * every room between its present and past state.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{

    [SerializeField] private RoomController[] rooms;

    [SerializeField] private int currentRoom;

    [SerializeField] private InventoryUI inventoryUI;

    [SerializeField] public int layer;

    [SerializeField] private List<GameObject> levels = new List<GameObject>();

    [SerializeField] GameObject player;

    [SerializeField] private List<Item> inventory = new List<Item>();

    /// <summary>
    /// Set by the first Awake; any later instance destroys only this component, not its GameObject.
    /// </summary>
    public static CameraController Instance { get; private set; }
    
    private Camera mainCamera;

    /// <summary>
    /// Read by RoomController.SetChildren to decide which past or present children stay active;
    /// SwitchTime flips it.
    /// </summary>
    public bool present = true;

    public List<Item> Inventory
    {
        get { return inventory; }
        private set { inventory = value; }
    }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            return;
        }
        Destroy(this);
    }

    private void Start()
    {
        mainCamera = Camera.main;
        
        AssignRoomNumbers();
    }

    private void Update()
    {

    }

    private void FixedUpdate()
    {
        LerpOrthSize();
        FollowPlayer();
    }

    private void FollowPlayer()
    {
        if (player == null)
        {
            print("Player is null");
            return;
        }

        // In FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s step t is 0.1
        // and each step closes 10% of the remaining distance.
        float speed = 5 * Time.deltaTime;
        Vector3 newPos = transform.position;

        RoomController room = rooms[currentRoom];

        // Vertical position targets the room's centre, horizontal targets the player, so the view
        // scrolls sideways only.
        newPos.y = Mathf.Lerp(transform.position.y, room.transform.position.y, speed);
        newPos.x = Mathf.Lerp(transform.position.x, player.transform.position.x, speed);
        
        transform.position = newPos;
    }

    private void LerpOrthSize()
    {
        float speed = 5f;

        float current = mainCamera.orthographicSize;
        
        RoomController room = rooms[currentRoom];
        // The target size grows with the room's layer: layer 2 eases toward a size of 7.
        float newLerp = Mathf.Lerp(current, 5 + room.layer, speed * Time.deltaTime);
        mainCamera.orthographicSize = newLerp;
    }

    public void SwitchRoom(int roomNumber)
    {
        print(roomNumber);

        // roomNumber must be an index assigned by AssignRoomNumbers; an out-of-range value throws
        // here before any state changes.
        RoomController room = rooms[roomNumber];
        currentRoom = roomNumber;
        
        // Must be set before the rooms are recoloured, because RoomController.DeactivateColor reads
        // this layer.
        layer = rooms[currentRoom].layer;
        
        // Clearing every room before marking one leaves exactly one current room.
        foreach (RoomController target in rooms)
        {
            target.SetCurrent(false);
        }

        room.SetCurrent(true);
    }

    private void AssignRoomNumbers()
    {
        // Room numbers are positions in the order FindObjectsOfType returns. If several rooms
        // start current, the last one wins; if none does, currentRoom keeps its serialized value.
        rooms = FindObjectsOfType<RoomController>();

        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].roomNumber = i;

            if (rooms[i].Current)
            {
                currentRoom = i;
            }
        }
    }

    public void AddToInventory(Item item)
    {
        // Duplicates are kept; the UI is refreshed only when an InventoryUI is assigned.
        inventory.Add(item);

        if (inventoryUI)
        {
            inventoryUI.UpdateInventory();
            return;
        }
        print("No inventory UI!");
    }

    public void SwitchTime()
    {
        // Flip first so every room receives the new state.
        present = !present;
        
        foreach (RoomController room in rooms)
        {
            room.SwitchTime(present);
        }
    }
}
