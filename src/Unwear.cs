using GAF.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Cutscene: plays the suit animation, then loops the laugh; once the laugh has played twice, a tap
/// returns to the main menu.
/// </summary>
public class Unwear : MonoBehaviour
{

    private int _animState;
    private IManager _iManager;
    public AudioClip _clip1;
    public AudioClip _clip2;
    private AudioSource _audio;
    private GAFMovieClip _movieClip;
    private int _tap;

    // Use this for initialization
    void Start()
    {
        _iManager = GameObject.FindWithTag("MainCamera").GetComponent<IManager>();
        _audio = GetComponent<AudioSource>();
        _movieClip = gameObject.GetComponent<GAFMovieClip>();
        // The opening clip plays once; after state 0, _clip2 refills whenever the source goes
        // quiet.
        _audio.PlayOneShot(_clip1);
    }

    // Update is called once per frame
    void Update()
    {
        _audio.volume = _iManager._volMusic;
        if (_animState == 0)
        {
            // setSequence goes back to the first frame, so the suit is set only once and then
            // plays on to its last frame.
            if (_movieClip.currentSequence.name != "Unwear_Suit")
                _movieClip.setSequence("Unwear_Suit", true);
            if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)
            {
                _movieClip.setSequence("Laugh_loop", true);
                _animState = 1;
            }
        }
        if(_animState > 0)
        {
            if (!_audio.isPlaying)
                _audio.PlayOneShot(_clip2);
            if (_movieClip.currentSequence.name == "Laugh_loop")
            {
                if (_movieClip.currentFrameNumber ==  _movieClip.currentSequence.startFrame)
                {

                }
                if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)
                {
                   
                    _movieClip.setSequence("Laugh_loop", true);
                     // _animState counts finished laugh loops: 1 after the suit, 3 after two
                     // laughs, which unlocks the tap below.
                     _animState++;
                }
            }
        }
        if (_animState > 2)
        {
            if (Input.GetMouseButtonDown(0))
            {
                SceneManager.LoadScene("MainMenu");
            }
        }
        
    }
}
