/*
 * SEEMP list-detail screen. The base class is given a title and an icon, and this class supplies
 * the side list and detail view models through factory methods. RefreshAsync turns the incoming
 * parameter into _startParameter, which persists across refreshes. A dictionary parameter
 * overwrites its vessel and filter fields. In vessel view, the vessel id comes from the module
 * service and the vessel name is fetched later in the background; otherwise both come from the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP
{
    public class SEEMPStartViewModel : ListDetailViewModel<SeempHeaderResponseViewModel>
    {
        public SEEMPStartViewModel() :
                base("SEEMP", "SEEMP", new ResourceIcon("SEEMPGeometry"))
        {
        }

        private EnvironmentalManagementParameter _startParameter;



        /// <summary>
        /// If the parameter is null or a dictionary, the earlier _startParameter is kept and
        /// updated rather than replaced.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> param = null;

            // A dictionary supplies the filters directly; any other non-null parameter goes
            // through the transform.
            if (parameter is Dictionary<string, object>)
            {
                param = parameter as Dictionary<string, object>;
            }
            else if (parameter != null)
            {
                _startParameter = await ViewModelLocator.ParameterTransform.Transform(parameter);
            }

            // These two checks make sure _startParameter and its MenuItem exist before any field
            // below is assigned.
            if (_startParameter == null)
            {
                _startParameter = new EnvironmentalManagementParameter();
            }

            if (_startParameter.MenuItem == null)
            {
                _startParameter.MenuItem = new UserMenuItem();
            }

            if (param != null)
            {
                if (IsVesselView)
                {
                    // Without a non-blank vessel id, the menu item keeps whatever vessel it held
                    // before.
                    if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                    {
                        _startParameter.MenuItem.Identifier = VMService.ModuleService.VesselDetails.VesselId;
                        _startParameter.MenuItem.UserMenuItemType = UserMenuItemType.Vessel;

                        // This call is not awaited. DisplayText is filled in later, when the
                        // header response arrives.
                        var _ = GetVesselDetails(_startParameter.MenuItem.Identifier);
                    }
                }
                else
                {
                    _startParameter.MenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                    // The dictionary indexer throws if VesselId or VesselName is missing. A null
                    // value becomes an empty string.
                    _startParameter.MenuItem.Identifier = Convert.ToString(param["VesselId"]);
                    _startParameter.MenuItem.DisplayText = Convert.ToString(param["VesselName"]);
                }

                // FromDate and ToDate must both be present and must hold DateTime values, or this
                // cast throws. ActivityId is optional, and a value that is not a string becomes
                // null.
                _startParameter.FromDate = (DateTime)param["FromDate"];
                _startParameter.ToDate = (DateTime)param["ToDate"];
                _startParameter.ActivityId = param.ContainsKey("ActivityId") ? param["ActivityId"] as string : null;
            }
        }

        private async Task GetVesselDetails(string vesId)
        {
            VesselPreview response = null;

            AddIsBusy();
            // This replaces the view model's current token, so it also cancels any other work that
            // is using that token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancellation or a null response, the display text stays as it was.
            if (response != null)
            {
                _startParameter.MenuItem.DisplayText = response.Name;
            }
        }

        protected override void Initialise()
        {
            base.Initialise();
        }
        /// <summary>
        /// These factory methods give the base class the side list and the detail view model.
        /// </summary>
        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            return new SEEMPStartItemsViewModel(NavigationContext);
        }

        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            return new SEEMPStartItemViewModel(NavigationContext);
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
