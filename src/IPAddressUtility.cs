/*
 * Resolves this machine's host name through DNS and returns the first IPv4 address as text, used
 * for LAN hosting.
 */
using System.Net;
using System.Net.Sockets;

public static class IPAddressUtility
{
    public static string GetLocalIPAddress()
    {
        var host = Dns.GetHostEntry(Dns.GetHostName());
        foreach (var ip in host.AddressList)
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return ip.ToString();
            }
        }
        return "No address found!";
    }

}
