/*
 * Raises or lowers a blur amount on this object's material while the Up or Down button is held,
 * keeps it between 0 and 20, and shows the current value in an on-screen text box.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour
{
    private float value;

    void Start()
    {
        value = 0f;
        transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
    }

    void Update()
    {
        if (Input.GetButton("Up"))
        {
            // Grows by one unit per second while the button is held.
            value = value + Time.deltaTime;
            if (value > 20f)
            {
                value = 20f;
            }
            transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
        }
        else if (Input.GetButton("Down"))
        {
            // The % 20 leaves values within 0 to 20 unchanged; a negative result is then set to 0.
            value = (value - Time.deltaTime) % 20f;
            if (value < 0f)
            {
                value = 0f;
            }
            transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
        }
    }

    void OnGUI()
    {
        GUI.TextArea(new Rect(10f, 10f, 200f, 50f), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
    }
}
