/*
 * Reports the outcome of an update as a success flag and an error message, plus two identifier
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class APIUpdateResponse
    {
        /// <summary>
        /// Not nullable, so a reply that lacks this member reads as false.
        /// </summary>
        [DataMember]
        public bool IsOperationSuccess { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string Cvd_Id { get; set; }
        [DataMember]
        public string Ett_Id { get; set; }
    }
}
