/*
 * Switches the AudioSource on this object on or off from two UI buttons and shows only the
 * matching button image. Start shows the on image without changing the AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour
{
    public Transform SoundOn_btn, SoundOff_btn;
    // Use this for initialization
    void Start()
    {
        SoundOn_btn.GetComponent<Image>().enabled = true;
        SoundOff_btn.GetComponent<Image>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SoundOn()
    {
        GetComponent<AudioSource>().enabled = true;
        SoundOn_btn.GetComponent<Image>().enabled = true;
        SoundOff_btn.GetComponent<Image>().enabled = false;
    }
    public void SoundOff()
    {
        GetComponent<AudioSource>().enabled = false;
        SoundOn_btn.GetComponent<Image>().enabled = false;
        SoundOff_btn.GetComponent<Image>().enabled = true;
    }
}
