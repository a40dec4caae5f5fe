/*
 * Holds one failure message; IBANValidateResponse carries a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class IBANReqFailedMessage
    {
        [DataMember]
        public string Message { get; set; }
    }
}
