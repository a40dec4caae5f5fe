/*
 * Holds lube oil setup state as plain settable properties on a BaseViewModel subclass, with no
 * logic of its own, so code sharing one instance can read or replace each value.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil

{
    public class LubeOilSetupSharedData : BaseViewModel
    {
        public VesselHeaderDetailViewModel VesselHeaderDetail { get; set; }
        /// <summary>
        /// No property has an initializer, so this list and every other property stays null until
        /// assigned.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarcy { get; set; }
        public ComponentMainViewModel ComponentDetails { get; set; }
        public string PtrId { get; set; }
        public string PgrId { get; set; }
        public LubeOilGradesScrollCollectionViewModel MappedGradesScrollCollection { get; set; }
        public SaveLubeOilComponentGradeMappingReq SaveLubeOilMapGradesRequest { get; set; }
    }
}
