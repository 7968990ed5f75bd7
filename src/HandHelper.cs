using UnityEngine;

/// <summary>
/// The tutorial hand ("hand_helper"); its Animator moves on to the next hint.
/// </summary>
public class HandHelper : MonoBehaviour
{
    public void Trigger2()
    {
        GetComponent<Animator>().SetTrigger("Trigger2");
    }
}
