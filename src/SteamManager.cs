/*
 * Keeps one Steam session alive across scenes: the first instance initializes the Steam API,
 * exposes the result through the static initialized flag, pumps Steam callbacks every frame and
 * shuts the API down when destroyed.
 */
using UnityEngine;
using Steamworks;
using UnityEngine.SceneManagement;

public class SteamManager : MonoBehaviour
{
    public static SteamManager instance { get; private set; }
    public static bool initialized { get; private set; } = false;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        initialized = SteamAPI.Init();

        if (initialized == false)
        {
            Debug.LogError("Steamworks.NET initialization failed!");
        }
    }

    private void OnDestroy()
    {
        // Duplicates destroyed in Awake also reach OnDestroy, and must not shut down the kept
        // instance's session.
        if (instance != this)
        {
            return;
        }
        instance = null;
        SteamAPI.Shutdown();
    }

    private void Update()
    {
        if (instance != this)
        {
            return;
        }
        SteamAPI.RunCallbacks();
    }

}
