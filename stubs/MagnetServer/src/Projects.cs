// Stand-in for the Magnet enterprise server: projects, their members and inboxes, and the
// administrator's console commands. All state is in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.SurveyServices.ServicesContracts;

namespace MagnetServer
{
    class Project
    {
        public ProjectInfo Info;
        // Each member has an inbox of its own in the project.
        public Dictionary<string, ulong> Members = new Dictionary<string, ulong>();
    }

    partial class MagnetService : IProjectService
    {
        readonly Dictionary<ulong, Project> Projects = new Dictionary<ulong, Project>();

        Project GetProject(ulong projectID, Session session)
        {
            Project project;
            if (!Projects.TryGetValue(projectID, out project) || !project.Members.ContainsKey(session.Login))
                throw Fault(30001, "Unknown project.");
            return project;
        }

        /// <summary>
        /// Project notifications go to the sessions of the project's members.
        /// </summary>
        void ToMembers(Project project, ProjectNotificationDataContract notification)
        {
            notification.ProjectInformation = project.Info;
            foreach (Session session in Sessions.Values.Where(s => project.Members.ContainsKey(s.Login)))
                session.ProjectQueue.Add(notification);
        }

        public ProjectInfo[] GetProjects(ulong SessionID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                return Projects.Values.Where(p => p.Members.ContainsKey(session.Login)).Select(p => p.Info).ToArray();
            }
        }

        /// <summary>
        /// The creator becomes the first member.
        /// </summary>
        public ProjectInfo CreateProject(ulong SessionID, string ProjectName)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                Project project = new Project { Info = new ProjectInfo(NextID(), ProjectName, NewInbox()) };
                project.Members[session.Login] = NewInbox();
                Projects.Add(project.Info.ID, project);
                ToMembers(project, new ProjectCreatedNotificationDataContract());
                Console.WriteLine("project " + project.Info.ID + " \"" + ProjectName + "\" created by " + session.Login);
                return project.Info;
            }
        }

        public ProjectMemberInfo[] GetProjectUsers(ulong SessionID, ulong ProjectID)
        {
            lock (Lock)
                return GetProject(ProjectID, Get(SessionID)).Members.Select(m => new ProjectMemberInfo(m.Key, m.Value)).ToArray();
        }

        public ProjectInfo ConnectToProject(ulong SessionID, ulong ProjectID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                session.Project = GetProject(ProjectID, session).Info;
                DeviceStatus(session);
                return session.Project;
            }
        }

        public IAsyncResult BeginReceiveProjectNotification(ulong SessionID, AsyncCallback callback, object state)
        {
            return Poll(Locked(SessionID).ProjectQueue, callback, state);
        }

        public ProjectNotificationDataContract EndReceiveProjectNotification(IAsyncResult result)
        {
            return EndPoll<ProjectNotificationDataContract>(result);
        }

        /// <summary>
        /// delete &lt;projectID&gt; | add &lt;projectID&gt; &lt;login&gt; | remove &lt;projectID&gt; &lt;login&gt;
        /// </summary>
        public string Command(string line)
        {
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            ulong projectID;
            Project project;
            lock (Lock)
            {
                if (words.Length < 2 || !ulong.TryParse(words[1], out projectID) || !Projects.TryGetValue(projectID, out project))
                    return "unknown project";
                string login = words.Length > 2 ? words[2] : "";
                ulong inboxID;
                if (words[0] == "delete")
                {
                    ToMembers(project, new ProjectDeletedNotificationDataContract());
                    Projects.Remove(projectID);
                    foreach (Session session in Sessions.Values.Where(s => s.Project == project.Info))
                        session.Project = null;
                    return "project " + projectID + " deleted";
                }
                if (words[0] == "add" && Users.ContainsKey(login) && !project.Members.ContainsKey(login))
                {
                    project.Members[login] = NewInbox();
                    ToMembers(project, new UserAddedToProjectNotificationDataContract { ProjectMember = new ProjectMemberInfo(login, project.Members[login]) });
                    return login + " added to project " + projectID;
                }
                if (words[0] == "remove" && project.Members.TryGetValue(login, out inboxID))
                {
                    ToMembers(project, new UserRemovedFromProjectNotificationDataContract { ProjectMember = new ProjectMemberInfo(login, inboxID) });
                    project.Members.Remove(login);
                    return login + " removed from project " + projectID;
                }
                return "unknown command, or unknown or unchanged member";
            }
        }
    }
}
