/*
 * Sets the lobby title when the scene loads: the host's Steam name when NetworkManager uses the
 * Steam transport, otherwise the UnityTransport address. While hosting, it logs the connected
 * client count every frame and each newly connected client ID.
 */
using TMPro;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;
using Steamworks;
using Netcode.Transports;

public class LobbyController : MonoBehaviour
{
    private bool isSteamLobby = false;
    [SerializeField] private TMP_Text lobbyTitleText;

    private void Awake()
    {
        // Without Steam, Awake stops here, so neither the Steam flag nor the host's connect
        // callback is set up.
        if (!SteamManager.initialized)
        {
            return;
        }
        if (NetworkManager.Singleton.NetworkConfig.NetworkTransport is SteamNetworkingSocketsTransport)
        {
            isSteamLobby = true;
        }

        // Both host paths call StartHost before loading this scene, so IsHost is already true
        // here.
        if (NetworkManager.Singleton.IsHost)
        {
            NetworkManager.Singleton.OnClientConnectedCallback += OnClientConnected;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (isSteamLobby)
        {
            lobbyTitleText.text = SteamFriends.GetPersonaName() + "'s Lobby";
            return;
        }
        lobbyTitleText.text = NetworkManager.Singleton.GetComponent<UnityTransport>().ConnectionData.Address;
    }

    // Update is called once per frame
    void Update()
    {
        if (NetworkManager.Singleton.IsHost)
        {
            Debug.Log(NetworkManager.Singleton.ConnectedClients.Count);
        }
    }

    private void OnClientConnected(ulong clientId)
    {
        Debug.Log(clientId);
    }

}
