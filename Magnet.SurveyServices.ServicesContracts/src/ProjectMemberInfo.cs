/*
 * Data contract for a project member, identified by login and inbox ID.
 */
using System.Runtime.Serialization;

namespace Magnet.SurveyServices.ServicesContracts
{
    [DataContract]
    public class ProjectMemberInfo
    {
        [DataMember]
        public ulong UserInboxID;
        [DataMember]
        public string UserLogin;

        protected ProjectMemberInfo()
        {
        }
        
        /// <summary>
        /// The argument order is login first, then inbox ID, which is the reverse of the field
        /// order.
        /// </summary>
        public ProjectMemberInfo(string userLogin, ulong userInboxID)
        {
            UserLogin = userLogin;
            UserInboxID = userInboxID;
        }
    }
}
