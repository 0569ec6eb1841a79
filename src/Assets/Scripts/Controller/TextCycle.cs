/*
 * Shows the entries of texts one after another on this object's UI Text, moving to the next every
 * cycleDelay seconds and wrapping back to the first.
 */
using UnityEngine;

public class TextCycle : MonoBehaviour
{
    public string[] texts;
    public float cycleDelay;

    private float cycleTimer;
    private int index;

    // Use this for initialization
    void Start ()
    {

    }
    
    // Update is called once per frame
    void FixedUpdate ()
    {
        if (GetComponent<UnityEngine.UI.Text>() != null)
        {
            GetComponent<UnityEngine.UI.Text>().text = texts [index];
        }

        cycleTimer += Time.deltaTime;

        if (cycleTimer >= cycleDelay)
        {
            // Subtracting keeps the overshoot: a timer of 1.02 with a delay of 1 starts the next
            // cycle at 0.02.
            cycleTimer -= cycleDelay;
            if (index < texts.Length - 1)
            {
                index++;
            }
            else
            {
                index = 0;
            }
        }
    }
}
