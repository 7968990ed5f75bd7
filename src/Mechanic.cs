using UnityEngine;

/// <summary>
/// The player's lane movement; line is the lane the player is in, 0 to 6.
/// </summary>
public class Mechanic : MonoBehaviour
{
    public int line;
}
