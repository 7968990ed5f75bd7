using UnityEngine;

/// <summary>
/// A "+score" marker (tag "Score"): while follow is set it floats up from where it was put, then
/// frees itself for the next tap.
/// </summary>
public class PlusScore : MonoBehaviour
{
    public bool follow;
    private float _timer;

    // Update is called once per frame
    void Update()
    {
        if (follow)
        {
            transform.Translate(0f, 1f * Time.deltaTime, 0f);
            _timer += Time.deltaTime;
            if (_timer >= 1f)
            {
                _timer = 0f;
                follow = false;
            }
        }
    }
}
