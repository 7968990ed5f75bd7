/*
 * Keeps calling play on a GAF clip while _onAnin is set, and clears the flag once the clip shows
 * its last frame. The first time the clip shows frame _quakeFrame, it fires the camera's Quake
 * trigger.
 */
using UnityEngine;
using GAF.Core;

public class Property : MonoBehaviour
{
    public bool _onAnin;
    private GAFMovieClip _movieClip;
    private GameObject _camera;
    /// <summary>
    /// Nothing here resets quake, so Quake fires at most once in this component's lifetime.
    /// </summary>
    private bool quake;
    public int _quakeFrame;

    // Use this for initialization
    void Start()
    {
        _movieClip = GetComponent<GAFMovieClip>();
        _camera = GameObject.FindWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        if (_onAnin)
        {
            _movieClip.play();
        }
        if (_movieClip.currentFrameNumber == _quakeFrame && quake == false)
        {
            _camera.GetComponent<Animator>().SetTrigger("Quake");
            quake = true;
        }
        if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)
        {
            _onAnin = false;
        }
    }
}
