/*
 * Holds one defect record as plain settable properties, covering identifiers, descriptive text,
 * schedule and closure dates, status flags and reschedule-request details, with no logic of its
 * own.
 */
using System;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
	public class DummyEntity
	{
		#region Public Fields
        public String DefectNumber { get; set; }
		public String CabinNo { get; set; }
		public String Description { get; set; }
		public String DwoId { get; set; }
		public String Equipment { get; set; }
		public String Name { get; set; }
		public String PlannedFor { get; set; }
		public String Priority { get; set; }
		/// <summary>
		/// Dates are nullable, so an unset date reads as null rather than DateTime.MinValue.
		/// </summary>
		public DateTime? ReportedDate { get; set; }
		public String Responsibility { get; set; }
		public String Title { get; set; }
		public String Type { get; set; }
        public String ReportedBy { get; set; }
        public DateTime? DueDate { get; set; }

        public DateTime? CreatedDate { get; set; }
        public bool IsDue { get; set; }
        public bool IsOverDueVisible { get; set; }
        public bool IsOverduePeriodVisible { get; set; }
        /// <summary>
        /// RescheduleCount is nullable and can be null, while SequenceNumber is a plain int that
        /// reads 0 until assigned.
        /// </summary>
        public int? RescheduleCount { get; set; }
        public string Status { get; set; }
        public string StatusShortCode { get; set; }
        public bool IsSpareAvailable { get; set; }
        public bool IsTemporaryFixed { get; set; }
        public string Category { get; set; }

        public string Department { get; set; }
        public DateTime? ClosedDate { get; set; }
        public DateTime? NewDueDate { get; set; }
        public DateTime? PreviousDueDate { get; set; }
        public DateTime? RequestedDueDate { get; set; }
        public string Reason { get; set; }
        public string RequesterName { get; set; }
        public string RequesterRank { get; set; }
        public string ApproverName { get; set; }
        public string ApproverRank { get; set; }
        public int SequenceNumber { get; set; }
        #endregion
    }
}
