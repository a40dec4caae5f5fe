/*
 * Wraps a list of service back-date entries; the list is null if the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes
{
    [DataContract]
    public class BackDateDetailsRequest
    {
        [DataMember]
        public List<BackDateServiceDetails> ServiceList { get; set; }
    }
}
