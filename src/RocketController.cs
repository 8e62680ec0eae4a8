/*
 * Flies the rocket each physics step from an input action set. Thrust input pushes it along its
 * local up axis with flame particles and sound, roll input turns it about the forward axis with
 * side particles, and the quit action ends the application. The controls are created in Awake and
 * enabled or disabled with this component.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class RocketController : MonoBehaviour
{
    public AudioSource rocketAudio;

    public RocketActionControls rocketActionControls;

    Rigidbody playerRb;

    [SerializeField]
    private float thrustersForce;
    [SerializeField]
    private float rollSensitivity;
    [SerializeField]
    AudioClip thrustersClip;

    [SerializeField]
    ParticleSystem flameThrustersParticles;
    [SerializeField]
    ParticleSystem rightThrusterParticles;
    [SerializeField]
    ParticleSystem leftThrusterParticles;

    private void Awake()
    {
        rocketActionControls = new RocketActionControls();
    }

    void OnEnable()
    {
        rocketActionControls.Enable();
    }

    void OnDisable()
    {
        rocketActionControls.Disable();
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created

    void Start()
    {
        rocketAudio = GetComponent<AudioSource>();
        playerRb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        InputControl();
    }

    void InputControl()
    {
        ProcessThrusters();
        ProcessRotation();
        Quit();
    }

    void Quit()
    {
        if (rocketActionControls.Controls.QuitGame.ReadValue<float>() >= Mathf.Epsilon)
        {
            Debug.Log("QUITTING THE GAME !");
            Application.Quit();
        }
    }

    // --------  ROCKET THRUSTERS  --------

    void ProcessThrusters()
    {
        float thrustInput = rocketActionControls.Controls.BoostUp.ReadValue<float>();

        if (thrustInput != 0)
        {
            StartThrusting(thrustInput);
        }
        else
        {
            StopThrusting();
        }
    }

    void StopThrusting()
    {
        rocketAudio.Stop();
        flameThrustersParticles.Stop();
    }

    void StartThrusting(float thrustInput)
    {
        // The clip is only started when nothing is playing, so held thrust doesn't restart it
        // every step. StopThrusting cuts it when input returns to 0.
        if (!rocketAudio.isPlaying)
        {
            rocketAudio.PlayOneShot(thrustersClip);
        }

        if (!flameThrustersParticles.isPlaying)
        {
            flameThrustersParticles.Play();
        }
        // With input 1, thrustersForce 1000 and a 0.02 s step, a force of 20 is applied along
        // local up.
        playerRb.AddRelativeForce(Vector3.up * thrustInput * thrustersForce * Time.deltaTime);
    }

    // --------  ROCKET ROLL  --------

    void ProcessRotation()
    {
        float rollInput = rocketActionControls.Controls.Roll.ReadValue<float>();

        if (rollInput != 0)
        {
            StartRotation(rollInput);
        }
        else
        {
            StopRotation();
        }
    }

    void StopRotation()
    {
        leftThrusterParticles.Stop();
        rightThrusterParticles.Stop();
    }

    void StartRotation(float rollInput)
    {
        // Negative roll plays the right thruster particles, and positive roll plays the left ones.
        if (rollInput < 0)
        {
            if (!rightThrusterParticles.isPlaying)
            {
                rightThrusterParticles.Play();
            }
        }
        else
        {
            if (!leftThrusterParticles.isPlaying)
            {
                leftThrusterParticles.Play();
            }
        }

        playerRb.freezeRotation = true;

        // The angle per step is rollInput × rollSensitivity × Time.deltaTime, for example 1 × 100
        // × 0.02 = 2 degrees. The sign is flipped by -forward.
        transform.Rotate(-Vector3.forward * rollInput * rollSensitivity * Time.deltaTime);

        playerRb.freezeRotation = false;
    }
}
