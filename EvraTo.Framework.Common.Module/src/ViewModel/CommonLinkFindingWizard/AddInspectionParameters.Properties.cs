/*
 * Gives read-only access to the close callback, inspection and vessel-mapping flag held in private
 * fields, and adds two settable flags for summary state.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class AddInspectionParameters
    {

        public Action<Inspection> CloseAction => _closeAction;

        public Inspection Inspection => _inspection;

        public bool VesselMappingEnabled => _vesselMappingEnabled;

        public bool IsFromSummary { get; set; }

        public bool HasOverallSummary { get; set; }
    }
}
