/*
 * View model for the dialog that lists logbook types for a vessel. RefreshAsync stores the
 * caller's navigation callback, vessel id and name, then loads the EventType and LogbookRaisedUnit
 * lookups into LogbookTypeList. Each list entry carries a key dictionary and a navigate action.
 * Choosing an entry hands its dictionary to the stored callback and closes the dialog.
 * RefreshAsync must run before a selection, or no callback is set and the selection does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public class LogBookSelectionDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Callback supplied by the opening view model. While it is null a selection neither
        /// navigates nor closes the dialog.
        /// </summary>
        private Action<object> _navigateEnvManDetail;

        private string _vesselId;

        private string _vesselName;

        private SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> _logbookTypeList;
        #endregion

        #region Constructor
        public LogBookSelectionDialogViewModel() : base("Log Book")
        {

        }
        #endregion

        #region Properties
        public SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> LogbookTypeList
        {
            get { return _logbookTypeList; }
            set { Set(() => LogbookTypeList, ref _logbookTypeList, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A parameter of another type keeps the earlier callback and vessel values, but the list
        /// is still reloaded.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            var param = parameter as EnvironmentalManagementParameter;
            if (param != null)
            {
                _navigateEnvManDetail = param.NavigateEnvManDetail;
                _vesselId = param.VesselId;
                _vesselName = param.VesselName;
            }
            await GetEnvironmentalManagerAttributeListing();
        }

        /// <summary>
        /// Releases the previous list before fetching. On cancellation or an empty result
        /// LogbookTypeList stays null.
        /// </summary>
        private async Task GetEnvironmentalManagerAttributeListing()
        {
            var token = GetCurrentCancellationToken();
            List<Contracts.Custom.EnvironmentalManagement.EnvironmentalManagerAttributeLookup> _attributeList = null;
            if (LogbookTypeList != null)
            {
                LogbookTypeList.Cleanup();
                LogbookTypeList = null;
            }
            AddIsBusy();
            try
            {
                _attributeList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup> { EnvironmentAttributeLookup.EventType,  EnvironmentAttributeLookup.LogbookRaisedUnit }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_attributeList != null && _attributeList.Any())
            {
                // Entries are ordered by SortOrder. Each entry's dictionary holds the keys the
                // landing page's routing reads: LogbookTypeId, LogbookTypeName, VesselId and
                // VesselName. The landing page compares LogbookTypeId against the ECAZONE and SECA
                // key values to choose a destination.
                LogbookTypeList = new SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel>(NavigationContext, _attributeList.OrderBy(y => y.SortOrder).Select(x => new EnvironmentalManagerAttributeLookupViewModel(x, NavigationContext) { NavigateEnvManager = NavigateToEnviromentManagmentDetail }));
                LogbookTypeList.ForEach(x =>
                {
                    x.Paramters = new Dictionary<string, object>();
                    x.Paramters["LogbookTypeId"] = x.EalId;
                    x.Paramters["LogbookTypeName"] = x.Name;
                    x.Paramters["VesselId"] = _vesselId;
                    x.Paramters["VesselName"] = _vesselName;
                });
            }
        }

        /// <summary>
        /// To Navigate to Other Pages
        /// </summary>
        /// <param name="objectByKeys"></param>
        private void NavigateToEnviromentManagmentDetail(object objectByKeys)
        {
            // The dialog closes only after the callback has run.
            if (_navigateEnvManDetail != null)
            {
                _navigateEnvManDetail(objectByKeys);
                CloseAfterSave();
            }
        }



        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the callback as well as the list, so the dialog no longer reaches the view model
        /// that opened it.
        /// </summary>
        public override void Cleanup()
        {
            if (_logbookTypeList != null)
            {
                _logbookTypeList.Cleanup();
                _logbookTypeList = null;
            }
            _navigateEnvManDetail = null;
            base.Cleanup();
        }
        #endregion
    }
}
