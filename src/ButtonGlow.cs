/*
 * Pulses an Image's alpha up and down between about 0 and 1 by 0.05 per frame, keeping the colour
 * white.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGlow : MonoBehaviour
{
    private Image _image;
    private float _alpha;
    private bool minus = true;
    // Use this for initialization
    void Start()
    {
        _image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

        if (minus)
        {
            _alpha -= 0.05f;
        }
        else
        { _alpha += 0.05f; }
        // _alpha starts at 0 with minus true, so the first frame gives -0.05 and then flips
        // upward. The >= and <= tests absorb float drift, so the direction still reverses if the
        // steps never land exactly on 0 or 1.
        if (_alpha <= 0f)
        {
            minus = false;
        }
        if (_alpha >= 1f)
        {
            minus = true;
        }
        _image.color = new Color(1f, 1f, 1f, _alpha);
    }
}
