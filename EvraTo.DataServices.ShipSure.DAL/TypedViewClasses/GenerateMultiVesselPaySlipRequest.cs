/*
 * Asks for payslips for a list of crew ids under one pay id, with a PayslipGenerationStage value.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class GenerateMultiVesselPaySlipRequest
    {
        public List<string> CrewIds { get; set; }
        public string PayId { get; set; }
        public PayslipGenerationStage PayslipGenerationFlag { get; set; }
    }
}
