// Stand-in for the maker's Java activity com.ixmezo.ixmezobase.IxmezoMainActivity (the device side
// of IxmezoGate): what the device tells about itself, read from this machine, and the launch
// parameter the game was started with (from $IXMEZO_EXEC_PARAM).
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace com.ixmezo.ixmezobase
{
    public class IxmezoMainActivity
    {
        public static IxmezoMainActivity ixmezoActivity = new IxmezoMainActivity();

        static IxmezoMainActivity()
        {
            // A fresh start of the engine (Engine.Reset) is a fresh launch.
            Engine.resetting += () => ixmezoActivity = new IxmezoMainActivity();
        }

        private string execParam = Environment.GetEnvironmentVariable("IXMEZO_EXEC_PARAM") ?? string.Empty;
        private bool autoTime = true;

        // The device's id in Android's form (16 hex digits), derived from the machine's name.
        internal static string DeviceId()
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
            return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
        }

        public string getDeviceInfo()
        {
            return Environment.MachineName + " (" + RuntimeInformation.OSDescription + ", "
                + RuntimeInformation.OSArchitecture + ")";
        }

        public string getLanguage()
        {
            string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            // The invariant culture ("iv") is no language; a device without one set speaks English.
            return language == "iv" ? "en" : language;
        }

        // AdMob names a test device by the MD5 of its id, in upper-case hex.
        public string getAdmobDeviceID()
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(DeviceId())));
        }

        public string getGoogleAccount()
        {
            return Environment.UserName.ToLowerInvariant() + "@gmail.com";
        }

        public string getExecParam()
        {
            return execParam;
        }

        public void clearExecParam()
        {
            execParam = string.Empty;
        }

        public bool checkAutoTime()
        {
            return autoTime;
        }
    }
}
