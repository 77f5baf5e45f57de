// Stand-in for Netcode for GameObjects, which is not served here: the transport in NetworkConfig does the work.
using UnityEngine;

namespace Unity.Netcode;

public class NetworkTransport : MonoBehaviour
{
    public virtual void StartServer()
    {
    }

    public virtual void StartClient()
    {
    }
}

public class NetworkConfig
{
    public NetworkTransport NetworkTransport;
}

public class NetworkManager : MonoBehaviour
{
    public static NetworkManager Singleton { get; private set; }

    public NetworkConfig NetworkConfig { get; } = new();
    public bool IsHost { get; private set; }
    /// <summary>
    /// This is a list of ids, not Netcode's dictionary of clients, and off the host it throws
    /// InvalidOperationException.
    /// </summary>
    public List<ulong> ConnectedClients { get => IsHost ? field : throw new InvalidOperationException(); } = new();

    public event Action<ulong> OnClientConnectedCallback;

    private void Awake() => Singleton = this;

    public void StartHost()
    {
        NetworkConfig.NetworkTransport.StartServer();
        IsHost = true;
        Connect();
    }

    public void StartClient() => NetworkConfig.NetworkTransport.StartClient();

    internal void Connect()
    {
        ConnectedClients.Add((ulong)ConnectedClients.Count);
        OnClientConnectedCallback?.Invoke(ConnectedClients[^1]);
    }
}
