using System.IO;
using System.Windows.Forms;
using Magnet.SurveyServices.Access;
using Magnet.SurveyServicesModel;

namespace EntService
{
    /// <summary>
    /// The service's state: the connection to the server, the logged-on session and the opened
    /// project; and the translation of every text it shows.
    /// </summary>
    public class EntApp
    {
        private static TranslateFile s_Translation = new TranslateFile();
        private MagnetSurveyService m_Magnet;
        private EntSession m_Session;
        private Project m_Project;
        private ELogonState m_LogonState = ELogonState.Offline;

        static EntApp()
        {
            // The table beside the assembly, when there is one; without it texts show as written.
            string file = Path.Combine(Path.GetDirectoryName(typeof(EntApp).Assembly.Location), "EntService.lng");
            if (File.Exists(file))
                s_Translation.Load(file);
        }

        /// <summary>
        /// Connects on first use (state Online); logging out disconnects.
        /// </summary>
        public MagnetSurveyService Magnet
        {
            get
            {
                if (m_Magnet == null)
                {
                    m_Magnet = new MagnetSurveyService();
                    m_LogonState = ELogonState.Online;
                }
                return m_Magnet;
            }
        }

        public EntSession Session
        {
            get { return m_Session; }
        }

        /// <summary>
        /// The project opened in the project manager.
        /// </summary>
        public Project Project
        {
            get { return m_Project; }
            set { m_Project = value; }
        }

        public string RegistryPath
        {
            get { return @"Software\Magnet\EntService\"; }
        }

        public ELogonState LogonState
        {
            get { return m_LogonState; }
        }

        public void Logon(string login, string password, bool disconnectExistingSession)
        {
            Magnet.Login(login, password, disconnectExistingSession);
            m_Session = new EntSession(this, login);
            m_LogonState = ELogonState.Logon;
        }

        /// <summary>
        /// Logs out when logged on, and disconnects even when the logout fails.
        /// </summary>
        public void Logout()
        {
            if (m_Magnet == null)
                return;
            m_LogonState = ELogonState.Logout;
            try
            {
                if (m_Session != null)
                    m_Magnet.Logout();
            }
            finally
            {
                m_Magnet.Dispose();
                m_Magnet = null;
                m_Session = null;
                m_Project = null;
                m_LogonState = ELogonState.Offline;
            }
        }

        public static string Translate(string text)
        {
            return s_Translation.Translate(text);
        }

        /// <summary>
        /// Translates the texts of a control and its children; what the user types is left alone.
        /// </summary>
        public static void TranslateControls(Control control)
        {
            if (!(control is TextBoxBase))
                control.Text = Translate(control.Text);
            foreach (Control child in control.Controls)
                TranslateControls(child);
        }
    }
}
