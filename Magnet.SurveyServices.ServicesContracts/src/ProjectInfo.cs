/*
 * Data contract describing a project by its ID, name and inbox ID.
 */
using System.Runtime.Serialization;

namespace Magnet.SurveyServices.ServicesContracts
{
    [DataContract]
    public class ProjectInfo
    {
        [DataMember]
        public ulong ID;
        [DataMember]
        public string Name;
        [DataMember]
        public ulong InboxID;

        /// <summary>
        /// The protected parameterless constructor lets subclasses create an empty instance; other
        /// callers must use the full constructor.
        /// </summary>
        protected ProjectInfo() 
        {
        }
        
        public ProjectInfo(ulong iD, string name, ulong inboxID)
        {
            ID = iD;
            Name = name;
            InboxID = inboxID;
        }
    }
}
