namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The kind of a message shown to the user; it picks the icon and colour of the alert.
    /// </summary>
    public enum MessageType
    {
        /// <summary>Error.</summary>
        Error,

        /// <summary>Warning.</summary>
        Warning,

        /// <summary>Success.</summary>
        Success,

        /// <summary>Information.</summary>
        Information,

        /// <summary>Info.</summary>
        Info,

        /// <summary>Alert.</summary>
        Alert,

        /// <summary>Failure.</summary>
        Failure,

        /// <summary>Message.</summary>
        Message,

        /// <summary>Critical.</summary>
        Critical,

        /// <summary>Confirmation.</summary>
        Confirmation,

        /// <summary>Failed.</summary>
        Failed,

        /// <summary>Exclamation.</summary>
        Exclamation,

        /// <summary>ERROR.</summary>
        ERROR,

        /// <summary>SUCCESS.</summary>
        SUCCESS,

        /// <summary>Invalid.</summary>
        Invalid,

        /// <summary>Danger.</summary>
        Danger,

        /// <summary>INFO.</summary>
        INFO,

        /// <summary>INFORMATION.</summary>
        INFORMATION,

        /// <summary>Validation.</summary>
        Validation,

        /// <summary>Fail.</summary>
        Fail,

        /// <summary>Warn.</summary>
        Warn,

        /// <summary>CriticalError.</summary>
        CriticalError,

        /// <summary>OK.</summary>
        OK,

        /// <summary>Normal.</summary>
        Normal,

        /// <summary>warning.</summary>
        warning,

        /// <summary>Attention.</summary>
        Attention,

        /// <summary>BlockingError.</summary>
        BlockingError,

        /// <summary>ErrorMessage.</summary>
        ErrorMessage,

        /// <summary>Notification.</summary>
        Notification,

        /// <summary>Prompt.</summary>
        Prompt,

        /// <summary>Successful.</summary>
        Successful,

        /// <summary>error.</summary>
        error,

        /// <summary>Complete.</summary>
        Complete,

        /// <summary>Confirm.</summary>
        Confirm,

        /// <summary>Done.</summary>
        Done,

        /// <summary>InformationMessage.</summary>
        InformationMessage,

        /// <summary>OnlyMessage.</summary>
        OnlyMessage,

        /// <summary>Question.</summary>
        Question,

        /// <summary>WarningMessage.</summary>
        WarningMessage,

        /// <summary>info.</summary>
        info,

        /// <summary>APIResponse.</summary>
        APIResponse,

        /// <summary>Acknowledgement.</summary>
        Acknowledgement,

        /// <summary>AlertMessage.</summary>
        AlertMessage,

        /// <summary>CustomMessage.</summary>
        CustomMessage,

        /// <summary>Default.</summary>
        Default,

        /// <summary>None.</summary>
        None,

        /// <summary>Notice.</summary>
        Notice,

        /// <summary>Ok.</summary>
        Ok,

        /// <summary>Regular.</summary>
        Regular,

        /// <summary>Save.</summary>
        Save,

        /// <summary>Update.</summary>
        Update,

        /// <summary>WARNING.</summary>
        WARNING,

        /// <summary>success.</summary>
        success,

        /// <summary>AOK.</summary>
        AOK,

        /// <summary>Accept.</summary>
        Accept,

        /// <summary>Access.</summary>
        Access,

        /// <summary>Action.</summary>
        Action,

        /// <summary>ActionDenied.</summary>
        ActionDenied,

        /// <summary>Answer.</summary>
        Answer,

        /// <summary>Asterisk.</summary>
        Asterisk,

        /// <summary>CONFIRMATION.</summary>
        CONFIRMATION,

        /// <summary>CancelMessage.</summary>
        CancelMessage,

        /// <summary>Completed.</summary>
        Completed,

        /// <summary>Completion.</summary>
        Completion,

        /// <summary>Critcal.</summary>
        Critcal,

        /// <summary>DM3.</summary>
        DM3,

        /// <summary>Data.</summary>
        Data,

        /// <summary>InfoSuccess.</summary>
        InfoSuccess,

        /// <summary>Infomation.</summary>
        Infomation,

        /// <summary>InformationWithSuccessStatus.</summary>
        InformationWithSuccessStatus,

        /// <summary>Information_OK.</summary>
        Information_OK,

        /// <summary>Informational.</summary>
        Informational,

        /// <summary>Issue.</summary>
        Issue,

        /// <summary>NotValid.</summary>
        NotValid,

        /// <summary>Note.</summary>
        Note,

        /// <summary>Okay.</summary>
        Okay,

        /// <summary>Oops.</summary>
        Oops,

        /// <summary>SaveSuccess.</summary>
        SaveSuccess,

        /// <summary>Saved.</summary>
        Saved,

        /// <summary>SavedSuccessfully.</summary>
        SavedSuccessfully,

        /// <summary>Standard.</summary>
        Standard,

        /// <summary>Status.</summary>
        Status,

        /// <summary>Succeeded.</summary>
        Succeeded,

        /// <summary>SuccessMessage.</summary>
        SuccessMessage,

        /// <summary>SuccessOnly.</summary>
        SuccessOnly,

        /// <summary>Unsuccessful.</summary>
        Unsuccessful,

        /// <summary>ValidationError.</summary>
        ValidationError
    }
}
