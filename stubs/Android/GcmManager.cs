// Stand-in for the maker's Java push-notification manager com.ixmezo.gcm.GcmManager: registers
// for push messages (a token made from the sender id and the device), keeps the notification and
// night-mode settings, and keeps the local notifications (alarms) that the game sets.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using com.ixmezo.ixmezobase;
using UnityEngine;

namespace com.ixmezo.gcm
{
    public class GcmManager
    {
        private static GcmManager instance;

        static GcmManager()
        {
            // A fresh start of the engine (Engine.Reset) is a fresh device.
            Engine.resetting += () => instance = null;
        }

        private readonly Dictionary<int, Alarm> alarms = new Dictionary<int, Alarm>();
        private int nextAlarmId = 1;
        private string listener;
        private string token = string.Empty;
        private bool notiEnable = true;
        private bool nightMode;
        private int nightStartMinute;
        private int nightEndMinute;

        public static GcmManager getInstance()
        {
            if (instance == null)
            {
                instance = new GcmManager();
            }

            return instance;
        }

        // The alarms set and not cancelled, for tests.
        public IReadOnlyCollection<Alarm> Alarms
        {
            get { return alarms.Values; }
        }

        public void setListenerObjct(string objectPath)
        {
            listener = objectPath;
        }

        public void initGCM(string senderId)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(senderId + ":" + IxmezoMainActivity.DeviceId()));
            token = Convert.ToBase64String(hash).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public string getGCMTokken()
        {
            return token;
        }

        public string getNotiEnable()
        {
            return notiEnable ? "Y" : "N";
        }

        public void setNotiEnable(bool enable)
        {
            notiEnable = enable;
        }

        public void setNightMode(bool isNightMode, int startMinute, int endMinute)
        {
            nightMode = isNightMode;
            nightStartMinute = startMinute;
            nightEndMinute = endMinute;
        }

        public string getNightMode()
        {
            return nightMode ? "Y" : "N";
        }

        public int setAlarm(string title, string ticker, string msg, string imageURL, int msec)
        {
            Alarm alarm = new Alarm(nextAlarmId++, title, ticker, msg, imageURL, DateTime.Now.AddMilliseconds(msec));
            alarms[alarm.id] = alarm;
            return alarm.id;
        }

        public void cancelAlarm(int id)
        {
            alarms.Remove(id);
        }

        public void clearAlarm()
        {
            alarms.Clear();
        }

        public class Alarm
        {
            public Alarm(int id, string title, string ticker, string message, string imageURL, DateTime due)
            {
                this.id = id;
                this.title = title;
                this.ticker = ticker;
                this.message = message;
                this.imageURL = imageURL;
                this.due = due;
            }

            public readonly int id;
            public readonly string title;
            public readonly string ticker;
            public readonly string message;
            public readonly string imageURL;
            public readonly DateTime due;
        }
    }
}
