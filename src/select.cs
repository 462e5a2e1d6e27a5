/*
 * selected stores the chosen slot in number and turns on only that slot's highlight image, turning
 * the other three off. Touch_move reads number and that highlight to decide which inventory slot
 * is used on an object.
 */
using UnityEngine;
using UnityEngine.UI;

public class select : MonoBehaviour
{
    public Image[] select_item;
    /// <summary>
    /// A slot outside 0 to 3 is still stored here, but no highlight changes.
    /// </summary>
    public int number;
   
    public void selected (int slot)
    {
        number = slot;
        if (slot==0)
        {
            select_item[0].enabled = true;
            select_item[1].enabled = false;
            select_item[2].enabled = false;
            select_item[3].enabled = false;
        }
        else if (slot == 1)
        {
            select_item[1].enabled = true;
            select_item[0].enabled = false;
            select_item[2].enabled = false;
            select_item[3].enabled = false;
        }
        else if (slot==2)
        {
            select_item[2].enabled = true;
            select_item[1].enabled = false; 
            select_item[0].enabled = false; 
            select_item[3].enabled = false; 
        }
        else if (slot == 3)
        {
            select_item[3].enabled = true;
            select_item[1].enabled = false;
            select_item[2].enabled = false;
            select_item[0].enabled = false;
        }
    }


}
