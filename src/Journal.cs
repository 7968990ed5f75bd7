/*
 * Plays this object's AudioSource clip and starts the FlashScreen coroutine on the IManager on
 * MainCamera (Flash), or sets the sprite's sorting order (ChangeOrder).
 */
using UnityEngine;

public class Journal : MonoBehaviour
{
    private Animator _anim;
    private IManager _iManager;
    // Use this for initialization
    void Start()
    {
        _anim = GetComponent<Animator>();
        _iManager = GameObject.FindWithTag("MainCamera").GetComponent<IManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Flash()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);
        // The coroutine is owned by the IManager component, so it keeps running independently of
        // this object.
        _iManager.StartCoroutine("FlashScreen");
    }

    public void ChangeOrder(int ord)
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = ord;
    }
}
