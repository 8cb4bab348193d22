/*
 * Holds a device id and a user name that are fixed at construction, plus a real-time data session
 * that is unset until it is assigned through Session.
 */
using System;

namespace EntService
{
    class SessionItem
    {
        RealTimeDataSession m_Session;
        public SessionItem(String deviceId, String user)
        {
            m_DeviceId = deviceId;
            m_User = user;
        }

        String m_DeviceId;
        public String DeviceId
        {
            get
            {
                return m_DeviceId;
            }
        }

        String m_User;
        public String User
        {
            get
            {
                return m_User;
            }
        }

        public RealTimeDataSession Session
        {
            get
            {
                return m_Session;
            }
            // The setter accepts any value, including null, without a check.
            set
            {
                m_Session = value;
            }
        }
    }

}
