/*
 * Wraps a Project so that a list control, which shows an item's ToString, displays the project's
 * name while the project object stays reachable through Project.
 */
using Magnet.SurveyServicesModel;

namespace EntService
{
    class ProjectItem
    {
        private Project m_Project;

        public ProjectItem(Project project)
        {
            m_Project = project;
        }

        public Project Project
        {
            get
            {
                return m_Project;
            }
        }

        public override string ToString()
        {
            return m_Project.Name;
        }
    }
}
