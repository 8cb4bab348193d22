/*
 * Data contracts for the project notifications returned by EndReceiveProjectNotification. The base
 * type carries the affected project. Its KnownType entries let the serializer send and rebuild the
 * four subtypes wherever the base type is declared, and the two membership subtypes also carry the
 * member involved.
 */
using System.Runtime.Serialization;
namespace Magnet.SurveyServices.ServicesContracts
{
    /// <summary>
    /// A new subtype that is not added to these KnownType attributes cannot be sent where the base
    /// type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UserAddedToProjectNotificationDataContract))]
    [KnownType(typeof(UserRemovedFromProjectNotificationDataContract))]
    [KnownType(typeof(ProjectCreatedNotificationDataContract))]
    [KnownType(typeof(ProjectDeletedNotificationDataContract))]
    public class ProjectNotificationDataContract
    {
        [DataMember]
        public ProjectInfo ProjectInformation;
    }

    [DataContract]
    public class ProjectCreatedNotificationDataContract : ProjectNotificationDataContract
    {
    }

    [DataContract]
    public class ProjectDeletedNotificationDataContract : ProjectNotificationDataContract
    {
    }

    [DataContract]
    public class UserAddedToProjectNotificationDataContract : ProjectNotificationDataContract
    {
        [DataMember]
        public ProjectMemberInfo ProjectMember;
    }

    [DataContract]
    public class UserRemovedFromProjectNotificationDataContract : ProjectNotificationDataContract
    {
        [DataMember]
        public ProjectMemberInfo ProjectMember;
    }
}
