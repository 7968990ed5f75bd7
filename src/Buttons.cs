/*
 * Handles a sprite menu button that is darkened while the pointer is over it and restored on exit.
 * A left click on a female or male button plays that voice clip and starts Blend, which flickers
 * another sprite's brightness and then loads a loader scene chosen by the female flag. Other
 * _selBtn values only get the hover tint, and the AudioSource comes from the object tagged
 * MainCamera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    private AudioSource _audio;
    public AudioClip _click;
    public AudioClip _sndMale;
    public AudioClip _sndFemale;
    [SerializeField]
    private GameObject obj;
    public bool female;

    public enum SelBtn { runFemale, runMale,  runBilling, runAchivment, runOptions };
    public SelBtn _selBtn;
    private SpriteRenderer _spRenderer;
    // Use this for initialization
    void Start()
    {
        _spRenderer = gameObject.GetComponent<SpriteRenderer>();
        _audio = GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {

    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            switch (_selBtn)
            {
                case SelBtn.runFemale:
                    StartCoroutine("Blend");
                    _audio.PlayOneShot(_sndFemale);
                    break;
                case SelBtn.runMale:
                    StartCoroutine("Blend");
                    _audio.PlayOneShot(_sndMale);
                    break;
                default:
                    break;
            }
            
        }
        // OnMouseOver runs every frame while hovered, so the grey tint is reapplied each frame
        // until OnMouseExit sets white again.
        _spRenderer.color = new Color(0.75f, 0.75f, 0.75f, 1f);
    }

    private void OnMouseExit()
    {
        _spRenderer.color = new Color(1f, 1f, 1f, 1f);
    }

    IEnumerator Blend()
    {
        int w = 0;
        // Each time lerp reaches 0.5 (exact, since 0.25 steps are representable), w counts up and
        // lerp resets to 0 until w reaches 15. That gives 3 + 28 flicker steps between 0.75 and
        // 1.0, then 4 brighter steps up to 2.0 before lerp 1.75 ends the loop: about 35 waits of
        // 0.1 s, roughly 3.5 s.
        for (float lerp = 0f; lerp < 1.6f; lerp += 0.25f)
        {
            obj.GetComponent<SpriteRenderer>().color = new Color(0.5f + lerp, 0.5f + lerp, 0.5f + lerp, 1f);
            if (lerp == 0.5f)
            {
                w++;
                if(w< 15)
                {
                    lerp = 0;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
        // female true loads Loader2; otherwise Loader.
        if (female)
        {
            SceneManager.LoadScene("Loader2");
        }
        if (!female)
        {
            SceneManager.LoadScene("Loader");
        }
        w = 0;
    }
}
