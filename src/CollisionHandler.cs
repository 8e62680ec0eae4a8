/*
 * Reacts to the rocket's collisions by the other object's tag. Start and fuel pads only log a
 * message, the finish pad starts a win sequence, and any other tag starts a crash sequence. Both
 * sequences set a shared flag so later hits are ignored, play particles and a sound, and disable
 * the RocketController. After loadingDelay seconds they reload the scene or load the next one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollisionHandler : MonoBehaviour
{
    [SerializeField]
    private float loadingDelay = 1.5f;
    [SerializeField]
    AudioClip crashClip;
    [SerializeField]
    AudioClip winClip;
    [SerializeField]
    ParticleSystem explosionParticle;
    [SerializeField]
    ParticleSystem successParticles;


    AudioSource audioSource;
    bool isTransitionning = false;

    RocketActionControls rocketActionControl;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // This reads the controls object that RocketController creates in its Awake. Every Awake
        // runs before any Start, so the field is already set, but both components must be on the
        // same object.
        rocketActionControl = GetComponent<RocketController>().rocketActionControls;
    }


    void Update()
    {
        DebugKeyInputs();
    }
    void DebugKeyInputs()
    {
        if (rocketActionControl.Controls.DebugKeyNextLevel.ReadValue<float>() != 0)
        {
            Debug.Log("Debug KEY Worked");
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Once a sequence has begun, further hits return here, so a second coroutine cannot start.
        if (isTransitionning) { return; }

        switch (collision.gameObject.tag)
        {
            case "StartPad":
                Debug.Log("Press Space Key to Thrust");
                break;

            case "FuelRefiller":
                Debug.Log("Fuel Refilled");
                break;

            case "FinishPad":
                StartCoroutine(SuccessSequence());
                break;

            default:
                StartCoroutine(CrashSequence());
                break;
        }
    }

    IEnumerator CrashSequence()
    {
        isTransitionning = true;
        explosionParticle.Play();
        Debug.Log("Crash !! Game Over !");
        audioSource.Stop();
        audioSource.PlayOneShot(crashClip);
        // Disabling the controller ends its input handling, and its OnDisable also disables the
        // controls read by DebugKeyInputs.
        GetComponent<RocketController>().enabled = false;
        yield return new WaitForSeconds(loadingDelay);
        ReloadLevel();
    }

    IEnumerator SuccessSequence()
    {
        isTransitionning = true;
        successParticles.Play();
        Debug.Log("Congratulations ! You Win !");
        audioSource.Stop();
        audioSource.PlayOneShot(winClip);
        GetComponent<RocketController>().enabled = false;
        yield return new WaitForSeconds(loadingDelay);
        LoadNextLevel();
    }

    void ReloadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    void LoadNextLevel()
    {
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        int nextSceneIndex = currentSceneIndex + 1;
        // This wraps to scene 0 after the last scene. With 3 scenes in the build, index 2 gives 3,
        // which becomes 0.
        if (nextSceneIndex == SceneManager.sceneCountInBuildSettings)
        {
            nextSceneIndex = 0;
        }
        SceneManager.LoadScene(nextSceneIndex);
    }

}
