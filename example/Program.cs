// The start: does the engine's part for the scripts, one physics step of 0.02 s for each line of standard input.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Replaced by Build on every scene load, so Step always drives the objects of the current
    /// level.
    /// </summary>
    static GameObject rocket, obstacle;
    /// <summary>
    /// Kept so that Step can report which of the rocket's three particle effects are playing.
    /// </summary>
    static ParticleSystem flame, left, right;
    /// <summary>
    /// Never reset by a load, so Time.time keeps rising across levels; for example, the third step
    /// sets it to 3 × 0.02 = 0.06 s.
    /// </summary>
    static int steps;
    /// <summary>
    /// Set by the Application.quitting handler; Main then stops before it reads another line.
    /// </summary>
    static bool quit;

    static Program()
    {
        Time.deltaTime = 0.02f;
        SceneManager.sceneCountInBuildSettings = 3;
        // The handler is added before the first LoadScene, so loading the active scene (index 0 at
        // start) builds the first level.
        SceneManager.sceneLoaded += Build;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    static void Main()
    {
        for (string line; !quit && (line = Console.ReadLine()) != null;) { Step(line); }
    }

    // Builds the level as its scene would: serialized fields filled, then Start.
    static void Build(Scene scene)
    {
        Console.WriteLine($"Level {scene.buildIndex} loaded");
        rocket = new GameObject();
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<AudioSource>();
        Fill(rocket.AddComponent<RocketController>(), ("thrustersForce", 50f), ("rollSensitivity", 100f),
            ("thrustersClip", new AudioClip()), ("flameThrustersParticles", flame = new ParticleSystem()),
            ("leftThrusterParticles", left = new ParticleSystem()), ("rightThrusterParticles", right = new ParticleSystem()));
        Fill(rocket.AddComponent<CollisionHandler>(), ("crashClip", new AudioClip()), ("winClip", new AudioClip()),
            ("explosionParticle", new ParticleSystem()), ("successParticles", new ParticleSystem()));
        obstacle = new GameObject();
        Fill(obstacle.AddComponent<ObstacleOscillator>(), ("movementVector", new Vector3(0f, 3f, 0f)));
        // Start runs only after both objects exist and every serialized field is set.
        rocket.SendMessage("Start");
        obstacle.SendMessage("Start");
    }

    static void Fill(Component c, params (string field, object value)[] fields)
    {
        // Names must match private instance fields exactly; on a mismatch GetField returns null
        // and SetValue throws a NullReferenceException.
        foreach (var (field, value) in fields) { c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value); }
    }

    // Holds the line's keys, and "hit TAG" touches an object tagged TAG.
    public static void Step(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int hit = Array.IndexOf(words, "hit");
        // The whole line becomes the held set, including "hit" and its tag; input actions only
        // look up their own key names.
        Keyboard.held = new HashSet<string>(words);
        Time.time = ++steps * Time.deltaTime;
        rocket.SendMessage("FixedUpdate");
        obstacle.SendMessage("FixedUpdate");
        // The example moves the body here, after FixedUpdate has changed its velocity.
        rocket.transform.position += rocket.GetComponent<Rigidbody>().velocity * Time.deltaTime;
        // The word after "hit" is the tag; a line that ends with "hit" throws here.
        if (hit >= 0) { rocket.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = words[hit + 1] } }); }
        rocket.SendMessage("Update");
        obstacle.SendMessage("Update");
        // A coroutine may load a scene here, so Build replaces the rocket, obstacle and particle
        // fields, and the report below shows the new level's objects.
        MonoBehaviour.RunCoroutines();
        string on = (flame.isPlaying ? " flame" : "") + (left.isPlaying ? " left" : "") + (right.isPlaying ? " right" : "") +
            (rocket.GetComponent<AudioSource>().isPlaying ? " audio" : "");
        Console.WriteLine($"{Time.time:F2}s level {SceneManager.GetActiveScene().buildIndex} rocket {rocket.transform.position}" +
            $" z {rocket.transform.eulerAngles.z:F1} on [{on.Trim()}] obstacle {obstacle.transform.position}");
    }
}
