/*
 * The user's projects: the members of the one selected, a new project by name, and Open, which
 * connects the session to the selected project and makes it the service's project.
 */
using System;
using System.Windows.Forms;
using EntUtils;
using Magnet.SurveyServicesModel;

namespace EntService
{
    public partial class ProjectManagerDlg : Form
    {
        /// <summary>
        /// The service whose App supplies both the server connection (App.Magnet) and the place
        /// where Open stores the opened project. It is set once in the constructor, before
        /// InitializeComponent, so the Load handler can rely on it.
        /// </summary>
        private BasicService m_Service;

        public ProjectManagerDlg(BasicService service)
        {
            m_Service = service;
            InitializeComponent();
        }

        /// <summary>
        /// The icon, centering and translation run before the server query. The dialog is therefore
        /// laid out even when GetProjects throws; in that case the list keeps only the rows added
        /// before the exception.
        /// </summary>
        private void ProjectManagerDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.ProjectManager;
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                foreach (Project project in m_Service.App.Magnet.GetProjects())
                    ProjectsList.Items.Add(new ProjectItem(project));
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void ProjectsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared before the null check, so an empty selection also leaves no
            // members from the previous project.
            MembersList.Items.Clear();
            ProjectItem item = (ProjectItem)ProjectsList.SelectedItem;
            if (item == null)
                return;
            try
            {
                foreach (ProjectMember member in item.Project.GetMembers())
                    MembersList.Items.Add(member.UserLogin);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The name is sent exactly as typed. Empty or duplicate names are left to the
                // server. If CreateProject throws, the edit keeps its text because Clear is
                // skipped.
                ProjectItem item = new ProjectItem(m_Service.App.Magnet.CreateProject(NameEdit.Text));
                ProjectsList.Items.Add(item);
                // Selecting the new row raises SelectedIndexChanged, which fills MembersList with
                // the new project's members.
                ProjectsList.SelectedItem = item;
                NameEdit.Clear();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            ProjectItem item = (ProjectItem)ProjectsList.SelectedItem;
            if (item == null)
                return;
            try
            {
                // The session project is replaced only if OpenProject returns. Setting
                // DialogResult then closes a modal dialog with OK. On failure the dialog stays
                // open, shows the message and leaves App.Project unchanged.
                m_Service.App.Project = m_Service.App.Magnet.OpenProject(item.Project);
                DialogResult = DialogResult.OK;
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
            // The label shows only the message, while ErrorLog.Report receives the whole
            // exception.
            ErrorLabel.Text = ex.Message;
            ErrorLog.Report(ex);
        }
    }
}
