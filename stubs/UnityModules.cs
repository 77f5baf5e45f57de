// Stand-ins for Unity's scenes and UI, TextMesh Pro, Unity Transport (plain TCP) and the Steam transport (no relay).
using System.Net;
using System.Net.Sockets;
using Unity.Netcode;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static readonly List<(string name, Action build)> scenes = new();
        private static Scene activeScene;

        public static int sceneCountInBuildSettings => scenes.Count;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(scenes.ElementAtOrDefault(sceneBuildIndex).name ?? "#" + sceneBuildIndex);

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(scene => scene.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' is not in the build");
                return;
            }
            // The old scene is torn down and the new one built at once, where Unity finishes
            // loading in the next frame.
            MonoBehaviour.live.Where(behaviour => !behaviour.gameObject.kept).ToList().ForEach(behaviour => Object.Destroy(behaviour.gameObject));
            activeScene = new Scene(index);
            Debug.Log("Scene " + sceneName);
            scenes[index].build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Object
    {
        public bool interactable { set => Debug.Log("Button " + (value ? "enabled" : "disabled")); }
    }

    public class InputField : Object
    {
        public string text = "";
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Object
    {
        public string text { get; set => Debug.Log(field = value); }
    }
}

namespace Unity.Netcode.Transports.UTP
{
    public class UnityTransport : NetworkTransport
    {
        public ConnectionAddressData ConnectionData;
        private TcpListener listener;

        public record struct ConnectionAddressData(string Address, ushort Port, string ServerListenAddress);

        private void Update()
        {
            while (listener?.Pending() == true && listener.AcceptTcpClient() != null)
            {
                NetworkManager.Singleton.Connect();
            }
        }

        public void SetConnectionData(string ipv4Address, ushort port, string listenAddress) => ConnectionData = new ConnectionAddressData(ipv4Address, port, listenAddress);

        public override void StartServer()
        {
            listener = new TcpListener(IPAddress.Parse(ConnectionData.ServerListenAddress), ConnectionData.Port);
            listener.Start();
        }

        public override void StartClient()
        {
            try
            {
                // Connects over TCP and blocks until it succeeds or fails, where Unity Transport
                // uses UDP.
                new TcpClient(ConnectionData.Address, ConnectionData.Port);
            }
            catch (Exception exception)
            {
                Debug.LogError(exception.Message);
            }
        }
    }
}

namespace Netcode.Transports
{
    public class SteamNetworkingSocketsTransport : NetworkTransport
    {
        public ulong ConnectToSteamID;

        /// <summary>
        /// Only logs the target; no connection is made.
        /// </summary>
        public override void StartClient() => Debug.Log("Connecting to Steam ID " + ConnectToSteamID);
    }
}
