using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the four inventory slot images and the sprites that pickups place in them.
/// </summary>
public class item1 : MonoBehaviour
{
    public Image[] item;
    public Sprite[] item_sprite;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
