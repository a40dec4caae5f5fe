/*
 * Holds one attribute record of a job safety analysis, keyed by its own id and its job's ids, with
 * a type, name, approval time and active flag, all as plain properties.
 */
using System;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class DJSAAttributeDetail:EvraTo.Framework.Common.ViewModel.BaseViewModel
    {

        public string JadId { get; set; }

        public string JobId { get; set; }
        public string JslId { get; set; }
        public string Other { get; set; }
        public DateTime? ApprovalDateTime { get; set; }
        public bool IsActive { get; set; }
        public string AttributeType { get; set; }
        public string AttributeName { get; set; }
    }
}
