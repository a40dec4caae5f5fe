/*
 * Shows the screenings recorded against one vessel inspection as a tab. The tab loads them newest
 * first, colours each by status and offers add, edit and delete. Refresh stores the inspection and
 * starts the load, so it has to run before any command can act. How add and edit work depends on
 * the inspection type name. One kind opens a navigation dialog whose save action reloads the list
 * and raises OnScreeningUpdated. The other opens a generic dialog that only reloads the list.
 * Whether each command is enabled is re-evaluated on every property change of the tab.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start.Screenings;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Screenings
{
    public sealed class ScreeningsTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region Properties region

        /// <summary>
        /// Called after a save from the navigation dialog or after a successful delete, once a
        /// reload has been started. The dialog that the other add and edit path opens does not call
        /// it.
        /// </summary>
        public Action OnScreeningUpdated;

        /// <summary>
        /// The inspection given to the last non-null Refresh. Every command and the loader read it;
        /// Cleanup clears it.
        /// </summary>
        private VesselInspectionItemViewModel _parameter;

        /// <summary>
        /// Sorted by ActionDate, newest first. It is null until the first load, after a null
        /// Refresh, or when the service returns null.
        /// </summary>
        public SpecialisedObservableCollection<InspectionOmvScreeningLite> Screenings
        {
            get { return _screenings; }
            set { Set(() => Screenings, ref _screenings, value); }
        }

        /// <summary>
        /// The selected screening, which edit and delete act on. Changing it raises
        /// PropertyChanged, and that re-evaluates all three commands.
        /// </summary>
        public InspectionOmvScreeningLite Screening
        {
            get { return _screening; }
            set { Set(() => Screening, ref _screening, value); }
        }

        /// <summary>
        /// Updated only when a load returns a list, so it keeps its previous value when the result
        /// is null.
        /// </summary>
        public int ScreeningsCount
        {
            get { return _screeningsCount; }
            set { Set(() => ScreeningsCount, ref _screeningsCount, value); }
        }

        /// <summary>
        /// Required by all three commands.
        /// </summary>
        public bool IsVesselInManagement
        {
            get { return _isVesselInManagement; }
            set { Set(() => IsVesselInManagement, ref _isVesselInManagement, value); }
        }

        /// <summary>
        /// Set to true only here when the inspection type matches; nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool ShowReasonColumn
        {
            get { return _showReasonColumn; }
            set { Set(() => ShowReasonColumn, ref _showReasonColumn, value); }
        }

        /// <summary>
        /// Holds the same object as _parameter, but raises change notification when it is set.
        /// </summary>
        public VesselInspectionItemViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => Inspection, ref _inspection, value); }
        }

        #endregion

        #region Commands region

        /// <summary>
        /// Each command is created on first access. After Cleanup clears the field, the next access
        /// builds a new one.
        /// </summary>
        public RelayCommand AddScreeningCommand
        {
            get { return _addScreeningCommand ?? (_addScreeningCommand = new RelayCommand(AddScreening, CanAddScreening)); }
        }

        public RelayCommand EditScreeningCommand
        {
            get { return _editScreeningCommand ?? (_editScreeningCommand = new RelayCommand(EditScreening, CanEditScreening)); }
        }
        public RelayCommand DeleteScreeningCommand
        {
            get { return _deleteScreeningCommand ?? (_deleteScreeningCommand = new RelayCommand(DeleteScreening, CanDeleteScreening)); }
        }

        private SpecialisedObservableCollection<InspectionOmvScreeningLite> _screenings;
        private InspectionOmvScreeningLite _screening;
        private int _screeningsCount;
        private bool _isVesselInManagement;
        private bool _showReasonColumn;
        private VesselInspectionItemViewModel _inspection;
        #endregion

        private RelayCommand _addScreeningCommand;
        private RelayCommand _editScreeningCommand;
        private RelayCommand _deleteScreeningCommand;

        #region Constructors region

        /// <summary>
        /// The PropertyChanged subscription keeps the command buttons in step with the selection,
        /// IsVesselInManagement and the other properties.
        /// </summary>
        public ScreeningsTabViewModel(INavigationContext context)
           : base(context, "SCREENINGS", false)
        {
            PropertyChanged += ScreeningsTabViewModel_PropertyChanged;
            VisiblityChanged += ScreeningsTabViewModel_VisiblityChanged;
        }

        private void ScreeningsTabViewModel_VisiblityChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised for any property, because each CanExecute reads several of them: the selected
        /// screening, IsVesselInManagement and the stored inspection.
        /// </summary>
        private void ScreeningsTabViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AddScreeningCommand.RaiseCanExecuteChanged();
            EditScreeningCommand.RaiseCanExecuteChanged();
            DeleteScreeningCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The design-time constructor. In design mode it loads the tab with an empty inspection
        /// item, so the designer has data to render.
        /// </summary>
        public ScreeningsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                Refresh(new VesselInspectionItemViewModel(new VesselInspectionMenuItem(), NavigationContext));
            }
        }

        #endregion

        #region Methods region

        /// <summary>
        /// The caller resumes at the first await, so code after a call to this runs while the load
        /// may still be pending.
        /// </summary>
        private async void CallGetInspectionScreeningsByInspectionId()
        {
            await CallGetInspectionScreeningsByInspectionIdAsync();
        }

        /// <summary>
        /// The default token is never cancelled, so the catch only handles a cancellation raised
        /// inside the service itself. Throws if no Refresh has stored an inspection.
        /// </summary>
        public async Task CallGetInspectionScreeningsByInspectionIdAsync()
        {
            CancellationToken token = default(CancellationToken);
            try
            {
                List<InspectionOmvScreeningLite> screenings = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOmvScreeningsByInspectionId(_parameter.Entity.InspectionId, token);
                if (screenings != null)
                {
                    // The colours are set after the collection is assigned and before the count,
                    // so the items already carry their colours when the count changes.
                    Screenings = new SpecialisedObservableCollection<InspectionOmvScreeningLite>(screenings.OrderByDescending(x => x.ActionDate));
                    SetStatusColor();
                    ScreeningsCount = Screenings.Count;
                }
                else
                    Screenings = null;
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// The load is started but not awaited, so OnScreeningUpdated can run before the new list
        /// arrives.
        /// </summary>
        private void RefreshInspectionAndScreeningDetails()
        {
            CallGetInspectionScreeningsByInspectionId();
            if (OnScreeningUpdated != null)
            {
                OnScreeningUpdated();
            }
        }

        /// <summary>
        /// Accepted or AcceptedBasedOnSire give Green, Rejected gives Red, and any other non-blank
        /// type gives Yellow. Items with a blank ScreeningTypeId keep whatever colour they already
        /// had.
        /// </summary>
        private void SetStatusColor()
        {
            if (Screenings != null && Screenings.Any())
            {
                foreach (var screening in Screenings)
                {
                    if (!string.IsNullOrWhiteSpace(screening.ScreeningTypeId))
                    {
                        if ((screening.ScreeningTypeId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Accepted)) ||
                            (screening.ScreeningTypeId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.AcceptedBasedOnSire)))
                            screening.ScreeningStatusColor = KPI.Green;
                        else if (screening.ScreeningTypeId == EnumsHelper.GetKeyValue(InspectionScreeningStatus.Rejected))
                            screening.ScreeningStatusColor = KPI.Red;
                        else
                            screening.ScreeningStatusColor = KPI.Yellow;
                    }
                }
            }
        }

        private void AddScreening()
        {
            // The inspection type name is compared in lower case against a fixed name, the same
            // test used in EditScreening and Refresh.
            if (_parameter != null && _parameter.Entity != null && !string.IsNullOrWhiteSpace(_parameter.InspectionTypeName) && _parameter.InspectionTypeName.ToLower() == "oil major screening")
            {
                InspectionNavigationParameter parameters = new InspectionNavigationParameter()
                {
                    VesselId = _parameter.Entity.VesselId,
                    InspectionId = _parameter.Entity.InspectionId,
                    OnSaveAction = RefreshInspectionAndScreeningDetails
                };
                // The first item is the one with the newest ActionDate. Its CompanyId is passed on
                // so the dialog can start with that company.
                if (Screenings != null && Screenings.Any())
                {
                    InspectionOmvScreeningLite screening = Screenings.FirstOrDefault();
                    if (screening != null && !string.IsNullOrWhiteSpace(screening.CompanyId) && parameters != null)
                    {
                        parameters.CompanyId = screening.CompanyId;
                    }
                }
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditOilMajorScreeningDialogView(NavigationContext, parameters);
            }
            else
            {
                // The dialog gets a new screening already tied to this vessel and inspection. Its
                // callback only reloads the list.
                ScreeningDialogParameters parameters = new ScreeningDialogParameters(CallGetInspectionScreeningsByInspectionId, new InspectionOmvScreeningLite()
                {
                    VesselId = _parameter.Entity.VesselId,
                    InspectionId = _parameter.Entity.InspectionId
                });

                // Unity matches the override to a constructor parameter called "parameters" when
                // the dialog is resolved.
                ParameterOverrides overrides = new ParameterOverrides
                {
                    { "parameters", parameters }
                };

                VMService.DialogService.ShowInContext("Inspection", "ScreeningsAddEditView", overrides, NavigationContext);
            }
        }

        /// <summary>
        /// Adding needs a stored inspection that is not deleted, the module permission for this
        /// key, and a vessel in management. No screening has to be selected.
        /// </summary>
        private bool CanAddScreening()
        {
            return
                _parameter != null &&
                !_parameter.IsDeleted &&
                VMService.ModuleService.GetSecurityKey("Inspection", "DFE33849-DD11-4B01-A4C4-1DD6677E7CAE").Permission &&
                IsVesselInManagement;
        }

        private void EditScreening()
        {
            if (_parameter != null && _parameter.Entity != null && !string.IsNullOrWhiteSpace(_parameter.InspectionTypeName) && _parameter.InspectionTypeName.ToLower() == "oil major screening")
            {
                // Both ScreeningId and CompanyId come from the current selection.
                InspectionNavigationParameter parameters = new InspectionNavigationParameter()
                {
                    VesselId = _parameter.Entity.VesselId,
                    InspectionId = _parameter.Entity.InspectionId,
                    ScreeningId = _screening.OmvScreeningId,
                    OnSaveAction = RefreshInspectionAndScreeningDetails,
                    CompanyId = _screening.CompanyId

                };
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditOilMajorScreeningDialogView(NavigationContext, parameters);
            }
            else
            {
                // The selected instance itself is handed to the dialog.
                ScreeningDialogParameters parameters = new ScreeningDialogParameters(CallGetInspectionScreeningsByInspectionId, _screening);

                ParameterOverrides overrides = new ParameterOverrides
                {
                    { "parameters", parameters }
                };

                VMService.DialogService.ShowInContext("Inspection", "ScreeningsAddEditView", overrides, NavigationContext);
            }
        }

        /// <summary>
        /// Editing needs a selected screening that has an OmvScreeningId, so a screening that was
        /// never saved cannot be edited. It also needs the same inspection and management rules as
        /// adding, under a different permission key.
        /// </summary>
        private bool CanEditScreening()
        {
            return
                _screening != null &&
                _parameter != null &&
                !_parameter.IsDeleted &&
                !string.IsNullOrWhiteSpace(_screening.OmvScreeningId) &&
                VMService.ModuleService.GetSecurityKey("Inspection", "27D2AE64-9662-4162-8F40-37D87D35F934").Permission
                && IsVesselInManagement;
        }

        /// <summary>
        /// Uses the same rules as CanEditScreening, but checks its own permission key.
        /// </summary>
        private bool CanDeleteScreening()
        {
            return
                _screening != null &&
                _parameter != null &&
                !_parameter.IsDeleted &&
                !string.IsNullOrWhiteSpace(_screening.OmvScreeningId) &&
                VMService.ModuleService.GetSecurityKey("Inspection", "B09BDF65-1696-4B8C-BE10-5A6E12159D26").Permission
                && IsVesselInManagement;
        }

        private void DeleteScreening()
        {
            // A null result from the confirmation, as well as false, leaves the screening in
            // place.
            VMService.DialogService.Confirm("Are you sure you want to delete the selected screening?", result =>
            {
                if (result.HasValue && result.Value)
                {
                    // The previous token is released before a new one is created, so each delete
                    // runs with a token of its own.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // The task is not awaited. The confirm callback returns at once, and the
                    // result is reported by alerts inside DeleteScreeningAsync.
                    Task deleteTask = DeleteScreeningAsync(Screening, token);
                }
            });
        }

        /// <summary>
        /// The screening is passed in as captured when the user confirmed, so a later change of
        /// selection does not change what is deleted.
        /// </summary>
        private async Task DeleteScreeningAsync(InspectionOmvScreeningLite selectedScreening, CancellationToken token)
        {

            UpdateResponse<InspectionOmvScreeningLite> response = null;
            // The finally block pairs AddIsBusy with RemoveIsBusy, so the busy indicator is
            // cleared after cancellation too.
            AddIsBusy();
            try
            {
                if (selectedScreening != null && !string.IsNullOrWhiteSpace(selectedScreening.OmvScreeningId))
                {
                    response =
                        await VMService.DataService.VesselServiceCoreAPI.DeleteInspectionOmvScreening(selectedScreening, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response covers cancellation, a screening without an id, and a service that
            // returned null. Each of these shows the failure alert.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Screening deleted successfully");
                // After a success the list is reloaded, and owners are notified through
                // OnScreeningUpdated.
                RefreshInspectionAndScreeningDetails();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Screening deletion failed");
            }
        }

        #endregion

        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            // A null parameter only clears the list. The previously stored inspection and the
            // count are kept.
            if (parameter == null)
            {
                Screenings = null;
            }
            else
            {
                _parameter = parameter;
                Inspection = parameter;
                if (_parameter != null && _parameter.Entity != null && !string.IsNullOrWhiteSpace(_parameter.InspectionTypeName) && _parameter.InspectionTypeName.ToLower() == "oil major screening")
                {
                    ShowReasonColumn = true;
                }
                // The load is started before base.Refresh runs, and base.Refresh does not wait for
                // it.
                CallGetInspectionScreeningsByInspectionId();

                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// Drops the three commands, the stored inspection and the OnScreeningUpdated callback.
        /// </summary>
        public override void Cleanup()
        {
            if (_addScreeningCommand != null) _addScreeningCommand = null;
            if (_editScreeningCommand != null) _editScreeningCommand = null;
            if (_parameter != null) _parameter = null;
            if (OnScreeningUpdated != null)
            {
                OnScreeningUpdated = null;
            }
            _deleteScreeningCommand = null;
        }
    }
}
