/*
 * Filters and pages a work basket query for one vessel: a date window, lists of status, job type,
 * reschedule type, department and responsibility ids, component, category and area ids, and many
 * Show flags that switch categories of work orders on or off. Page number and size travel with the
 * filters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkBasketDetailRequest
    {
        /// <summary>
        /// Criticality and OfficeApproval are ints rather than bools, so they can carry more than
        /// two states; the values are not defined in this class.
        /// </summary>
        [DataMember]
        public int Criticality { get; set; }
        [DataMember]
        public List<string> WorkOrderStatusIds { get; set; }
        /// <summary>
        /// ToDate is a non-nullable DateTime that defaults to DateTime.MinValue when not sent,
        /// while FromDate may be null.
        /// </summary>
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool ShowPreviousMonthsOverdue { get; set; }
        [DataMember]
        public bool ShowCurrentMonthOverdue { get; set; }
        [DataMember]
        public List<string> JobTypeIds { get; set; }
        [DataMember]
        public bool ShowDue { get; set; }
        /// <summary>
        /// Nullable Show flags can be left unset, separate from the plain bool flags that always
        /// arrive as true or false.
        /// </summary>
        [DataMember]
        public bool? ShowJSARequiredWorkOrders { get; set; }
        [DataMember]
        public int OfficeApproval { get; set; }
        /// <summary>
        /// PageNumber and PageSize default to zero when not sent; this class sets no defaults or
        /// limits.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public bool? ShowRoundsWorkOrder { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public List<string> RescheduleTypeIds { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool ShowAllScheduleTask { get; set; }
        [DataMember]
        public bool? ShowInRangeWorkOrders { get; set; }
        [DataMember]
        public bool CalculateRecurrence { get; set; }
        [DataMember]
        public List<string> DepartmentIds { get; set; }
        [DataMember]
        public List<string> ResponsibilityIds { get; set; }
        [DataMember]
        public bool? ServiceRequisitionRequired { get; set; }
        [DataMember]
        public bool? ShowCertificateAndTrainingRequiredWorkOrder { get; set; }
        [DataMember]
        public bool? ShowOffHire { get; set; }
        [DataMember]
        public bool? ShowReportEformRequiredWorkOrders { get; set; }
        [DataMember]
        public bool? ShowToolsRequiredWorkOrder { get; set; }
        [DataMember]
        public bool? WOWithAllocatedSpare { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public bool ShowOverDue { get; set; }
    }
}
