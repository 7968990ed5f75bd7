/*
 * Plays a one-off cutscene clip. Its first Update disables the camera Animator, starts this
 * object's sound, mutes the MainCamera AudioSource, rewinds and plays the GAF clip and hides the
 * Player. While the clip runs, the camera follows targetCamera at z -10. At the clip's last frame
 * it flashes the screen, restores sound, player and camera animation, clears demoMode, turns the
 * turbo bar off, asks IManager for an interstitial and destroys itself.
 */
using UnityEngine;

public class Saber : MonoBehaviour
{
    private AudioSource _audio;
    private GAF.Core.GAFMovieClip _movieClip;
    private int _stateAnim;
    private GameObject player;
    private IManager _iManager;
    public GameObject targetCamera;
    private GameObject _camera;
    private float _vol01;
    private int _volMusic;


    // Use this for initialization
    void Start()
    {
        _audio = GetComponent<AudioSource>();
        _movieClip = GetComponent<GAF.Core.GAFMovieClip>();
        _stateAnim = 0;
        player = GameObject.FindWithTag("Player");
        _iManager = GameObject.FindWithTag("MainCamera").GetComponent<IManager>();
        _camera = GameObject.FindWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        _volMusic = _iManager._volMusic;
        // The value passes through an int field, so the volume is a whole number. Since
        // AudioSource volume spans 0 to 1, that is silent at 0 and full at 1 or more.
        _audio.volume = _volMusic;
        if (targetCamera != null)
            _camera.transform.position = new Vector3(targetCamera.transform.position.x, targetCamera.transform.position.y, -10f);       
        if (_stateAnim == 0)
        {
            _camera.GetComponent<Animator>().enabled = false;
            if (!_audio.isPlaying)
            {
                _audio.PlayOneShot(_audio.clip);
            }

            GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().mute = true;
            // Rewinding before play keeps the state-1 end-frame test from matching a clip left on
            // its last frame.
            _movieClip.internalFrameNumber = _movieClip.currentSequence.startFrame;
            _movieClip.play();
            player.SetActive(false);
            _stateAnim = 1;
        }
        if (_stateAnim == 1)
        {
            if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)
            {
                _iManager.StartCoroutine("FlashScreen");
                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().mute = false;
                player.SetActive(true);
                _movieClip.internalFrameNumber = _movieClip.currentSequence.startFrame;
                _iManager.demoMode = false;
                GameObject.FindWithTag("TurboBar").GetComponent<Animator>().SetTrigger("TurboOff");
                // Deactivating stops further Updates at once. Destroy then removes the object at
                // the end of the frame, so resetting _stateAnim only matters if the object is
                // reused before that.
                gameObject.SetActive(false);
                _stateAnim = 0;
                _camera.GetComponent<Animator>().enabled = true;
                _iManager.ShowAdsInterstitial();
                Destroy(gameObject);
            }
        }

    }
}
