/*
 * Makes a tappable bonus object. A timer arms it after onTimer seconds and shows icoBonus. A tap
 * while idle and armed spawns effects, plays a sound, changes IManager.score according to _mode
 * and starts a GAF animation. With singleAnimation the animation is _anim1 repeated; otherwise it
 * is _anim1, then _anim2 repeated, then _anim3, before returning to idle state 0, where the clip
 * is held stopped. IManager upgrade flags, chosen by the Male flag, swap in the "b" effect prefab
 * and raise the reward.
 */
using UnityEngine;
using GAF.Core;

public class Objects : MonoBehaviour
{
    private GAFMovieClip _movieClip;
    /// <summary>
    /// Animation state: 0 idle (clip stopped, taps accepted), 1 first sequence, 2 repeated middle
    /// loop, 3 final sequence. singleAnimation uses only 0 and 1.
    /// </summary>
    private int _stateAnim;
    public string _anim1;
    public string _anim2;
    public string _anim3;
    /// <summary>
    /// Starts equal to onTimer, so the object is armed on the first frame.
    /// </summary>
    private float _timer01;
    public float onTimer;
    private int loopAnim;
    public int LoopRepeat;
    public bool singleAnimation;
    private Camera _camera;
    private bool modeBonus;
    [SerializeField]
    private GameObject icoBonus;
    private IManager _iManager;
    public int _mode; // 0 - clock, 1 - brain, 2 - x2
    public bool Male;

    // Use this for initialization
    void Start()
    {
        _movieClip = GetComponent<GAFMovieClip>();
        _movieClip.stop();
        icoBonus.SetActive(false);
        _camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        _iManager = GameObject.FindWithTag("MainCamera").GetComponent<IManager>();
        _timer01 = onTimer;
    }

    // Update is called once per frame
    void Update()
    {

        // Once the timer reaches onTimer it stops growing and the bonus stays armed. With onTimer
        // 0, the object re-arms the frame after every tap.
        if (_timer01 < onTimer)
        {
            _timer01 += 1 * Time.deltaTime;
        }
        if (_timer01 >= onTimer)
        {
            icoBonus.SetActive(true);
            modeBonus = true;
        }
        if (_timer01 > onTimer + 5f)
        {
        }

        if (singleAnimation)
        {
            if (_stateAnim == 1)
            {
                if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)
                {
                    // The order matters: after the increment, the check below can stop the clip on the
                    // same frame once LoopRepeat is reached.
                    if (loopAnim < LoopRepeat)
                    {
                        // With LoopRepeat 2, the first end frame raises loopAnim to 1 and replays.
                        // The second raises it to 2, replays and is stopped on that same frame, so
                        // the sequence plays twice; LoopRepeat 0 or 1 gives one play.
                        loopAnim++;
                        _movieClip.setSequence(_anim1, true);
                    }
                    if (loopAnim == LoopRepeat)
                    {
                        _movieClip.stop();
                        loopAnim = 0;
                        _stateAnim = 0;
                    }
                }
            }
            // Stopping every frame in state 0 means the clip only moves after a tap calls play and
            // sets state 1.
            if (_stateAnim == 0)
            {
                _movieClip.stop();
            }
        }

