/*
 * Static logging entry points used across the program for messages, warnings and errors. Each
 * method first checks the shared static Ignore flag, which starts false, and returns when it is
 * set.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// Log出力用
    /// </summary>
    public static class MyLogger
    {
        static bool Ignore = false;

        public static void Log(string message)
        {
            if(Ignore)
            {
                return;
            }
        }
        public static void Log(string message, params object[] args)
        {
            if (Ignore)
            {
                return;
            }
        }

        public static void LogWarning(string message)
        {
            if (Ignore)
            {
                return;
            }
        }

        public static void LogError(string message)
        {
            if (Ignore)
            {
                return;
            }
        }
    }
}
