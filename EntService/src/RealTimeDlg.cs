/*
 * The devices connected to the server, one SessionItem each. Start asks the selected device for
 * its realtime data and hands the session to the host; Stop closes it.
 */
using System;
using System.Windows.Forms;
using EntUtils;
using Magnet.SurveyServicesModel;

namespace EntService
{
    public partial class RealTimeDlg : Form
    {
        /// <summary>
        /// Gives access to App.Magnet for listing connections and starting sessions, and to
        /// FireNewRealTimeSession for handing a session to the host.
        /// </summary>
        private BasicService m_Service;

        public RealTimeDlg(BasicService service)
        {
            m_Service = service;
            InitializeComponent();
        }

        private void RealTimeDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.RealTime;
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                // Adds one row per connection. If a connection throws partway through, the rows
                // added before it stay in the view.
                foreach (ProjectConnection connection in m_Service.App.Magnet.GetProjectConnections())
                {
                    // The array order, device id then user, matches the DeviceColumn and
                    // UserColumn order in the view.
                    SessionItem session = new SessionItem(connection.ConnectedDevice.DeviceID, connection.UserSession.UserLogin);
                    ListViewItem item = new ListViewItem(new string[] { session.DeviceId, session.User });
                    // The Tag carries the SessionItem so that Selected can recover it, along with
                    // any session started on that row.
                    item.Tag = session;
                    SessionsView.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private SessionItem Selected
        {
            // MultiSelect is off, so at most one row is selected; the first selected row is the
            // whole selection. The result is null when no row is selected.
            get { return SessionsView.SelectedItems.Count == 0 ? null : (SessionItem)SessionsView.SelectedItems[0].Tag; }
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            SessionItem session = Selected;
            if (session == null)
                return;
            try
            {
                // Each Start stores a new session in the row's item, replacing any earlier
                // reference. Stop then acts only on the latest one.
                session.Session = new RealTimeDataSession(m_Service.App.Magnet.StartRealTimeSession(session.DeviceId));
                // The session is stored before the host is told. If FireNewRealTimeSession throws,
                // Stop can still find and close the session.
                m_Service.FireNewRealTimeSession(session.Session);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            SessionItem session = Selected;
            // Does nothing for a row where Start never succeeded.
            if (session == null || session.Session == null)
                return;
            try
            {
                session.Session.Close();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void CloseButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowError(Exception ex)
        {
            ErrorLabel.Text = ex.Message;
            ErrorLog.Report(ex);
        }
    }
}
