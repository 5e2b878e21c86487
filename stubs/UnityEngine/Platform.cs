// Stand-in for the engine's platform services: Debug, Time, Application, Screen, AudioListener
// and WWW. Application.persistentDataPath can be set by the host; OpenURL prints the address and
// opens nothing; Quit ends the host's loop. WWW reads the local file of a file:// address.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.Error.WriteLine(_message);
        }

        public static void LogError(object _message)
        {
            Console.Error.WriteLine("Error: " + _message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float _deltaTime)
        {
            deltaTime = _deltaTime;
            time += _deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        OSXPlayer,
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// Where saves go; the folder is created when read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SchoolProject");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static RuntimePlatform platform { get; set; }

        /// <summary>
        /// Set by Quit; the host ends its loop.
        /// </summary>
        public static bool isQuitting { get; private set; }

        public static void OpenURL(string _url)
        {
            Console.WriteLine("Open URL: " + _url);
        }

        public static void Quit()
        {
            isQuitting = true;
        }

        internal static void Reset()
        {
            isQuitting = false;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class WWW : IDisposable
    {
        private const string filePrefix = "file://";

        public WWW(string _url)
        {
            text = File.ReadAllText(_url.StartsWith(filePrefix) ? _url.Substring(filePrefix.Length) : _url);
        }

        public string text { get; }
        public bool isDone { get { return true; } }

        /// <summary>
        /// The file is read whole when the request is made, so there is nothing left to release.
        /// </summary>
        public void Dispose() { }
    }
}
