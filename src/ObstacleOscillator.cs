/*
 * Slides the object between its start position and start plus movementVector, one full cycle every
 * period seconds of game time.
 */
using UnityEngine;

public class ObstacleOscillator : MonoBehaviour
{
    [SerializeField]
    Vector3 movementVector;
    [SerializeField]
    float period = 2f;

    float movementFactor;
    Vector3 startPos;

    void Start()
    {
        startPos = gameObject.transform.position;
    }

    void Update()
    {
        if (period <= Mathf.Epsilon) { return; }
        float cycles = Time.time / period;
        const float tau = Mathf.PI * 2f;
        float rawSineWave = Mathf.Sin(cycles * tau);

        // This maps the sine's range of -1 to 1 onto 0 to 1.
        movementFactor = (rawSineWave + 1f) / 2f;
        Vector3 offset = movementVector * movementFactor;
        transform.position = startPos + offset;
    }
}
