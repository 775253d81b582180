using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inventory UI slot; the Image is assigned in Start, so it is null before then.
/// </summary>
public class Slot : MonoBehaviour
{
    public Image Image { get; private set; }
    
    // Start is called before the first frame update
    void Start()
    {
        Image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }


}
