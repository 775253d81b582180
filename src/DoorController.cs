using UnityEngine;

/// <summary>
/// Door whose destination room is taken from the spawn point's parent room, overriding any value
/// set in the inspector.
/// </summary>
public class DoorController : MonoBehaviour
{
    [SerializeField] private RoomController leadsTo;
    public RoomController LeadsTo
    {
        get { return leadsTo;  }
        private set { leadsTo = value; }
    }

    public GameObject spawnPoint;

    // Start is called before the first frame update
    void Start()
    {
        leadsTo = spawnPoint.GetComponentInParent<RoomController>();

        if (!leadsTo)
        {
            print("Door needs room!");
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
