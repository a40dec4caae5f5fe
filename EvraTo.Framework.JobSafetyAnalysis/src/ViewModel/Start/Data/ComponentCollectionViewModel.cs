/*
 * Collects the component detail items for one vessel and, on Add, opens the component mapping view
 * seeded with the identifiers already in the list. The vessel id, the vessel name and the optional
 * system area are fixed at construction and passed unchanged to that navigation. ComponentIds is
 * rebuilt on each Add rather than kept in step with Items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class ComponentCollectionViewModel : BaseEntityCollection<JSAComponentDetailViewModel>
    {
        private List<string> _componentIds;
        public List<string> ComponentIds
        {
            get
            {
                return _componentIds;
            }
            set
            {
                Set(() => ComponentIds, ref _componentIds, value);
            }
        }

        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Stays null when the three-argument constructor is used, and that null is forwarded to
        /// the navigation as is.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _systemArea;
        public ComponentCollectionViewModel(INavigationContext context, string vesselId, string vesselName) : base(context)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
        }

        public ComponentCollectionViewModel(INavigationContext context, string vesselId, string vesselName, ComponentCategoryTreeResponseViewModel systemArea) : base(context)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            _systemArea = systemArea;
        }

        protected override Task Refresh(CancellationToken token)
        {
            return base.Refresh(token);
        }


        protected override void ExecuteAdd()
        {
            // A null or empty Items list opens the map view with null instead of an empty list, so
            // it receives no preselected ids.
            if(Items != null && Items.Any())
            {
                // A new list is assigned on each Add, so the setter sees a new reference and ids
                // from an earlier Add are dropped; items with PtrId A then B give [A, B] in item
                // order.
                ComponentIds = new List<string>();
                foreach (var item in Items)
                {
                    ComponentIds.Add(item.PtrId);
                }
                // The module key comes from the default VesselModules value, the same in both
                // branches.
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateMapComponent(NavigationContext, _vesselId, _vesselName,ComponentIds, _systemArea, EnumsHelper.GetKeyValue(default(VesselModules)));
            }
            else
            {
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateMapComponent(NavigationContext, _vesselId, _vesselName, null,_systemArea, EnumsHelper.GetKeyValue(default(VesselModules)));
            }
        }

        /// <summary>
        /// Add stays enabled even with no items, which leads to the else branch above.
        /// </summary>
        protected override bool CanAdd()
        {
            return true;
        }
    }
}
