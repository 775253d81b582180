using UnityEngine;

/// <summary>
/// Marks a room child as belonging to the present or the past; RoomController shows it only in the
/// matching era.
/// </summary>
public class PastPresentController : MonoBehaviour
{
    public bool isPresent;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
