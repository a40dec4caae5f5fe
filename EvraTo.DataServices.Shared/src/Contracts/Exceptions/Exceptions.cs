/*
 * Defines the two error types the service contracts carry: an in-process BusinessException holding
 * a category and a detail code, and a VServiceFault data contract that serializes a code, message,
 * help link and optional server diagnostics to the caller. The two types share no state, and the
 * fault is built directly from strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Exceptions
{
    [Serializable]
    public class BusinessException : Exception
    {
        /// <summary>
        /// Sets IsDetailSpecified to true; Category and Detail keep their enum default values until
        /// a caller assigns them.
        /// </summary>
        public BusinessException()
        {
            this.IsDetailSpecified = true;
        }

        /// <summary>
        /// Sets IsDetailSpecified to false, so the exception carries the message text while
        /// Category and Detail stay at their defaults.
        /// </summary>
        public BusinessException(string message)
            : base(message)
        {
            this.IsDetailSpecified = false;
        }

        public Enumerations.Exceptions.ExceptionCategory Category { get; set; }

        public Enumerations.Exceptions.BusinessExceptionDetail Detail { get; set; }

        /// <summary>
        /// Public setter, so callers can change the flag after construction and override what
        /// either constructor chose.
        /// </summary>
        public bool IsDetailSpecified { get; set; }
    }

    [DataContract]
    public class VServiceFault
    {
        private string _svccode;
        private string _svcmessage;
        private string _svchelpUrl;

        private string _svcServerError;
        private string _svcServerErrorCode;
        private string _svcInnerException;
        /// <summary>
        /// Nullable, so a fault with no log entry serializes the id as null rather than zero.
        /// </summary>
        private int? _svcErrorLogId;

        /// <summary>
        /// Leaves the server error, server error code and inner exception null and the log id
        /// without a value.
        /// </summary>
        public VServiceFault(string svcCode, string svcMessage, string svcUrl)
        {
            this._svccode = svcCode;
            this._svcmessage = svcMessage;
            this._svchelpUrl = svcUrl;
        }

        public VServiceFault(string svcCode, string svcMessage, string svcUrl, string svcServerError,
            string svcServerErrorCode, string svcInnerException, int? svcErrorLogId)
        {
            this._svccode = svcCode;
            this._svcmessage = svcMessage;
            this._svchelpUrl = svcUrl;

            this._svcServerError = svcServerError;
            this._svcServerErrorCode = svcServerErrorCode;
            this._svcInnerException = svcInnerException;
            this._svcErrorLogId = svcErrorLogId;
        }

        [DataMember]
        public string SvcMessage
        {
            get { return this._svcmessage; }
            set { this._svcmessage = value; }
        }

        [DataMember]
        public string SvcCode
        {
            get { return this._svccode; }
            set { this._svccode = value; }
        }

        [DataMember]
        public string SvcHelpUrl
        {
            get { return this._svchelpUrl; }
            set { this._svchelpUrl = value; }
        }

        [DataMember]
        public string SvcServerError
        {
            get { return this._svcServerError; }
            set { this._svcServerError = value; }
        }

        [DataMember]
        public string SvcServerErrorCode
        {
            get { return this._svcServerErrorCode; }
            set { this._svcServerErrorCode = value; }
        }

        [DataMember]
        public string SvcInnerException
        {
            get { return this._svcInnerException; }
            set { this._svcInnerException = value; }
        }

        [DataMember]
        public int? SvcErrorLogId
        {
            get { return this._svcErrorLogId; }
            set { this._svcErrorLogId = value; }
        }
    }
}
