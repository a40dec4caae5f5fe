/*
 * Holds one risk assessment entry of a job: the work activity, system area, originator, reference
 * number, an assessment interval with last and next assessment dates, an active flag, and the
 * hazards assessed under it.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class DJSARiskAssessmentDetail: EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        public string JraId { get; set; }
        public string JobId { get; set; }
        public string RavId { get; set; }
        public string WorkActivityId { get; set; }
        public string WorkActivityDescription { get; set; }
        public string SystemAreaId { get; set; }
        public string Originator { get; set; }
        public int RefNumber { get; set; }
        public int Interval { get; set; }
        public DateTime? LastAssessment { get; set; }
        public DateTime? NextAssessment { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until assigned.
        /// </summary>
        public List<JSAHazardDetail> HazardList { get; set; }
    }
}
