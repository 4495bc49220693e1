// Stand-in for Unity's Application, NetworkReachability, Screen, SystemInfo and Handheld (the device as this machine).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        // Set by Quit; the host ends the player when it sees it.
        public static bool quitRequested;

        public static int targetFrameRate = -1;

        // GAME_DATA (default ./data), as a full path; made if missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") is string s && s != "" ? s : "data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // GAME_NETWORK=none => NotReachable.
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("GAME_NETWORK") == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class SystemInfo
    {
        // Stable on this machine: SHA-1 of the host name, as 40 hex digits.
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = SHA1.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    public enum FullScreenMovieControlMode { Hidden = 3 }

    public static class Handheld
    {
        // No screen to play on: prints what would play.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("PlayFullScreenMovie: " + path + " colour " + bgColor + " mode " + controlMode);
            return true;
        }
    }
}