        if (!singleAnimation)
        {
            if (_stateAnim == 1) // stand idle animation
            {
                // _anim1 is set only when another sequence is current, because setSequence
                // restarts playback. The end frame of _anim1 hands over to _anim2.
                if (_movieClip.currentSequence.name != _anim1)
                {
                    _movieClip.setSequence(_anim1, true);
                }
                if (_movieClip.currentSequence.name == _anim1 && _movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)
                {
                    _movieClip.setSequence(_anim2, true);
                    _stateAnim = 2;
                }
            }
            if (_stateAnim == 2 && _movieClip.currentSequence.name == _anim2 && _movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame) // up and down loop
            {
                // Counted like the single-sequence loop. With LoopRepeat 3, _anim2 plays three
                // times in all: the first play comes from the handover, and on the third end frame
                // the just-set replay is replaced by _anim3.
                if (loopAnim < LoopRepeat)
                {
                    loopAnim++;
                    _movieClip.setSequence(_anim2, true);
                }
                if (loopAnim == LoopRepeat)
                {
                    _movieClip.setSequence(_anim3, true);
                    _stateAnim = 3;
                }
            }
            if (_stateAnim == 3 && _movieClip.currentSequence.name == _anim3 && _movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame)// final animation
            {
                // Setting _anim1 before stopping leaves the clip on the idle sequence, so the next
                // tap's play starts from it.
                _movieClip.setSequence(_anim1, true);
                _movieClip.stop();
                loopAnim = 0;
                _stateAnim = 0;
            }
            if (_stateAnim == 0)
            {
                _movieClip.stop();
            }
        }

    }

    private void OnMouseDown()
    {

        // A tap acts only when idle and armed. Every mode shows Effect_money 1.2 units above the
        // object for 2 s and plays the bonus sound through the AudioManager on GameController.
        if (_stateAnim == 0 && modeBonus)
        {
            GameObject flashObject = Resources.Load("Effect_money") as GameObject;
            GameObject goFlash = Instantiate(flashObject); // создаем экзампляр префаба
            goFlash.transform.position = this.transform.position;
            goFlash.transform.position += Vector3.up * 1.2f;
            Destroy(goFlash, 2f);
            GameObject.FindWithTag("GameController").GetComponent<AudioManager>().PlaySndBonus();
            _movieClip.play();
            _stateAnim = 1;
            _timer01 = 0f;
            modeBonus = false;
            icoBonus.SetActive(false);

            if (_mode == 0)
            {
                if (GameObject.Find("hand_helper") != null)
                {
                    GameObject.Find("hand_helper").GetComponent<HandHelper>().Trigger2();
                }
                GameObject flashObject2 = Resources.Load("bonus_0") as GameObject;
                // && binds tighter than ||, so this reads (dog upgrade and Male) or (red heel
                // upgrade and not Male). The other modes follow the same pattern.
                if (_iManager.sku_upgrade_dog && Male || _iManager.sku_upgrade_red_heel && !Male)
                {
                    flashObject2 = Resources.Load("bonus_0b") as GameObject;
                    _iManager.score+= 3000;
                }
                else
                {
                    _iManager.score += 500;
                }
                GameObject goFlash2 = Instantiate(flashObject2); // создаем экзампляр префаба
                goFlash2.transform.position = this.transform.position;
                goFlash2.transform.position += Vector3.up * 1.2f;
                Destroy(goFlash2, 2f);

            }
            if (_mode == 1)
            {
                GameObject flashObject2 = Resources.Load("bonus_1") as GameObject;

                if (_iManager.sku_upgrade_brain && Male || _iManager.sku_upgrade_gnome && !Male)
                {
                    flashObject2 = Resources.Load("bonus_1b") as GameObject;
                    _iManager.score+= 5000;
                }
                else
                {
                    _iManager.score += 1000;
                }
                GameObject goFlash2 = Instantiate(flashObject2); // создаем экзампляр префаба
                goFlash2.transform.position = this.transform.position;
                goFlash2.transform.position += Vector3.up * 1.2f;
                Destroy(goFlash2, 2f);
            }
            // Mode 2 multiplies rather than adds. For example, a score of 400 becomes 800, or 1200
            // with the upgrade; a score of 0 stays 0.
            if (_mode == 2)
            {
                GameObject flashObject2 = Resources.Load("bonus_2") as GameObject;

                if (_iManager.sku_upgrade_sign && Male || _iManager.sku_upgrade_octopus && !Male)
                {
                    flashObject2 = Resources.Load("bonus_2b") as GameObject;
                    _iManager.score = _iManager.score * 3;
                }
                else
                {
                    _iManager.score = _iManager.score * 2;
                }

                GameObject goFlash2 = Instantiate(flashObject2); // создаем экзампляр префаба
                goFlash2.transform.position = this.transform.position;
                goFlash2.transform.position += Vector3.up * 1.2f;
                Destroy(goFlash2, 2f);
            }
        }
        // Runs on every tap, even one that awarded nothing, so tapping before the bonus is armed
        // restarts the onTimer wait.
        _timer01 = 0f;
    }

    /// <summary>
    /// Moves the first Score-tagged object whose PlusScore.follow is false to the pointer's world
    /// position at z -1 and sets follow, reusing those objects. If all are already following,
    /// nothing happens.
    /// </summary>
    public void AddPopScore()
    {
        Vector3 pos = _camera.ScreenToWorldPoint(Input.mousePosition);
        GameObject[] score = GameObject.FindGameObjectsWithTag("Score");
        foreach (var s in score)
        {
            if (s.GetComponent<PlusScore>().follow == false)
            {
                s.GetComponent<PlusScore>().follow = true;
                s.transform.position = new Vector3(pos.x, pos.y, -1f);
                break;
            }
        }
    }
}
