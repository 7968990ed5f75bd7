using UnityEngine;

/// <summary>
/// A banknote (tag "Kupyra") that the bonus truck collects.
/// </summary>
public class Bill : MonoBehaviour
{
    public void DestroyBill()
    {
        Destroy(gameObject);
    }
}
