/*
 * Base for a project member that takes part in the inbox object tree. It fixes the login at
 * construction, reports that login as Name, exposes the derived class's UserInbox as ObjectInbox,
 * and always returns no sub-objects, so a member is a leaf.
 */
using Magnet.BasicServicesModel;

namespace Magnet.SurveyServicesModel
{
    /// <summary>
    /// Base class for all ProjectMembers
    /// </summary>
    public abstract class ProjectMember : IObjectWithInbox
    {
        // Backing fields for properties.
        private string _UserLogin;

        public abstract Inbox UserInbox
        {
            get;
        }

        /// <summary>
        /// The Login name for the User.
        /// </summary>
        public string UserLogin
        {
            get { return _UserLogin; }
        }

        protected ProjectMember(string userLogin)
        {
            _UserLogin = userLogin;
        }

        public event SubObjectAddedDelegate SubObjectAdded;
        public event SubObjectRemovedDelegate SubObjectRemoved;

        #region IObjectWithInbox Members

        public string Name
        {
            get { return _UserLogin; }
        }

        public Inbox ObjectInbox
        {
            get { return UserInbox; }
        }

        /// <summary>
        /// Returns a fresh empty array on each call, never null, so callers can iterate without a
        /// null check.
        /// </summary>
        public IObjectWithInbox[] GetSubObjects()
        {
            return new IObjectWithInbox[0];
        }

        #endregion
    }
}
