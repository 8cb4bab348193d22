using System.Collections.Generic;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Access;
using Magnet.SurveyServicesModel;

namespace EntService
{
    public class EntSession
    {
        string m_Login;
        EntApp m_App;

        public EntSession(EntApp app, string login)
        {
            m_Login = login;
            m_App = app;
            m_RecentUsers = new RecentList(this, "Users");
            Advise();
        }

        ~EntSession()
        {
            Unadvise();
        }

        public string Login
        {
            get
            {
                return m_Login;
            }
        }

        public EntApp App
        {
            get
            {
                return m_App;
            }
        }

        public MagnetSurveyService Magnet
        {
            get
            {
                return m_App.Magnet;
            }
        }

        public Project Project
        {
            get
            {
                return m_App.Project;
            }
        }

        public string RegistryPath
        {
            get
            {
                return m_App.RegistryPath + m_Login + "\\";
            }
        }


        RecentList m_RecentUsers = null;
        public RecentList RecentUsers
        {
            get
            {
                return m_RecentUsers;
            }
        }


        List<Chat> m_Chats;
        public List<Chat> Chats
        {
            get
            {
                return m_Chats;
            }
        }

        void Advise()
        {
        }

        void Unadvise()
        {
        }
    }
}
