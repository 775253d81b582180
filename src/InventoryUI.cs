/*
 * Shows collected items in on-screen slots. Start finds every Slot and sorts them from left to
 * right by x position. UpdateInventory then copies the sprite of inventory item i into slot i.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryUI : MonoBehaviour
{

    private CameraController cameraController;
    [SerializeField] private Slot[] slots;
    
    // Start is called before the first frame update
    void Start()
    {
        // The controller may sit on the main camera or on one of its children.
        cameraController = Camera.main.GetComponentInChildren<CameraController>();
        slots = FindObjectsOfType<Slot>();
        
        // After sorting, inventory index 0 fills the leftmost slot.
        Array.Sort(slots, new ComparePosition());
    }

    class ComparePosition : IComparer<Slot> {
        public int Compare(Slot x, Slot y) {
            // Ties return 0; missing slots are reported as less.
            if (!x||!y) return -1;
            if (x.transform.position.x > y.transform.position.x) {
                return 1;
            }
            return x.transform.position.x < y.transform.position.x ? -1 : 0;
        }    
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateInventory()
    {

        List<Item> inventory = cameraController.Inventory;

        // Stops at whichever list is shorter, so items beyond the slot count are not shown.
        for (int i = 0; i < inventory.Count && i < slots.Length; i++)
        {

            // Returning leaves this slot and all later slots unchanged.
            if (!slots[i].Image)
            {
                return;
            }

            if (!inventory[i].spriteRenderer.sprite)
            {
                return;
            }

            slots[i].Image.sprite = inventory[i].spriteRenderer.sprite;
            slots[i].Image.enabled = true;
        }
    }
}
