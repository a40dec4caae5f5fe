/*
 * Drives the dialog for adding or editing port activities for a vessel. RefreshAsync reads the ids
 * from a parameter dictionary and builds the header view model. It then loads the header data and
 * the currency and category lookups in parallel, and only after that builds the editable activity
 * collection, which needs the header start date. Edits in that collection call
 * RaiseCommandChanges, which re-evaluates SaveCommand. Saving validates every activity and sends
 * them all to the port planning service; on success it announces the change through the messenger
 * and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.AddTasks
{
    public class AddEditPortActivityDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Ids read from the refresh parameter. _vesselId and _posId are passed to the header and
        /// activity view models, while _parentId only goes into the message sent after a save.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _posId;

        #endregion

        #region Properties

        PortHeaderDetailsViewModel _headerDetails;
        public PortHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        PortActivityEditableCollection _portActivities;
        public PortActivityEditableCollection PortActivities
        {
            get { return _portActivities; }
            set { Set(() => PortActivities, ref _portActivities, value); }
        }

        List<Lookup> _categoryList;
        public List<Lookup> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        List<Lookup> _currencyList;
        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        #endregion

        #region Constructor

        public AddEditPortActivityDialogViewModel()
            : base("Port Activity", "Port Activity", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Order matters here. The ids must be extracted before the child view models are built
        /// with them, and the header must exist before GetDetailsAsync because the header fetch is
        /// skipped when it is null. The activities are built last because they read the loaded
        /// header start date. Later refreshes keep the existing header and collection and only
        /// reload data.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseHeaderDetails();
            await GetDetailsAsync();
            InitialisePortActivities();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property, so raising changes does not create the
            // command as a side effect.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;

            if (_portActivities != null && _portActivities.Any())
            {
                // The activity is validated first and then combined with && so that every activity
                // runs Validate and can show its errors. With three activities where only the
                // second fails, all three are validated and isValid ends false.
                _portActivities.ToList().ForEach(activity => isValid = activity.Validate() && isValid);
            }

            return base.Validate() && isValid;
        }

        #region Port Activity

        private void InitialisePortActivities()
        {
            if (_portActivities == null)
            {
                // ExternalChanges lets edits inside the collection call RaiseCommandChanges, which
                // is how CanSave notices when activities become dirty.
                PortActivities = new PortActivityEditableCollection(NavigationContext, _vesselId, _posId)
                {                    
                    ExternalChanges = RaiseCommandChanges
                };

                // Requires HeaderDetails.PortHeader to be set, which is why RefreshAsync awaits
                // the header fetch before calling this.
                PortActivities.DeafultFromDate = HeaderDetails.PortHeader.StartDate;
            }
        }

        #endregion

        #region Extract Parameters

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; is read, and any other parameter leaves the ids
        /// unchanged. All three keys must be present, because the dictionary indexer throws when a
        /// key is missing.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var dictionary = parameter as Dictionary<string, object>;

                if (dictionary != null)
                {
                    _vesselId = Convert.ToString(dictionary["VesselId"]);
                    _parentId = Convert.ToString(dictionary["ParentId"]);
                    _posId = Convert.ToString(dictionary["PosId"]);
                }
            }
        }

        #endregion

        #region Initialise Header Details

        private void InitialiseHeaderDetails()
        {
            if (_headerDetails == null)
            {
                HeaderDetails = new PortHeaderDetailsViewModel(NavigationContext, _vesselId, _posId);
            }
        }

        #endregion

        #region Get Details

        private async Task GetDetailsAsync()
        {
            // Each fetch and each save releases the previous current token and takes a new one.
            // The header request and both lookups share this token and run at the same time.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetHeaderDetails(token),
                GetLookups(token)
                );
        }

        private async Task GetHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            if(_headerDetails != null)
            {
                await HeaderDetails.GetHeaders(token);
            }
            RemoveIsBusy();
        }

        private async Task GetLookups(CancellationToken token)
        {
            await Task.WhenAll(
                GetCurrencyList(token),
                GetCategoryList(token)
                );
        }

        private async Task GetCurrencyList(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                 // A cancellation is swallowed and leaves CurrencyList as it was. The finally
                 // block keeps AddIsBusy and RemoveIsBusy paired either way.
                 CurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);            
            }
            catch (OperationCanceledException)
            {
                // never mind                    
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCategoryList(CancellationToken token)
        {
            AddIsBusy();

            List<Lookup> categoryList = null;

            try
            {
                categoryList =
                   await VMService
                   .DataService
                   .VesselServiceCoreAPI
                   .GetPosAttributeLookup(new List<PosAttributeLookupCode>
                           {
                               PosAttributeLookupCode.PortPlanningActivity
                           }
                       , token);
            }
            catch (OperationCanceledException)
            {
                // never mind                    
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing result leaves the previous CategoryList in place. Otherwise the
            // list is sorted by description, so Port Agency and Bunkering would show as Bunkering,
            // then Port Agency.
            if (categoryList != null && categoryList.Any())
            {
                CategoryList = categoryList.OrderBy(category => category.Description).ToList();
            }
        }

        #endregion

        #region Navigate Vessel

        private void NavigateVessel()
        {
            if(_headerDetails != null)
            {
                HeaderDetails.NavigateVessel();
            }
        }

        #endregion

        #region SAVE 
        RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private bool CanSave()
        {
            // Saving is offered only while at least one activity is dirty. An empty or missing
            // collection disables it.
            return _portActivities != null && _portActivities.Any(activity => activity.IsDirty);
        }

        private void Save()
        {
            if (Validate())
            {
                // SaveAsync is started without being awaited, so the command returns at once and
                // SaveAsync reports the outcome itself.
                var TBD = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();

            DataServices.Shared.Contracts.UpdateResponse<bool> result = null;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Every activity in the collection is sent, not only the dirty ones. A null list skips
            // the service call.
            List<PortPlanningActivityDetail> activities = GetActivities();

            try
            {

                if (activities != null)
                    result = await VMService.DataService.PortPlanningService.SavePortActivities(activities, true, token);
            }
            catch (OperationCanceledException)
            {
                // Never mind
            }
            finally
            {
                RemoveIsBusy();
            }


            // A cancelled call or a null list leaves result null, and the service can return a
            // false Result. Both cases take the failure branch.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Message, "Port activities saved successfully.");
                // IsPortPlanningActivity set to true is the flag that
                // PortActivitiesExpanderViewModel.OnPortActivitiesSaved checks before refreshing
                // its list.
                Messenger.Default.Send(new PortPlanningMessenger { ParentId = _parentId, IsPortPlanningActivity = true, PosId = _posId});
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Message, "Failed to save port activities.");
            }

        }

        private List<PortPlanningActivityDetail> GetActivities()
        {
            if (_portActivities != null && _portActivities.Any())
            {
                // Projects each row to its Entity, which is the data SaveAsync sends.
                return _portActivities.Select(activity => activity.Entity).ToList();
            }
            return null;
        }

        #endregion

        #region Navigate VMP

        RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Child view models are cleaned up before they are dropped. The commands are nulled so the
        /// lazy getters would build new ones on a later access.
        /// </summary>
        public override void Cleanup()
        {
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_portActivities != null)
            {
                _portActivities.Cleanup();
                _portActivities = null;
            }

            if (_categoryList != null)
            {
                _categoryList.Clear();
                _categoryList = null;
            }

            if(_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            _navigateVesselCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
        #endregion
    }
}
