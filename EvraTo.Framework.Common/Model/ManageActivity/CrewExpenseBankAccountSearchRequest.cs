/*
 * Looks up a crew member's expense bank account by CrewId and AllotmentId, with a flag to skip the
 * expense payroll card check.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ManageActivity
{
    [DataContract]
    public class CrewExpenseBankAccountSearchRequest
    {
        [DataMember]
        public string AllotmentId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool SkipExpensePayrollCardCheck { get; set; }
    }
}
