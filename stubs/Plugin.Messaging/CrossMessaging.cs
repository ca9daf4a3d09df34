// Plain stand-in for Plugin.Messaging: the phone's mail, SMS and dialer; sending writes one line to the console.
using System;

namespace Plugin.Messaging
{
    public class CrossMessaging
    {
        public static CrossMessaging Current { get; } = new CrossMessaging();
        public CrossMessaging EmailMessenger { get { return this; } }
        public CrossMessaging SmsMessenger { get { return this; } }
        public CrossMessaging PhoneDialer { get { return this; } }
        /// <summary>
        /// Always true here, whatever the device; the plugin reports whether the device can
        /// actually send or call.
        /// </summary>
        public bool CanSendEmail { get { return true; } }
        public bool CanSendSms { get { return true; } }
        public bool CanMakePhoneCall { get { return true; } }

        public void SendEmail(string to, string subject, string message)
        {
            Console.WriteLine("Mail to " + to);
        }

        public void SendSms(string recipient)
        {
            Console.WriteLine("SMS to " + recipient);
        }

        public void MakePhoneCall(string number)
        {
            Console.WriteLine("Calling " + number);
        }
    }
}
