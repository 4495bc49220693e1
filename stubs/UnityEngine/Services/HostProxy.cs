// Stand-in for the device's network route: System.Net requests (the game's own WebClient downloads)
// go only to hosts that GAME_HOSTS maps to this machine; any other host meets a closed local port.
using System;
using System.Net;

namespace UnityEngine
{
    class HostProxy : IWebProxy
    {
        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination)
        {
            return new Uri("http://" + (HostMap.Lookup(destination.Host) ?? "127.0.0.1:1") + "/");
        }

        public bool IsBypassed(Uri host)
        {
            return false;
        }
    }
}
