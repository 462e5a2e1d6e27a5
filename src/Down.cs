/*
 * A press on this object, made while the player stands at the Touch_move walk target and no prompt
 * is typing, pauses touch movement and types a fixed prompt into the shared text box. If the press
 * is still held when typing ends, the laser appears and open_door runs 5 s later; releasing
 * earlier hides the laser and cancels the door.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
public class Down : MonoBehaviour 
{
    public GameObject player; 
    public Touch_move move;
    public  string st;
  
     public Text txt;
     public GameObject text_frame;
     public GameObject laser;
    public bool x;
    IEnumerator PlayText()
    {
       

        foreach (char c in st)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.2f);
        }

        // Typing ends here; pause is cleared so touches work again.
        if (txt.text.Length == st.Length)
        {
            text_frame.SetActive(false);
           move.pause = false;
            // x is still true only if OnMouseUp has not run since the press.
            if (x) {
                
                if (laser)
                {
                    laser.SetActive(true);
                }
                Invoke("open_door", 5f);
            }
        }
    }
    void OnMouseDown() 
    {
        x = true;
        // Exact float equality means the player has reached the walk target set by Touch_move;
        // pause means a prompt is still being typed into the shared text box.
        if (player.transform.position.x==move.pos.x&&!move.pause) {
            move.pause = true;
            st = "this door opens a finger print";
            txt.text = string.Empty;
            text_frame.SetActive(true);
            StartCoroutine("PlayText");
        }
    }
    void OnMouseUp() 
    {
        x = false;
        if (laser)
        {
            laser.SetActive(false);
        }
        CancelInvoke("open_door");
    }
    void open_door() 
    {
        // Disabling the collider stops further mouse events on this object once the door opens.
        gameObject.GetComponent<Animator>().enabled = true;
        Destroy(laser);
        gameObject.GetComponent<Collider>().enabled = false;
    }
}
