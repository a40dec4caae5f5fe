/*
 * Data contract returning crew back-date details as a List<object>, with a nullable date up to
 * which payroll is closed. The serializer must know the runtime types of the list elements.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class BackDateDetailsResponse
    {
        [DataMember]
        public List<object> CrewBackDateDetails { get; set; }
        [DataMember]
        public DateTime? PayrollClosedTillDate { get; set; }
    }
}
