/*
 * Handles EU MRV add/edit navigation for one vessel, as a list/detail page whose side list and
 * detail pane are built from the shared NavigationContext. Refresh turns its parameter into a
 * dictionary, records the page address through SetURL, and then refreshes the base list with a
 * menu item built from the vessel id and name.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
    public class AddEditEumrvNavigationViewModel : ListDetailViewModel<EumrvDetailSearchResponseViewModel>
    {
        private string _vesselId;

        public AddEditEumrvNavigationViewModel()
            : base("EU MRV", "EU MRV", new ResourceIcon("EUMRVGeometry"))
        {
        }

        // Sidelist
        protected override INavigationChildCollection CreateSideList()
            => new EumrvDetailsItemsViewModel(NavigationContext);

        // Detail
        protected override INavigationChild CreateDetail()
            => new EumrvDetailsItemViewModel(NavigationContext);

        /// <summary>
        /// Accepts either a string, which ContextDataHelper parses into a dictionary, or a ready
        /// dictionary. Any other type leaves param null. In that case the URL is still set with
        /// null Param, but base.Refresh is skipped and _vesselId keeps its earlier value.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> param = null;
            if (parameter != null && parameter is string)
                param = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), parameter as string) as Dictionary<string, object>;
            else if (parameter is Dictionary<string, object>)
                param = parameter as Dictionary<string, object>;

            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(param),
                NavigationDetails = new PageSourceNavigationDetails() { ModuleName = "EnvironmentalManagement", ViewName = "AddEditEumrvNavigationView", Param = param }
            });

            // The dictionary indexer needs both "VesselId" and "VesselName" keys, or it throws
            // KeyNotFoundException. Non-string values become null through the as casts.
            if (param != null)
            {
                _vesselId = param["VesselId"] as string;
                var vesselName = param["VesselName"] as string;
                UserMenuItem menuItem = new UserMenuItem { DisplayText = vesselName, Identifier = _vesselId };
                base.Refresh(menuItem);
            }
        }
    }
}
