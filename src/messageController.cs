/*
 * Shows controller.message with a reveal that grows outward from the middle. When trigger is set
 * and a message is waiting, Update restarts displayText and fires the "display" trigger.
 * displayText takes the message and clears it so it is shown once. Every 0.1 seconds it adds one
 * character, alternating left and right of the centre. locked mirrors the Animator's "lock" bool
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class messageController : MonoBehaviour
{
    public bool trigger;
    public bool locked;

    void Update()
    {
        if (trigger && !string.IsNullOrEmpty(controller.message))
        {
            trigger = false;
            // Stopping first means a new message restarts the reveal instead of running beside an
            // older one.
            StopCoroutine("displayText");
            StartCoroutine("displayText");
            GetComponent<Animator>().SetTrigger("display");
        }
        if (GetComponent<Animator>().GetBool("lock"))
        {
            locked = true;
        }
        else
        {
            locked = false;
        }
    }

    IEnumerator displayText()
    {
        // The message is copied out and cleared at once, so a later trigger waits for a new
        // message.
        char[] stringHolder = controller.message.ToCharArray();
        controller.message = null;
        char[] stringDisplayer = new char[stringHolder.Length];
        char[] stringDisplayerEmpty = new char[stringHolder.Length];
        // For "HELLO" (length 5), upperMid starts at 1 and lowerMid at 2. Indexes are revealed in
        // the order 1, 2, 0, 3, 4, showing E, EL, HEL, HELL, HELL, HELLO. The next two ticks set
        // end1 and end2.
        int upperMid = (stringHolder.Length / 2) - 1;
        int lowerMid = upperMid + 1;
        bool toggle = true;
        bool end1 = false;
        bool end2 = false;

        while (true)
        {
            if (toggle == true)
            {
                toggle = false;
                if (upperMid > -1)
                {
                    stringDisplayer[upperMid] = stringHolder[upperMid];
                }
                else
                {
                    end1 = true;
                }
                upperMid--;
            }
            else if (toggle == false)
            {
                toggle = true;
                if (lowerMid != stringHolder.Length)
                {
                    stringDisplayer[lowerMid] = stringHolder[lowerMid];
                }
                else
                {
                    end2 = true;
                }
                lowerMid++;
            }
            // Characters still '\0' are skipped, so revealed ones are packed to the left. The
            // unused slots stay '\0' inside the new string.
            int j = 0;
            for (int i = 0; i < stringHolder.Length; i++)
            {
                if(stringDisplayer[i]!='\0')
                {
                    stringDisplayerEmpty[j] = stringDisplayer[i];
                    j++;
                }
            }
            GetComponent<Text>().text = new string(stringDisplayerEmpty);
            stringDisplayerEmpty = new char[stringHolder.Length];
            if (end1 && end2)
            {
                // The name-based stop ends this routine at its next yield, after the full text has
                // been shown.
                StopCoroutine("displayText");
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
