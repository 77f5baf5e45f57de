// Stand-in for Steamworks.NET (Steam's sign-in does not run here): settings say who is signed in and whom they join.

namespace Steamworks;

public record struct GameRichPresenceJoinRequested_t(string m_rgchConnect);

public class Callback<T>
{
    internal static Action<T> handlers;

    public static Callback<T> Create(Action<T> func)
    {
        handlers += func;
        return new Callback<T>();
    }
}

public static class SteamAPI
{
    internal static readonly Queue<Action> queued = new();

    /// <summary>
    /// Succeeds only when STEAM_USER and a numeric STEAM_ID are set, where Steamworks.NET asks the
    /// running Steam client.
    /// </summary>
    public static bool Init() => SteamFriends.GetPersonaName() != null && ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_ID"), out _);

    public static void RunCallbacks()
    {
        while (queued.TryDequeue(out var callback))
        {
            callback();
        }
    }

    public static void Shutdown()
    {
    }
}

public static class SteamUser
{
    public static ulong GetSteamID() => ulong.Parse(Environment.GetEnvironmentVariable("STEAM_ID"));
}

public static class SteamFriends
{
    public static string GetPersonaName() => Environment.GetEnvironmentVariable("STEAM_USER");

    public static bool SetRichPresence(string pchKey, string pchValue)
    {
        Console.WriteLine("Rich presence " + pchKey + " = " + pchValue);
        return true;
    }

    public static void ActivateGameOverlay(string pchDialog)
    {
        Console.WriteLine("Steam overlay: " + pchDialog);
        if (Environment.GetEnvironmentVariable("STEAM_JOIN") is string connect)
        {
            SteamAPI.queued.Enqueue(() => Callback<GameRichPresenceJoinRequested_t>.handlers?.Invoke(new GameRichPresenceJoinRequested_t(connect)));
        }
    }
}
