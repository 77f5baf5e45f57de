/*
 * Runs the example program as a separate process, feeds it typed lines and checks what it prints,
 * with Steam settings passed as environment variables. Most tests run one process; the LAN join
 * test keeps a host running while a second process joins it.
 */
using System.Diagnostics;
using Xunit;

public class ExampleTests
{
    private const string Alice = "STEAM_USER=Alice STEAM_ID=42";

    /// <summary>
    /// env -u clears any STEAM_USER, STEAM_ID and STEAM_JOIN inherited from the test run before a
    /// test's own settings apply, and 2&gt;&amp;1 puts error output into the text the asserts read.
    /// </summary>
    private static Process Start(string settings = "") => Process.Start(new ProcessStartInfo("sh", $"-c \"exec env -u STEAM_USER -u STEAM_ID -u STEAM_JOIN {settings} dotnet {AppContext.BaseDirectory}example.dll 2>&1\"")
    {
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
    });

    private static string Play(Process game, params string[] lines)
    {
        game.StandardInput.WriteLine(string.Join("\n", lines));
        // Closing input makes the program's ReadLine return null, which ends its loop once every
        // line is handled; a process still running after ten seconds is killed.
        game.StandardInput.Close();
        if (!game.WaitForExit(10000))
        {
            game.Kill();
        }
        return game.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void LaunchWithoutSteamDisablesSteam()
    {
        Assert.Equal("Scene Boot\nSteamworks.NET initialization failed!\nScene MainMenu\nWelcome Player\nSteam <color=#e67864>NOT</color> Connected\nButton disabled\nButton disabled\n", Play(Start(), "HostSteam", "JoinSteam"));
    }

    [Fact]
    public void HostSteamHostsThePlayersLobby()
    {
        Assert.Contains("Welcome Alice\nSteam Connected\nRich presence gamestatus = Hosting a Game\nRich presence connect = 42\nStatus: True connect: True\nScene Lobby\nAlice's Lobby\n1\n", Play(Start(Alice), "HostSteam"));
    }

    [Fact]
    public void JoinSteamJoinsTheFriendPickedInTheOverlay()
    {
        Assert.Contains("Friends\nConnecting to Steam ID 43\nScene Lobby\n", Play(Start(Alice + " STEAM_JOIN=43"), "JoinSteam"));
        Assert.EndsWith("Steam overlay: Friends\n", Play(Start(Alice + " STEAM_JOIN=friend"), "JoinSteam"));
    }

    [Fact]
    public void HostLANOpensLobbyTitledWithThisMachinesAddress()
    {
        Assert.Contains("Lobby\n" + IPAddressUtility.GetLocalIPAddress() + "\n1\n", Play(Start(), "HostLAN"));
    }

    [Fact]
    public void JoinLANReachesTheHostsLobby()
    {
        var host = Start(Alice);
        host.StandardInput.WriteLine("HostLAN");
        Task.Run(() => SpinWait.SpinUntil(() => host.StandardOutput.ReadLine() is null or "1")).Wait(10000);
        Assert.EndsWith("Lobby\n127.0.0.1\n", Play(Start(), "type 127.0.0.1", "JoinLAN"));
        Assert.Contains("1\n2\n", Play(host));
    }

    [Fact]
    public void SceneControllerLoadsOnlyScenesInTheBuild()
    {
        Assert.Matches("\nScene Lobby\n\nScene MainMenu\nWelcome Player\n.+\nButton disabled\nButton disabled\n$", Play(Start(), "LoadScene Lobby", "NextScene", "LoadScene 1", "LoadScene 3"));
    }
}
