// Stand-in for a field device (a surveying controller), which cannot be had here. Through the
// survey proxy it logs on as a device session and tells the server its device; while an office
// session follows it, it sends its clock as realtime data every second.
using System;
using System.Threading;
using Magnet.BasicServices.Proxy;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Proxy;
using Magnet.SurveyServices.Proxy.WCF;
using Magnet.SurveyServicesModel;

namespace MagnetDevice
{
    class Program
    {
        static SurveyWCFServiceProxy Proxy = new SurveyWCFServiceProxy();
        static ulong Session;
        static string DeviceID;
        static Timer Sender;

        /// <summary>
        /// MagnetDevice [login password [deviceID]]
        /// </summary>
        static void Main(string[] args)
        {
            string login = args.Length > 1 ? args[0] : "surveyor";
            string password = args.Length > 1 ? args[1] : "surveyor";
            DeviceID = args.Length > 2 ? args[2] : "DEVICE-1";
            Proxy.OnSurveyNotification += Proxy_OnSurveyNotification;
            Session = ((ISessionProxy)Proxy).PerformLogin(login, password, ServiceType.Device, true).SessionID;
            Proxy.SetSessionInfo(Session, new DeviceInfo("MagnetDevice", DeviceID, "0", "stand-in", "GNSS", "1.0", "1"), new ComputerInfo(Environment.MachineName, "PC", "0"), new ApplicationInfo("MagnetDevice", "1.0"));
            Console.WriteLine("MagnetDevice " + DeviceID + " logged on as " + login);
            Thread.Sleep(Timeout.Infinite);
        }

        static void Proxy_OnSurveyNotification(SurveyNotification Notification)
        {
            try
            {
                if (Notification is RealTimeStartRequestNotification)
                {
                    Console.WriteLine("realtime requested by " + ((RealTimeStartRequestNotification)Notification).SenderSessionInfo.UserLogin);
                    Proxy.AckRealTimeDataStartRequest(Session);
                    if (Sender != null)
                        Sender.Dispose();
                    Sender = new Timer(Send, null, 0, 1000);
                }
                else if (Notification is RealTimeStopRequestNotification)
                {
                    Console.WriteLine("realtime stopped");
                    Sender.Dispose();
                    Proxy.AckRealTimeDataStopRequest(Session);
                }
            }
            catch (MagnetException ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        static void Send(object state)
        {
            try
            {
                Proxy.SendRTData(Session, "<RealTimeData Device=\"" + DeviceID + "\" Time=\"" + DateTime.UtcNow.ToString("o") + "\" />");
            }
            catch (MagnetException ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
