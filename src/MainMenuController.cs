/*
 * Drives the main menu: it shows whether Steam started, leaves the Steam buttons usable only when
 * it did, and starts a host or client over Steam sockets or UnityTransport before loading the
 * Lobby scene. Steam hosting publishes the host's SteamID as rich presence under connect. A friend
 * joining through the overlay receives that value in a join request, parses it and connects to
 * that ID.
 */
using Netcode.Transports;
using TMPro;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;

public class MainMenuController : MonoBehaviour
{
    [SerializeField] private TMP_Text welcomeText;
    [SerializeField] private TMP_Text connectionText;

    [SerializeField] private Button hostSteamButton;
    [SerializeField] private Button joinSteamButton;

    [SerializeField] private InputField LANAddressField;

    /// <summary>
    /// Kept in a field so the join-request registration stays referenced while the menu exists;
    /// SteamManager's per-frame RunCallbacks dispatches it.
    /// </summary>
    private Callback<GameRichPresenceJoinRequested_t> _joinRequestCallback;

    private void Start()
    {
        if (SteamManager.initialized)
        {
            steamInitialized();
        }
        else
        {
            steamNotInitialized();
        }
    }

    private void steamInitialized()
    {
        welcomeText.text = "Welcome " + SteamFriends.GetPersonaName();
        connectionText.text = "Steam Connected";
        _joinRequestCallback = Callback<GameRichPresenceJoinRequested_t>.Create(OnGameRichPresenceJoinRequested);
    }

    private void steamNotInitialized()
    {
        welcomeText.text = "Welcome Player";
        connectionText.text = "Steam <color=#e67864>NOT</color> Connected";
        hostSteamButton.interactable = false;
        joinSteamButton.interactable = false;
    }

    private void OnGameRichPresenceJoinRequested(GameRichPresenceJoinRequested_t callback)
    {
        // The connect string holds the host's SteamID as decimal digits, as set in HostSteam; text
        // that does not parse as a ulong is ignored and nothing starts.
        if (ulong.TryParse(callback.m_rgchConnect, out ulong steamId))
        {
            NetworkManager.Singleton.GetComponent<SteamNetworkingSocketsTransport>().ConnectToSteamID = steamId;
            NetworkManager.Singleton.StartClient();
            SceneManager.LoadScene("Lobby");
        }
    }

    public void HostSteam()
    {
        if (!SteamManager.initialized)
        {
            return;
        }
        var transport = NetworkManager.Singleton.GetComponent<SteamNetworkingSocketsTransport>();
        // The transport must be assigned before StartHost, or NetworkManager starts with whichever
        // transport it held before.
        NetworkManager.Singleton.NetworkConfig.NetworkTransport = transport;

        var status = SteamFriends.SetRichPresence("gamestatus", "Hosting a Game");
        var success = SteamFriends.SetRichPresence("connect", SteamUser.GetSteamID().ToString());

        Debug.Log("Status: " + status.ToString() + " connect: " + success.ToString());

        NetworkManager.Singleton.StartHost();
        SceneManager.LoadScene("Lobby");
    }

    public void JoinSteam()
    {
        if (!SteamManager.initialized)
        {
            return;
        }
        var transport = NetworkManager.Singleton.GetComponent<SteamNetworkingSocketsTransport>();
        NetworkManager.Singleton.NetworkConfig.NetworkTransport = transport;
        // Only opens the Friends overlay; the connection itself starts in
        // OnGameRichPresenceJoinRequested once a join request arrives.
        SteamFriends.ActivateGameOverlay("Friends");
    }

    public void HostLAN()
    {
        UnityTransport transport = NetworkManager.Singleton.GetComponent<UnityTransport>();
        //Prepare proper network transport here
        //I.E: assign it's port, and make sure our LAN address for this device is set
        string ipAddress = IPAddressUtility.GetLocalIPAddress();
        transport.SetConnectionData(ipAddress, 12345, "0.0.0.0");
        NetworkManager.Singleton.NetworkConfig.NetworkTransport = transport;
        NetworkManager.Singleton.StartHost();
        SceneManager.LoadScene("Lobby");
    }

    public void JoinLAN()
    {
        UnityTransport transport = NetworkManager.Singleton.GetComponent<UnityTransport>();
        string ipAddress = LANAddressField.text;
        // The typed text becomes the server address, on the same port as HostLAN.
        transport.SetConnectionData(ipAddress, 12345, "0.0.0.0");
        NetworkManager.Singleton.NetworkConfig.NetworkTransport = transport;
        NetworkManager.Singleton.StartClient();
        SceneManager.LoadScene("Lobby");
    }

}
