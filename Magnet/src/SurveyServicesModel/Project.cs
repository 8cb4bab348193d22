using System;
using Magnet.BasicServicesModel;

namespace Magnet.SurveyServicesModel
{
    /// <summary>
    ///  Base class for Project objects.
    /// </summary>
    public abstract class Project : IObjectWithInbox, IDisposable
    {
        /// <summary>
        /// Delegate for OnUserAdded.
        /// </summary>
        /// <param name="Member">The member added to the project.</param>
        public delegate void UserAddedToProjectDelegate(ProjectMember Member);

        /// <summary>
        /// Event fired when a User is added.
        /// </summary>
        public event UserAddedToProjectDelegate UserAddedToProject;

        /// <summary>
        /// Delegate for OnUserRemoved
        /// </summary>
        /// <param name="Member">The member removed from the project.</param>
        public delegate void UserRemovedFromProjectDelegate(ProjectMember Member);

        /// <summary>
        /// Event fired when a User is removed.
        /// </summary>
        public event UserRemovedFromProjectDelegate UserRemovedFromProject;

        /// <summary>
        /// Protected so derived classes can rename a project; ProjectID has no such access and
        /// stays fixed after construction.
        /// </summary>
        protected string _Name;

        public string Name 
        {
            get { return _Name;  }
        }

        // Backing field for ProjectID.
        private ulong _ProjectID;

        /// <summary>
        /// Returns all members of the Project.
        /// </summary>
        /// <returns>The members of this project.</returns>
        public abstract ProjectMember[] GetMembers();

        public ulong ProjectID
        {
          get { return _ProjectID; }
        }

        public abstract Inbox ProjectInbox
        {
            get;
        }

        public event SubObjectAddedDelegate SubObjectAdded;
        public event SubObjectRemovedDelegate SubObjectRemoved;

        /// <summary>
        /// Destructor.
        /// </summary>
        ~Project()
        {
            // Called from the finalizer with false, so overrides must not touch other managed
            // objects on that path.
            Dispose(false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Name">The displayName of the Project</param>
        /// <param name="ProjectID">The ID of the Project.</param>
        protected Project(string Name, ulong ProjectID)
        {
            // Name and ID are stored unchecked; ToString returns this name, so a null name gives a
            // null string.
            _Name = Name;
            _ProjectID = ProjectID;
        }

        #region IObjectWithInbox Members

        public Inbox ObjectInbox
        {
            get { return ProjectInbox; }
        }

        /// <summary>
        /// A project's sub-objects are its members; this relies on a ProjectMember array converting
        /// to an IObjectWithInbox array.
        /// </summary>
        public IObjectWithInbox[] GetSubObjects()
        {
            return GetMembers();
        }

        #endregion

        /// <summary>
        /// Fire SubObjectAdded
        /// </summary>
        /// <param name="ObjectWithInbox">The added object.</param>
        protected void FireSubObjectAdded(IObjectWithInbox ObjectWithInbox)
        {
            // Guards against a NullReferenceException when nobody has subscribed.
            if (SubObjectAdded != null)
            {
              SubObjectAdded(ObjectWithInbox);
            }
        }

        /// <summary>
        /// FIreSubObjectRemoved
        /// </summary>
        /// <param name="ObjectWithInbox">The removed object.</param>
        protected void FireSubObjectRemoved(IObjectWithInbox ObjectWithInbox)
        {
            if (SubObjectRemoved != null)
            {
                SubObjectRemoved(ObjectWithInbox);
            }
        }

        /// <summary>
        /// Returns the name of thsi project.
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }

        /// <summary>
        /// Fire UserAdded event.
        /// </summary>
        /// <param name="Member">The added member.</param>
        protected void FireUserAddedToProject(ProjectMember Member)
        {
            if (UserAddedToProject != null)
            {
                UserAddedToProject(Member);
            }
        }

        /// <summary>
        /// Fire UserRemoved event.
        /// </summary>
        /// <param name="Member">The removed member.</param>
        protected void FireUserRemovedFromProject(ProjectMember Member)
        {
            if (UserRemovedFromProject != null)
            {
                UserRemovedFromProject(Member);
            }
        }

        /// <summary>
        /// Callback for Derived classes.
        /// </summary>
        /// <param name="Disposing">If true release all resources.</param>
        protected virtual void Dispose(bool Disposing)
        {
        }

        /// <summary>
        /// Realease resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs first, then finalization is suppressed so the finalizer's
            // Dispose(false) does not run afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
