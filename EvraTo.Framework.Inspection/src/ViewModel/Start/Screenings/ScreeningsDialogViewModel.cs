/*
 * Backs a dialog that adds or edits one screening: it collects a comment, a date, a screening type
 * and a company, then sends the entity to the vessel data service. The steps run as a chain.
 * Initialise builds the company lookup, and setting CompanyList triggers the property handler,
 * which loads the screening types. When Statuses arrives, an existing screening (one with an
 * OmvScreeningId) fills the fields. Save copies the fields into the entity and calls the service.
 * On success the dialog closes, unless save-and-continue was chosen; then the fields reset for a
 * new entry under the same vessel and inspection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Screenings
{
    /// <summary>
    /// Carries the caller's close callback and the screening to edit (null for a new one) into the
    /// dialog constructor; both are fixed once constructed.
    /// </summary>
    public class ScreeningDialogParameters
    {
        private Action _closeAction;
        private InspectionOmvScreeningLite _screening;

        public Action CloseAction
        {
            get { return _closeAction; }
        }

        public InspectionOmvScreeningLite Screening
        {
            get { return _screening; }
        }

        public ScreeningDialogParameters(Action closeAction, InspectionOmvScreeningLite screening)
        {
            _closeAction = closeAction;
            _screening = screening;
        }
    }

    public class ScreeningsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        private Action _closeAction = null;
        private InspectionOmvScreeningLite _entity = null;
        /// <summary>
        /// Set by SaveAndContinue before the shared save path runs and read after the awaited
        /// service call to choose between closing and resetting; cleared when the save result is a
        /// failure and after a reset.
        /// </summary>
        private bool _continue = false;
        private string _header = null;
        private bool _isSaveAndContinueVisible = false;
        private string _screeningDescription = null;
        private DateTime? _date = null;
        private List<InspectionOmvScreeningTypeLite> _statuses = null;
        private InspectionOmvScreeningTypeLite _status = null;
        private CompanyLookupControlViewModel _companyList = null;
        #endregion

        #region Public Properties
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        public bool IsSaveAndContinueVisible
        {
            get { return _isSaveAndContinueVisible; }
            set { Set(() => IsSaveAndContinueVisible, ref _isSaveAndContinueVisible, value); }
        }

        public string ScreeningDescription
        {
            get { return _screeningDescription; }
            set { Set(() => ScreeningDescription, ref _screeningDescription, value); }
        }

        public DateTime? Date
        {
            get { return _date; }
            set { Set(() => Date, ref _date, value); }
        }

        public List<InspectionOmvScreeningTypeLite> Statuses
        {
            get { return _statuses; }
            set { Set(() => Statuses, ref _statuses, value); }
        }

        public InspectionOmvScreeningTypeLite Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        public CompanyLookupControlViewModel CompanyList
        {
            get { return _companyList; }
            set { Set(() => CompanyList, ref _companyList, value); }
        }

        /// <summary>
        /// Initialise changes this to "Save" when an existing screening is being edited.
        /// </summary>
        private string _saveAndCloseButtonText = "Save and Close";
        public string SaveAndCloseButtonText
        {
            get { return _saveAndCloseButtonText; }
            set { Set(() => SaveAndCloseButtonText, ref _saveAndCloseButtonText, value); }
        }

        private RelayCommand _saveCommand = null;
        public RelayCommand SaveCommand
        {
            // Commands are created on first access; Cleanup nulls the fields, so a later access
            // builds new instances.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _saveAndContinueCommand = null;
        public RelayCommand SaveAndContinueCommand
        {
            get { return _saveAndContinueCommand ?? (_saveAndContinueCommand = new RelayCommand(SaveAndContinue, CanSaveAndContinue)); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// In the designer this fills sample values only. At runtime it subscribes to property
        /// changes but not to Closed, and it leaves the entity and close action null, so saving
        /// creates a new entity.
        /// </summary>
        public ScreeningsDialogViewModel()
            : base("Add Screening", "Add Screening", new ResourceIcon("InspectionsGeometry"))
        {
            if (IsInDesignMode)
            {
                ScreeningDescription = "Item entered";
                Date = DateTime.Now;
                Statuses = new List<InspectionOmvScreeningTypeLite>() { new InspectionOmvScreeningTypeLite() { ScreeningType = "Accepted Based on SIRE", ScreeningTypeId = "1" }, new InspectionOmvScreeningTypeLite() { ScreeningType = "Rejected", ScreeningTypeId = "2" } };
                Status = Statuses.First();
            }
            else
            {
                PropertyChanged += ActionsDialogViewModel_PropertyChanged;
            }
        }
        public ScreeningsDialogViewModel(ScreeningDialogParameters parameters)
        : base("Add Screening", "Add Screening", new ResourceIcon("InspectionsGeometry"))
        {
            if (parameters != null)
            {
                _entity = parameters.Screening;
                _closeAction = parameters.CloseAction;
            }

            // This handler drives the load chain; Closed hands control back to the caller's
            // callback.
            PropertyChanged += ActionsDialogViewModel_PropertyChanged;
            Closed += ScreeningsDialogViewModel_Closed;
        }

        private void ScreeningsDialogViewModel_Closed(object sender, EventArgs e)
        {
            if (_closeAction != null)
                _closeAction();
        }

        /// <summary>
        /// Reacts to two steps of the chain: a new CompanyList starts the status fetch, and the
        /// arrival of Statuses populates the edit fields. Because Statuses is only fetched after
        /// CompanyList is set, CompanyList is non-null when UpdateSelectionFromId runs.
        /// </summary>
        private void ActionsDialogViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(CompanyList):
                    if (CompanyList != null)
                        CallGetStatuses();
                    break;
                case nameof(Statuses):
                    if (Statuses != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.OmvScreeningId))
                    {
                        ScreeningDescription = _entity.Comments;
                        Date = _entity.ScreeningDate;
                        // If no type matches the entity's ScreeningTypeId, Status becomes null and
                        // both commands stay disabled until the user picks one.
                        Status = Statuses.Where(x => x.ScreeningTypeId == _entity.ScreeningTypeId).FirstOrDefault();
                        CompanyList.UpdateSelectionFromId(_entity.CompanyId);
                    }
                    break;
            }

            // Runs for every property change, so editing Date or Status also refreshes the enabled
            // state of both buttons.
            SaveCommand.RaiseCanExecuteChanged();
            SaveAndContinueCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Validation / Execute Methods

        /// <summary>
        /// The date, screening type and company are required; the comment text may be empty.
        /// </summary>
        private bool CanSave()
        {
            return _date.HasValue && Status != null && CompanyList.SelectedItem != null;
        }

        private void Save()
        {
            // The task is not awaited; SaveScreeningDetail catches and reports its own errors.
            Task t = SaveScreeningDetail();
        }

        private async Task SaveScreeningDetail()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state clears on both
            // success and failure.
            AddIsBusy();
            try
            {
                if (_entity == null)
                    _entity = new InspectionOmvScreeningLite();

                _entity.Comments = _screeningDescription;

                // Value is safe to read only because CanSave demanded a date; the same date also
                // becomes ActionDate.
                _entity.ScreeningDate = _date.Value;
                _entity.ActionDate = _date;
                _entity.StatusId = false;
                _entity.ScreeningTypeId = Status.ScreeningTypeId;
                if (CompanyList.SelectedItem != null)
                    _entity.CompanyId = CompanyList.SelectedItem.Entity.CompanyId;

                // Logs the service failure, then passes it to the outer catch, which logs again
                // and shows the user an alert.
                try
                {
                    await CallScreeningSave();
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.Error(string.Format("An error occurred calling Save screening"), ex.Message, ex);
                    throw ex;
                }

                // CallScreeningSave clears _continue when the save result is a failure, so the
                // reset below only follows a successful save.
                if (_continue == true)
                {
                    _continue = false;
                    ScreeningDescription = null;
                    Date = null;
                    Status = null;

                    // A fresh entity has no OmvScreeningId, so the next save creates another
                    // record. It keeps only the vessel and inspection ids; for example, a second
                    // screening entered after the first goes to the same vessel and inspection.
                    _entity = new InspectionOmvScreeningLite
                    {
                        VesselId = _entity.VesselId,
                        InspectionId = _entity.InspectionId
                    };

                    // Rebuilds the company lookup, which clears the company and, through the
                    // property handler, reloads the screening types.
                    Initialise();
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error(string.Format("An error occurred saving screening details."), ex.Message, ex);
                VMService.DialogService.AlertOnUI(MessageType.Error, "Screening Save Failed");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanSaveAndContinue()
        {
            // Save-and-continue needs exactly the same fields as a plain save.
            return CanSave();
        }

        private void SaveAndContinue()
        {
            // The flag must be set before Save starts, because it is checked only after the
            // awaited service call returns.
            _continue = true;
            Save();
        }

        #endregion

        #region Data Methods
        private async Task CallScreeningSave()
        {
            // A default token can never be cancelled here, so the catch only handles cancellation
            // raised by the service itself.
            CancellationToken token = new CancellationToken();

            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionOmvScreening(_entity, token);

                // A null result or zero affected records counts as a failed save. The dialog
                // then stays open with the user's input.
                if (result == null || result.RecordsAffected == 0)
                {
                    VMService.DialogService.Alert("Save Screening operation failed.");
                    _continue = false;
                    return;
                }
                else
                {

                    // Success is reported first; closing (or continuing) follows.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Screening Saved Successfully");
                }
                // After a successful save the dialog closes, unless the user chose to continue.
                if (_continue == false)
                {
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Assigning Statuses raises its change notification, which continues the chain to fill the
        /// edit fields.
        /// </summary>
        private async void CallGetStatuses()
        {
            CancellationToken token = new CancellationToken();

            try
            {
                Statuses = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOmvScreeningTypes(token);
            }
            catch (OperationCanceledException) { }
        }

        #endregion

        #region View Methods

        protected override void Initialise()
        {
            // The lookup offers only companies of this one type.
            var companyTypes = new List<CompanyTypeEnum>
            {
                CompanyTypeEnum.P_AndIClub
            };

            // Each call builds a new lookup, and the new instance starts with no selected company.
            CompanyList = new CompanyLookupControlViewModel(
                NavigationContext
                , new CompanyLookupParameters
                {
                    CompanyTypes = companyTypes
                }
                , x => SelectedCompanyChanged(x)
                , false);

            // The field is set and the change raised by hand; the button is shown by default and
            // hidden again below for edits.
            _isSaveAndContinueVisible = true;
            RaisePropertyChanged(() => IsSaveAndContinueVisible);

            // With no entity, the form starts empty. An entity without an id, such as the one left
            // by save-and-continue, keeps the "Add" title and the button text and visibility set
            // just above.
            if (_entity == null)
            {
                ScreeningDescription = null;
                Date = null;
                Status = null;
            }
            else
            if (!string.IsNullOrEmpty(_entity.OmvScreeningId))
            {
                // Edit mode renames the dialog and the save button and hides save-and-continue, so
                // the continue path runs only when adding.
                Title = "Edit Screening";
                Description = "Edit Screening";

                _saveAndCloseButtonText = "Save";
                RaisePropertyChanged(() => SaveAndCloseButtonText);

                _isSaveAndContinueVisible = false;
                RaisePropertyChanged(() => IsSaveAndContinueVisible);
            }

            base.Initialise();
        }

        /// <summary>
        /// Callback from the company lookup; it refreshes the command states only when a company is
        /// chosen, not when the selection is cleared.
        /// </summary>
        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
            {
                if (SaveCommand != null)
                {
                    SaveCommand.RaiseCanExecuteChanged();
                }

                if (SaveAndContinueCommand != null)
                {
                    SaveAndContinueCommand.RaiseCanExecuteChanged();
                }
            }
        }


        /// <summary>
        /// Detaches both event handlers and cleans up the child lookup before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            _saveAndContinueCommand = null;
            _saveCommand = null;

            PropertyChanged -= ActionsDialogViewModel_PropertyChanged;
            Closed -= ScreeningsDialogViewModel_Closed;

            if (_companyList != null)
            {
                _companyList.Cleanup();
                _companyList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
