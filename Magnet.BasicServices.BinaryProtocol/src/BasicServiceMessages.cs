namespace Magnet.BasicServices.BinaryProtocol.Messages
{
    /// <summary>
    /// Enumeration of all protocol messages. Each has its raw value (order) mapped with .NET class that represents that structure
    /// </summary>
    public enum BasicServiceMessages : short
    {
        /// <summary>
        /// Values are implicit and go on the wire as 16-bit numbers, so inserting or reordering a
        /// member shifts every later number. None is 0, LoginRequest 1, and so on up to
        /// GetCompanyInfoRequest at 21.
        /// </summary>
        None,
        LoginRequest,           //Send login name, password and application guid to login into the server
        LoginResponse,
        UserInfoRequest,        //Request for user id, first name and full name
        UserInfoResponse,
        KeepAliveRequest,       //To keepalive the connection
        LogoutRequest,      
        CreateChatRequest,      //To create a new chat instance
        CreateChatResponse,
        ChatMsgRequest,         //To send a chat message from one user to another
        ChatMsgResponse,
        ChatMsgMarkAsReadRequest,   //To mark as read a message
        ChatMsgNotification,    //Indicates other peer sent a new chat message
        ExceptionResponse,      //When something goes wrong, error notification yet obsolete (old version), so use MagnetExceptionResponse with stacktrace
        UserOnlineNotification, //Indicates other peer just logged in and is connected
        ListFileRequest,        //Retrieve all files on a channel
        ListFileResponse,
        UploadFilesRequest,     //Upload a file
        EmptyResponse,          //Generic server response
        DownloadFileRequest,    //Download a file
        DownloadFileResponse,
        GetCompanyInfoRequest,  //Return the company with offline messages settings
        /// <summary>
        /// The explicit 23 leaves 22 unassigned. The members after it continue implicitly from 24
        /// (GetUnreadChatMsgCountRequest) to 29 (ChatClosedNotification).
        /// </summary>
        GetCompanyInfoResponse = 23, // id 22 obsolete
        GetUnreadChatMsgCountRequest,   //Get unread chat message count for given customer (buddy)
        GetUnreadChatMsgCountResponse,
        GetUnreadChatMessagesRequest,   //Get unread chat messages (if offline) for given customer (buddy)
        GetUnreadChatMessagesResponse,
        LeaveChatRequest,       //Leave channel (channel is closed afterwards)
        ChatClosedNotification, //Indicates chat is ended
        /// <summary>
        /// Starts a separate block at 100, so UserChatStatusNotification is 101 through
        /// DumpUploadRequest at 104. Values 30 to 99 stay unassigned.
        /// </summary>
        MagnetExceptionResponse = 100,    //New exceptions with stack trace
        UserChatStatusNotification, //Indicates change in chat status (chat status message etc.)
        GetStorageInfoRequest,  //Get File Server storage info
        GetStorageInfoResponse, //File Server storage info
        /// <summary>
        /// Adding a member after this one gives it 105 and leaves the existing numbers unchanged.
        /// </summary>
        DumpUploadRequest       //Upload a debug file request
    }
}
