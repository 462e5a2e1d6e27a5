/*
 * Moves the player along x toward touched points and runs the interaction with whatever object was
 * tapped. Each FixedUpdate accepts at most one new touch, raycasts it to set pos and object1, then
 * steps the player toward pos; once the player's x equals pos.x, a prompt chosen by object1's name
 * is typed by PlayText. When typing ends, PlayText acts on the object by name, either adding it to
 * the item1 slots or using the slot chosen through select on it, and delete_text clears the prompt
 * 3 s later. The pause flag, also set by Down, blocks new touches while a prompt types.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Touch_move : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Walk target; only x changes after Start. Down also compares the player's x with it to tell
    /// that the player has arrived.
    /// </summary>
    public Vector3 pos;
    public float speed;
    public GameObject object1;
    public GameObject text_frame;
    public string st;
    public Text txt;
    /// <summary>
    /// Set when a prompt has started for object1, so FixedUpdate does not restart it on every step;
    /// cleared by delete_text.
    /// </summary>
    public bool a;
    /// <summary>
    /// True while any prompt is typing; FixedUpdate ignores touches and Down ignores presses until
    /// it is cleared.
    /// </summary>
    public bool pause;
    public item1 Item1;
    public select SELECT;
    public Animator animdoor;
    /// <summary>
    /// Set once a touch has been handled and cleared only when no finger touches, so a held finger
    /// sets one target.
    /// </summary>
    public bool chek_pos_cam;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        // Starting at the current position keeps the player still and makes the arrival check true
        // until the first tap.
        pos = player.transform.position; 
    }
    IEnumerator PlayText()
    {

        foreach (char c in st)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.2f);
        }

        // Holds when txt was emptied before typing began and nothing else wrote to it meanwhile;
        // only then do the per-object actions and the delayed clear run.
        if (txt.text.Length == st.Length)
        {
           // Clearing pause here lets touches through again while the finished text stays on
           // screen for 3 s.
           pause = false;
            if (object1.name == "hand")
            {
                // Pickup destroys the object and puts its sprite into the first slot whose Image
                // is disabled; if all four are enabled the object is still destroyed and no slot
                // changes. Sprite index per name: hand 0, planeRed3 1, playerShip1_red 2,
                // hud_keyBlue 3.
                Destroy(object1);
                for (int i = 0; i < 4; i++)
                {
                    if (!Item1.item[i].enabled)
                    {
                        Item1.item[i].enabled = true;
                        Item1.item[i].sprite = Item1.item_sprite[0];
                        break;
                    }
                }
            }
            else if (object1.name== "hud_keyBlue")
            {


                Destroy(object1);
                for (int i = 0; i < 4; i++)
                {
                    if (!Item1.item[i].enabled)
                    {
                        Item1.item[i].enabled = true;
                        Item1.item[i].sprite = Item1.item_sprite[3];
                        break;
                    }
                }
            }
            else if (object1.name == "planeRed3")
            {


                Destroy(object1);
                for (int i = 0; i < 4; i++)
                {
                    if (!Item1.item[i].enabled)
                    {
                        Item1.item[i].enabled = true;
                        Item1.item[i].sprite = Item1.item_sprite[1];
                        break;
                    }
                }
            }
            else if (object1.name == "playerShip1_red")
            {

                Destroy(object1);
                for (int i = 0; i < 4; i++)
                {
                    if (!Item1.item[i].enabled)
                    {
                        Item1.item[i].enabled = true;
                        Item1.item[i].sprite = Item1.item_sprite[2];
                        break;
                    }
                }
            }
            else if (object1.name == "painting")
            {
               
                // Using an item needs the selected slot's highlight on and that slot's sprite
                // named hand; the sprite moves onto the painting and the slot is emptied.
                if (SELECT.select_item[SELECT.number].enabled && Item1.item[SELECT.number].sprite && Item1.item[SELECT.number].sprite.name == "hand")
                {

                    object1.GetComponent<SpriteRenderer>().sprite = Item1.item[SELECT.number].sprite;
                    Item1.item[SELECT.number].sprite = null;
                    // Later slots shift left to close the gap. Example: slots [A, hand, B, C] with
                    // number 1 become [A, B, C, empty]; for number 3 the slot was already emptied
                    // above, so nothing shifts.
                    if (SELECT.number == 0)
                    {
                        Item1.item[0].sprite = Item1.item[1].sprite;
                        Item1.item[1].sprite = Item1.item[2].sprite;
                        Item1.item[2].sprite = Item1.item[3].sprite;
                        Item1.item[3].sprite = null;
                    }
                    else if (SELECT.number == 1)
                    {

                        Item1.item[1].sprite = Item1.item[2].sprite;
                        Item1.item[2].sprite = Item1.item[3].sprite;
                        Item1.item[3].sprite = null;
                    }
                    else if (SELECT.number == 2)
                    {

                        Item1.item[2].sprite = Item1.item[3].sprite;
                        Item1.item[3].sprite = null;
                    }
                    else if (SELECT.number == 3)
                    {

                    }

                    // Each slot left without a sprite is hidden and all highlights are cleared, so
                    // a new selection is needed before the next use.
                    for (int i = 0; i < 4; i++)
                    {
                        if (Item1.item[i].sprite==null)
                        {
                            Item1.item[i].enabled = false;
                        }
                        SELECT.select_item[i].enabled = false;
                    }





                }
            }
            else if (object1.name == "door_opening0001@3x")
            {

                // This door only starts its animation; the blue key stays in its slot.
                if (SELECT.select_item[SELECT.number].enabled && Item1.item[SELECT.number].sprite && Item1.item[SELECT.number].sprite.name== "hud_keyBlue")
                {

                    object1.GetComponent<Animator>().enabled = true;
                }
            }
            else if (object1.name == "door1")
            {

                // This door also needs animdoor to be enabled, and it consumes the key with the
                // same left shift as the painting.
                if (SELECT.select_item[SELECT.number].enabled && Item1.item[SELECT.number].sprite && Item1.item[SELECT.number].sprite.name== "hud_keyBlue"&& animdoor.enabled == true)
                {

                    object1.GetComponent<Animator>().enabled = true;
                    Item1.item[SELECT.number].sprite = null;
                    if (SELECT.number==0)
                    {
                        Item1.item[0].sprite = Item1.item[1].sprite;
                        Item1.item[1].sprite = Item1.item[2].sprite;
                        Item1.item[2].sprite = Item1.item[3].sprite;
                        Item1.item[3].sprite = null;
                    }
                    else if (SELECT.number == 1)
                    {

                        Item1.item[1].sprite = Item1.item[2].sprite;
                        Item1.item[2].sprite = Item1.item[3].sprite;
                        Item1.item[3].sprite = null;
                    }
                    else if (SELECT.number == 2)
                    {

                        Item1.item[2].sprite = Item1.item[3].sprite;
                        Item1.item[3].sprite = null;
                    }
                    else if (SELECT.number == 3)
                    {

                    }

                    for (int i = 0; i < 4; i++)
                    {
                        if (Item1.item[i].sprite == null)
                        {
                            Item1.item[i].enabled = false;
                        }
                        SELECT.select_item[i].enabled = false;
                    }
                }
            }
            
            // Scheduled for every finished prompt, including names with no action, so the text box
            // closes each time.
            Invoke("delete_text", 3f);
        }
        print("robin");
    }
    void delete_text()
    {
        // Resetting a and object1 means FixedUpdate starts another prompt only after a new single
        // tap selects an object.
        a = false;
        object1 = null;
        txt.text = string.Empty;
        text_frame.SetActive(false);
        
    }
    void FixedUpdate()
    {
        // Exact equality works because MoveTowards lands exactly on pos once it is within one
        // step.
        if (player.transform.position.x == pos.x)
        {
            anim.SetBool("wallk", false);
            anim.SetBool("run", false);
        }
        // Until the player arrives, st and txt are reset on each step, and the prompt starts on
        // the first step at pos.x. An object whose name matches no branch starts nothing.
        if (object1&&!a)
        {
            if (object1.name == "zombie_frame")
            {
               
                st = "hello robin";
                txt.text = string.Empty;
                if (player.transform.position.x==pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "hand")
            {
                
                st = "this is a one hand photo";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "hud_keyBlue")
            {

                st = "this is a one key photo";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "planeRed3")
            {

                st = "this is a one planeRed3 photo";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "playerShip1_red")
            {

                st = "this is a one playerShip1\n_red photo";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "painting")
            {

                st = "install the painting";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "door_opening0001@3x")
            {

                st = "the door is locked";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
            else if (object1.name == "door1")
            {

                st = "the door is locked";
                txt.text = string.Empty;
                if (player.transform.position.x == pos.x)
                {
                    text_frame.SetActive(true);
                    StartCoroutine("PlayText");
                    a = true;
                    pause = true;

                }
            }
        }




        // Lifting every finger re-arms touch handling for the next tap.
        if (Input.touchCount == 0) {

            chek_pos_cam = false;
        }
        // A new target is accepted only for a single finger, with no prompt typing, and once per
        // touch.
        if (Input.touchCount ==1&&!pause&&!chek_pos_cam)
        {
            
            // A single tap walks at 0.06 units per FixedUpdate and also records the hit object for
            // the interaction prompts.
            if (Input.GetTouch(0).tapCount == 1)
            {
                
                speed = 0.06f;
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo))
                {
                    object1 = hitInfo.collider.gameObject;
                    // The target stops 2 units short on the player's side: with the player at x 0,
                    // a hit at x 5 gives pos.x 3 and a hit at x -5 gives -3. Only x changes; y and
                    // z keep their start values.
                    if (hitInfo.point.x < player.transform.position.x)
                    {

                        anim.SetBool("wallk", true);
                        anim.SetBool("run", false);
                        pos = new Vector3(hitInfo.point.x + 2, pos.y, pos.z);
                    }
                    else
                    {
                        
                        anim.SetBool("wallk", true);
                        anim.SetBool("run", false);
                        pos = new Vector3(hitInfo.point.x - 2, pos.y, pos.z);

                    }
                    // The sign of localScale.x turns the sprite toward the target.
                    if (player.transform.position.x > pos.x)
                    {
                        player.transform.localScale = new Vector3(-1.597f, player.transform.localScale.y, player.transform.localScale.z);
                    }
                    else
                    {
                        player.transform.localScale = new Vector3(1.597f, player.transform.localScale.y, player.transform.localScale.z);
                    }
                }
            }
            // A double tap runs at 0.16 but leaves object1 as it was, so it changes the target
            // without choosing a new object.
            if (Input.GetTouch(0).tapCount == 2)
            {
                
                speed = 0.16f;
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo))
                {
                    print(hitInfo.point);
                    if (hitInfo.point.x < player.transform.position.x)
                    {
                        anim.SetBool("run", true);
                        anim.SetBool("wallk", false);
                        pos = new Vector3(hitInfo.point.x + 2, pos.y, pos.z);
                    }
                    else
                    {
                        anim.SetBool("run", true);
                        anim.SetBool("wallk", false);
                        pos = new Vector3(hitInfo.point.x - 2, pos.y, pos.z);

                    }
                    if (player.transform.position.x > pos.x)
                    {
                        player.transform.localScale = new Vector3(-1.597f, player.transform.localScale.y, player.transform.localScale.z);
                    }
                    else
                    {
                        player.transform.localScale = new Vector3(1.597f, player.transform.localScale.y, player.transform.localScale.z);
                    }
                }
            }
            // Set even when the raycast misses or tapCount is another value, so the touch is spent
            // either way.
            chek_pos_cam = true;

        }
        // speed keeps the value of the last tap; the player moves at most that far per
        // FixedUpdate.
        player.transform.position = Vector3.MoveTowards(player.transform.position, pos, speed);
    }
}
