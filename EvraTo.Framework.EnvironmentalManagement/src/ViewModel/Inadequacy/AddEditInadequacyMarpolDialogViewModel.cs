/*
 * Backs the add/edit dialog for a port inadequacy (discharge) record. Refresh reads the navigation
 * parameter, chooses edit or add, wraps either a copy of the shared record or a new one in a
 * PortInadequacyRecordsViewModel, and subscribes to that wrapper's property changes. Lookups load
 * asynchronously: annex types once in Initialise, and category lists per category type through a
 * dictionary cache filled as fetches complete. Changes on the record reload waste types when the
 * Marpol type changes, default the problem when the facility is unavailable, and re-evaluate the
 * save command. Saving needs a dirty navigation context and a valid record; it then broadcasts an
 * EntityChangedMessage and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy
{
    public class AddEditInadequacyMarpolDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Identifier of the navigation menu item; only used in Refresh to decide between edit and
        /// add.
        /// </summary>
        private string _vesselId;
        private List<Lookup> _annexTypesByDescription;
        /// <summary>
        /// Category lists cached by category type. Created on first use, filled only when a fetch
        /// returns a non-null list, and set back to null in Cleanup.
        /// </summary>
        private Dictionary<EnvironmentCategoriesType, List<CategoriesDetail>> _dischargeTypeListByMarpolType = null;
        private List<CategoriesDetail> _wasteTypes;
        private List<CategoriesDetail> _problemEncounteredList;
        private PortInadequacyRecordsViewModel _portInadequacyRecords;

        /// <summary>
        /// Gets or sets the annex types by description.
        /// </summary>
        /// <value>
        /// The annex types by description.
        /// </value>
        public List<Lookup> AnnexTypesByDescription
        {
            get { return _annexTypesByDescription; }
            set { Set(() => AnnexTypesByDescription, ref _annexTypesByDescription, value); }
        }

        /// <summary>
        /// Gets or sets the waste types.
        /// </summary>
        /// <value>
        /// The waste types.
        /// </value>
        public List<CategoriesDetail> WasteTypes
        {
            get { return _wasteTypes; }
            set { Set(() => WasteTypes, ref _wasteTypes, value); }
        }

        /// <summary>
        /// Gets or sets the problem encountered list.
        /// </summary>
        /// <value>
        /// The problem encountered list.
        /// </value>
        public List<CategoriesDetail> ProblemEncounteredList
        {
            get { return _problemEncounteredList; }
            set { Set(() => ProblemEncounteredList, ref _problemEncounteredList, value); }
        }

        /// <summary>
        /// Gets or sets the port inadequacy records.
        /// </summary>
        /// <value>
        /// The port inadequacy records.
        /// </value>
        public PortInadequacyRecordsViewModel PortInadequacyRecords
        {
            get { return _portInadequacyRecords; }
            set { Set(() => PortInadequacyRecords, ref _portInadequacyRecords, value); }
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access, so RaiseCommandChanges has nothing to refresh until
                // something has read SaveCommand.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveInadequacyMarpol, CanSaveInadequacyMarpol));
            }
        }

        #region Constructors

        /// <summary>
        /// Sample data is only built in design mode; at run time the dialog stays empty until
        /// Initialise and Refresh run.
        /// </summary>
        public AddEditInadequacyMarpolDialogViewModel()
            : base(string.Empty, string.Empty, null)
        {
            if (IsInDesignMode)
            {
                BindLookUps();

                PortInadequacyRecords = new PortInadequacyRecordsViewModel(new PortInadequacyRecords()
                {
                    Marpol = EnvironmentCategoriesType.AnnexI,
                    WasteType = AnnexIDischargeTypes.OilyBilgeWater.GetDescription(),
                    WasteTypeId = AnnexIDischargeTypes.OilyBilgeWater.GetKeyValue(),
                    ProblemEncountered = "ProblemEncountered",
                    MaxVolume = 100,
                    IssueReported = true,
                    ReportedTo = "ReportedTo",
                    ResponseRecord = "ResponseRecord",
                    PortFacilityAvailable = true,
                    Comments = "Comments"
                }, NavigationContext.DesignContext());

                // One waste-type entry matching the sample record, so the designer's waste-type
                // selection has an item to show.
                WasteTypes = new List<CategoriesDetail>()
                {new CategoriesDetail() {EncDescription = PortInadequacyRecords.WasteType, EncId = PortInadequacyRecords.WasteTypeId}};
            }
        }
        #endregion Constructors

        protected override void Initialise()
        {
            // The task is not awaited: Initialise returns before the annex list arrives, and
            // AnnexTypesByDescription is set later through its change notification.
            var task = BindLookUps();
        }

        protected override void Refresh(object parameter)
        {
            var navigationParameter = parameter as EnvironmentalManagementParameter;
            // With no parameter or no menu item, nothing is set up and the current record and
            // title are left as they were.
            if (navigationParameter != null &&
                    navigationParameter.MenuItem != null)
            {
                var entity = navigationParameter.SharedObject as PortInadequacyRecords;
                _vesselId = navigationParameter.MenuItem.Identifier;
                // Edit needs both a non-blank identifier and a shared record; a shared record with
                // a blank identifier falls into Add and is discarded.
                if (!string.IsNullOrWhiteSpace(_vesselId) && entity is PortInadequacyRecords)
                {
                    Title = string.Format("Edit {0}", "Discharge Details");
                    SetPortInadequacyRecords(entity);
                }
                else
                {
                    Title = string.Format("Add {0}", "Discharge Details");
                    CreateNewPortInadequacyRecords();
                }


                // The problem list always comes from the Discharge category, whatever Marpol type
                // the record has, and after the first successful fetch it is served from the
                // cache.
                var type = EnvironmentCategoriesType.Discharge;
                GetDichargeTypesAsyncIfNotFetchAlready(type, new Action(() =>
                {
                    if (_dischargeTypeListByMarpolType.ContainsKey(type))
                    {
                        // A copy is bound, so clearing ProblemEncounteredList in Cleanup does not
                        // empty the cached list.
                        ProblemEncounteredList = new List<CategoriesDetail>(_dischargeTypeListByMarpolType[type]);
                    }
                }));
            }
        }

        /// <summary>
        /// Called after every handled property change so the view re-queries whether Save is
        /// enabled.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void CreateNewPortInadequacyRecords()
        {
            PortInadequacyRecords = new PortInadequacyRecordsViewModel(NavigationContext, false);

            PortInadequacyRecords.IsPortFacilityAvailable = true;
            PortInadequacyRecords.IsIssueReported = true;
            PortInadequacyRecords.SetStartMarkDirty();
            // The handler is attached after the defaults are assigned, so setting them does not
            // run OnPropertyChange.
            PortInadequacyRecords.PropertyChanged += OnPropertyChange;
        }


        private void SetPortInadequacyRecords(PortInadequacyRecords entity)
        {
            // The view model works on a copy, so edits do not touch the caller's entity before a
            // save message is sent.
            PortInadequacyRecords = new PortInadequacyRecordsViewModel(GetCloneExceptIds(entity), NavigationContext, false);
            // Subscribing before the ids and MarpolType are assigned means a MarpolType change
            // notification from the next lines reaches OnPropertyChange and loads that annex's
            // waste types.
            PortInadequacyRecords.PropertyChanged += OnPropertyChange;
            PortInadequacyRecords.EniId = entity.EniId;
            // Stored as the enum's key string; OnPropertyChange turns it back into the enum value.
            PortInadequacyRecords.MarpolType = entity.Marpol.GetKeyValue<EnvironmentCategoriesType>();
            PortInadequacyRecords.WasteTypeId = entity.WasteTypeId;
            PortInadequacyRecords.ProblemEncounteredId = entity.ProblemEncounteredId;
            PortInadequacyRecords.SetStartMarkDirty();
        }
        /// <summary>
        /// Copies only the descriptive fields; EniId, Marpol, WasteTypeId and ProblemEncounteredId
        /// are left out here and set through the view model in SetPortInadequacyRecords.
        /// </summary>
        private PortInadequacyRecords GetCloneExceptIds(PortInadequacyRecords entity)
        {
            return new PortInadequacyRecords()
            {
                ProblemEncountered = entity.ProblemEncountered,
                IsDeleted = entity.IsDeleted,
                Comments = entity.Comments,
                DischargeRejectedVolume = entity.DischargeRejectedVolume,
                IssueReported = entity.IssueReported,
                MaxVolume = entity.MaxVolume,
                PortFacilityAvailable = entity.PortFacilityAvailable,
                ReportedTo = entity.ReportedTo,
                ResponseRecord = entity.ResponseRecord,
                WasteType = entity.WasteType
            };
        }
        /// <summary>
        /// Only "MarpolType" and "PortFacilityAvailable" get extra handling; any other property
        /// change still refreshes the save command below.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "MarpolType":
                    if (PortInadequacyRecords != null && !string.IsNullOrWhiteSpace(PortInadequacyRecords.MarpolType))
                    {
                        // Key string to enum item name through EnumsHelper, then Enum.Parse to the
                        // value, passed on as a nullable.
                        SetDischargeTypeItems(Enum.Parse(typeof(EnvironmentCategoriesType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EnvironmentCategoriesType), PortInadequacyRecords.MarpolType)) as EnvironmentCategoriesType?);
                    }
                    break;
                case "PortFacilityAvailable":
                    // When the facility becomes unavailable, the first problem in the list is
                    // preselected; if the Discharge list has not arrived yet, nothing is
                    // defaulted.
                    if (PortInadequacyRecords.IsPortFacilityUnAvailable && ProblemEncounteredList != null && ProblemEncounteredList.Any())
                    {
                        PortInadequacyRecords.ProblemEncounteredId = ProblemEncounteredList.First().EncId;
                        PortInadequacyRecords.SelectedProblemEncountered = ProblemEncounteredList.First();
                    }
                    break;
            }
            RaiseCommandChanges();
        }

        /// <summary>Binds to look ups.</summary>
        private async Task BindLookUps()
        {
            ReleaseCurrentCancelationToken();
            // The token created here is also the one GetCurrentCancellationToken hands to later
            // category fetches.
            var token = CreateCurrentCancelationToken();
            await GetAnnexTypeList(token);
        }

        /// <summary>Gets the annex type list.</summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetAnnexTypeList(System.Threading.CancellationToken token)
        {
            // Busy counter; the finally block decrements it even when the call is cancelled or
            // throws.
            AddIsBusy();
            try
            {
                // On cancellation the property keeps its previous value.
                AnnexTypesByDescription = await VMService.DataService.VesselServiceCoreAPI.GetAnnexureType(token);
            }
            catch (OperationCanceledException)
            {
                // if operation canceled, ignore the exception
                // set nothing and return
            }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Sets the discharge type items.
        /// </summary>
        /// <param name="type">The type.</param>
        public void SetDischargeTypeItems(EnvironmentCategoriesType? type)
        {
            // A null type is ignored and WasteTypes is left unchanged.
            if (type != null)
            {
                GetDichargeTypesAsyncIfNotFetchAlready(type.Value, new Action(() =>
                {
                    // A copy of the cached list is bound, for the same reason as
                    // ProblemEncounteredList.
                    WasteTypes = new List<CategoriesDetail>(_dischargeTypeListByMarpolType[type.Value]);
                }));
            }
        }

        /// <summary> Gets the dicharge types asynchronous if not fetch already.</summary>
        /// <param name="annexTypes">The annex types.</param>
        /// <param name="onCompleted">The on completed.</param>
        private void GetDichargeTypesAsyncIfNotFetchAlready(EnvironmentCategoriesType annexTypes, Action onCompleted)
        {
            if (_dischargeTypeListByMarpolType == null)
            {
                _dischargeTypeListByMarpolType = new Dictionary<EnvironmentCategoriesType, List<CategoriesDetail>>();
            }
            // The key is only added when the fetch completes, so a second call for the same type
            // while the first is in flight starts another fetch, and the later response overwrites
            // the entry.
            if (!_dischargeTypeListByMarpolType.ContainsKey(annexTypes))
            {
                // Takes the current token instead of creating a new one.
                var token = GetCurrentCancellationToken();
                // Not awaited; onCompleted runs later, after the response is cached.
                var task = GetWasteDischargeTypesAsync(annexTypes, token, new Action<List<CategoriesDetail>>((response) =>
                {
                    _dischargeTypeListByMarpolType[annexTypes] = response;

                    if (onCompleted != null)
                    {
                        onCompleted();
                    }
                }));
            }
            else
            {
                // Cached type: the callback runs immediately, on the caller's thread.
                if (onCompleted != null)
                {
                    onCompleted();
                }
            }
        }


        /// <summary>
        /// Sends a request for a single category type. The callback runs only when the call returns
        /// a non-null list; on cancellation it is skipped, so the cache and the bound lists stay as
        /// they were.
        /// </summary>
        private async Task GetWasteDischargeTypesAsync(EnvironmentCategoriesType type, System.Threading.CancellationToken token, Action<List<CategoriesDetail>> onCompleted)
        {
            AddIsBusy();
            List<CategoriesDetail> response = null;
            try
            {
                var request = new EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType> { type }
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (OperationCanceledException)
            {
                // if operation canceled, ignore the exception
                // set nothing and return
            }
            finally { RemoveIsBusy(); }
            if (onCompleted != null && response != null)
            {
                onCompleted(response);
            }
            else
            {
                onCompleted = null;
            }
        }
        /// <summary>
        /// Save Marpol Inadequacy Records.
        /// </summary>
        private void SaveInadequacyMarpol()
        {
            // The record must also pass Validate, beyond the dirty check that enables the command.
            if (CanSaveInadequacyMarpol() && PortInadequacyRecords.Validate())
            {
                // Empty volumes are saved as zero, e.g. MaxVol null gives MaxVolume 0.0.
                PortInadequacyRecords.MaxVolume = PortInadequacyRecords.MaxVol.HasValue ? PortInadequacyRecords.MaxVol.Value : 0.0m;
                PortInadequacyRecords.DischargeRejectedVolume = PortInadequacyRecords.DischargeRejectedVol.HasValue ? PortInadequacyRecords.DischargeRejectedVol.Value : 0.0m;
                // A new record is announced as Add, an existing one as Update.
                RaiseEntityChangeMessage(this.PortInadequacyRecords.IsNew ? ChangeTypes.Add : ChangeTypes.Update);
                ClearIsAllDirty();
                CloseAfterSave();
            }
        }
        private bool CanSaveInadequacyMarpol()
        {
            // Save is disabled when there is no navigation context or nothing has changed.
            return NavigationContext != null && NavigationContext.IsDirty;
        }


        /// <summary>
        /// Raises the entity change message.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        public void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            ClearIsAllDirty();
            // The context ID, or an empty string when there is no context, travels with the
            // message so receivers can tell which dialog sent it.
            Messenger.Default.Send<EntityChangedMessage<PortInadequacyRecords>>(new EntityChangedMessage<PortInadequacyRecords>(this.PortInadequacyRecords.Entity, changeType, NavigationContext != null ? NavigationContext.ID : string.Empty));
        }
        /// <summary>
        /// Clears the dirty state of both the record view model and this view model.
        /// </summary>
        private void ClearIsAllDirty()
        {
            if (PortInadequacyRecords != null)
                PortInadequacyRecords.ClearIsDirty();
            ClearIsDirty();
        }

        public override void Cleanup()
        {
            // Drops the command, cache and bound lists; the record view model is cleaned up before
            // its reference is released.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_dischargeTypeListByMarpolType != null)
            {
                _dischargeTypeListByMarpolType.Clear();
                _dischargeTypeListByMarpolType = null;
            }
            if (PortInadequacyRecords != null)
            {
                PortInadequacyRecords.Cleanup();
                PortInadequacyRecords = null;
            }
            if (AnnexTypesByDescription != null)
            {
                AnnexTypesByDescription.Clear();
                AnnexTypesByDescription = null;
            }
            if (ProblemEncounteredList != null)
            {
                ProblemEncounteredList.Clear();
                ProblemEncounteredList = null;
            }
            if (WasteTypes != null)
            {
                WasteTypes.Clear();
                WasteTypes = null;
            }
            base.Cleanup();

        }
    }
}
