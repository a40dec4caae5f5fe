/*
 * Request data contract with a list of crew allotment bank details and a separate list of
 * transaction dates. Nothing here ties an allotment to a date by position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewAllotmentDetailRequest
    {
        [DataMember]
        public List<CrewAllotmentBankDetails> AllotmentList { get; set; }
        [DataMember]
        public List<DateTime> TransactionDateList { get; set; }
    }
}
