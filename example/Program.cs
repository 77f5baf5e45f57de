// The Unity player: builds the scenes, runs ten frames a second and clicks as typed once the scene has started.
using System.Reflection;
using Netcode.Transports;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

MainMenuController menu = null;
// List order sets the build indices: Boot 0, MainMenu 1, Lobby 2. Click treats 1 as the menu.
SceneManager.scenes.Add(("Boot", () =>
{
    var boot = new GameObject();
    boot.AddComponent<SteamManager>();
    boot.AddComponent<SceneController>();
    boot.AddComponent<NetworkManager>();
    boot.AddComponent<UnityTransport>();
    boot.AddComponent<SteamNetworkingSocketsTransport>();
}));
SceneManager.scenes.Add(("MainMenu", () => menu = new GameObject().AddComponent<MainMenuController>()));
SceneManager.scenes.Add(("Lobby", () => new GameObject().AddComponent<LobbyController>()));
SceneManager.LoadScene(0);

// Reading on a pool thread keeps frames running while no line has been typed.
var line = Task.Run(Console.ReadLine);
while (true)
{
    // RunFrame comes first, so every pass runs a frame. A typed line is handled only after a frame
    // in which all behaviours have started, and null, the end of input, ends the loop.
    if (MonoBehaviour.RunFrame() && line.IsCompleted)
    {
        if (line.Result == null)
        {
            break;
        }
        Click(line.Result.Split(' ', 2));
        line = Task.Run(Console.ReadLine);
    }
    Thread.Sleep(100);
}

void Click(string[] words)
{
    bool onMenu = SceneManager.GetActiveScene().buildIndex == 1;
    switch (words)
    {
        case ["NextScene"]:
            SceneController.instance.NextScene();
            break;
        // A numeric argument loads by index, as LoadScene 1 does; any other argument goes to the
        // next case and loads by name.
        case ["LoadScene", var scene] when int.TryParse(scene, out int index):
            SceneController.instance.LoadScene(index);
            break;
        case ["LoadScene", var scene]:
            SceneController.instance.LoadScene(scene);
            break;
        case ["type", var text] when onMenu:
            ((InputField)typeof(MainMenuController).GetField("LANAddressField", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu)).text = text;
            break;
        case [var button] when onMenu:
            // Any other single word calls the public method of that name declared on
            // MainMenuController; an unknown name does nothing.
            typeof(MainMenuController).GetMethod(button, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)?.Invoke(menu, null);
            break;
    }
}
