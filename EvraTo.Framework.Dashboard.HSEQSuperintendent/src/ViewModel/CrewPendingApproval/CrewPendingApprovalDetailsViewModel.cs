/*
 * Feeds crew pending-approval data into a collection view model whenever Refresh receives
 * parameters for its own view key that pass the change check. The first accepted refresh reads the
 * overlap grace period from global settings, builds the collection, hooks its refresh-complete
 * event and creates its crew actions. Later refreshes only build a new request and ask the
 * collection to reload. Refresh does not await the load, and base.Refresh runs on every call,
 * whether or not the parameters matched. When a load completes, the export command's can-execute
 * state is raised again.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Sdcontracts.Enums.Common;
using System;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.CrewPendingApproval
{
    public class CrewPendingApprovalDetailsViewModel : TileViewModel
    {
        #region Field Declarations

        private bool _isInitialised;
        private string _selectedId;

        /// <summary>
        /// Stays zero when global settings are null, and is passed into the collection when it is
        /// built.
        /// </summary>
        private int _crewOverlapGracePeriod;
        #endregion

        #region Public Properties

        private CrewPendingApprovalCollectionViewModel _approvalList;
        public CrewPendingApprovalCollectionViewModel ApprovalList
        {
            get { return _approvalList; }
            set { Set(() => ApprovalList, ref _approvalList, value); }
        }

        #endregion

        #region Constructors

        public CrewPendingApprovalDetailsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(eventAggregator, "CrewPendingApprovalDetailsView")
        {

        }

        #endregion

        #region Class Methods

        public override void Refresh(DashboardContentParameters parameter)
        {
            // Passes on a changed filter with a non-zero type, on a type id that differs from the
            // last one or a first load, or on auto refresh.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("CrewPendingApprovalDetailsView") &&
                ((parameter.SelectedFilterId != _selectedId && parameter.TypeId != 0) ||
                !(parameter.TypeId == TypeId && _isInitialised) || parameter.IsAutoRefresh))
            {
                // The one-time setup runs before the flag is set, so the collection exists before
                // the first request is handed to it.
                if (!_isInitialised)
                {
                    InitializeDefaultValues();
                }

                _isInitialised = true;
                QueryParameterType parameterType = parameter.ParameterType;
                var selectedId = _selectedId = parameter.SelectedFilterId;
                string coyId = parameter.CoyId;
                TypeId = parameter.TypeId;
                // Not awaited; the collection fills in once its own refresh completes.
                _ = GetApprovalDetails(parameter.TypeId, selectedId, coyId, parameter.IsEnteringMgmt, parameter.IsLeftMgmt, parameter.IsLeavingMgmt);
            }

            // Outside the check, so it also runs for null parameters and for other view keys.
            base.Refresh(parameter);
        }

        private void InitializeDefaultValues()
        {
            if(VMService.ModuleService.GlobalSettings != null)
            {
                _crewOverlapGracePeriod = VMService.ModuleService.GlobalSettings.CrewOverlapGracePeriod;
            }
            ApprovalList = new CrewPendingApprovalCollectionViewModel(NavigationContext, _crewOverlapGracePeriod);
            // After each refresh the export command is asked to re-evaluate whether it can run.
            ApprovalList.OnRefreshComplete += OnApprovalListLoaded;
            ApprovalList.CreateCrewActions();
        }

        private async Task GetApprovalDetails(int typeId, string identifier, string coyId, bool isEnteringMgmt, bool isLeftMgmt, bool isLeavingMgmt)
        {
            var request = new CrewPendingApprovalRequest
            {
                TypeId = typeId,
                Identifier = identifier,
                CoyId = coyId,
                IsEnteringMgmt = isEnteringMgmt,
                IsLeftMgmt = isLeftMgmt,
                IsLeavingMgmt = isLeavingMgmt
            };

            await GetApprovalDetailsAsync(request);
        }

        private async Task GetApprovalDetailsAsync(CrewPendingApprovalRequest request)
        {
            // With no collection there is nothing to load, so the request is dropped.
            if (ApprovalList != null)
            {
                ApprovalList.ApprovalsRequest = request;
                await ApprovalList.RefreshAsync();
            }
        }
        
        private void OnApprovalListLoaded()
        {
            // Lets bound export controls enable or disable themselves once the loaded data is
            // known.
            if(ApprovalList != null && ApprovalList.ExportCommand != null)
            {
                ApprovalList.ExportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Forgets the last filter and releases the collection through its own cleanup, then clears
        /// it and drops it through the property so the view is notified.
        /// </summary>
        public override void Cleanup()
        {
            _selectedId = null;

            if (ApprovalList != null)
            {
                ApprovalList.Cleanup();
                ApprovalList.Clear();
                ApprovalList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
