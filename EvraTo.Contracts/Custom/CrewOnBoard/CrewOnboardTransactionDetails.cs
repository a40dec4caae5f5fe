/*
 * Pairs a list of column headers with a list of onboard transaction rows, so one response carries
 * both the headers and the rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class CrewOnboardTransactionDetails
    {
        [DataMember]
        public List<OBColumnHeader> OBColumnHeaders { get; set; }
        [DataMember]
        public List<OnboardTransactionDetails> OnboardTransactionDetails { get; set; }
    }
}
