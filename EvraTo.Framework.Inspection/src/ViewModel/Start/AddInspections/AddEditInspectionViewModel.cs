/*
 * Drives the add/edit inspection dialog. Refresh reads the dialog parameters, sets the title,
 * builds the tab collection (details tab first, then summary tab) and hooks the Closed event. Both
 * tabs share the same _entity instance. Save validates every visible tab and asks for confirmation
 * when a new inspection uses a template. SaveInspectionDetail then has the tabs write into the
 * entity, sends it to the data service and stores the returned InspectionId. Only after a
 * successful save does it broadcast "RefreshSideList" and close the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public class AddEditInspectionViewModel : BaseNavigationViewModel
    {
        #region Variables

        private Action<Contracts.DtoClasses.Inspection> _closeAction = null;
        private Contracts.DtoClasses.Inspection _entity;
        private AddInspectionDetailsTabViewModel _detailsTab;
        private AddInspectionSummaryTabViewModel _summaryTab;
        /// <summary>
        /// Chooses the starting tab: true selects the summary tab, false selects the details tab.
        /// </summary>
        private bool _isFromSummaryTab;
        private bool _hasOverallSummary;
        private bool _vesselMappingEnabled;
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily. CanSave is re-evaluated whenever RaiseCommandChanges runs, which
            // both tabs call back into.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private void AddInspectionViewModel_Closed(object sender, EventArgs e)
        {
            _closeAction?.Invoke(_entity);
        }

        #endregion Variables

        #region Initialization

        public AddEditInspectionViewModel() : base("Add Inspection", "Add Inspection",
              new ResourceIcon("InspectionGeometry"))
        {
        }

        /// <summary>
        /// SetDialogTitle and the tab constructors read _entity, so ExtractParameters has to run
        /// before them.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();
            InitialiseTabItems();
            Closed += AddInspectionViewModel_Closed;
        }

        public override void RaiseCommandChanges()
        {
            // The field is checked rather than the property, so raising changes never creates the
            // command just to notify it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;
            if (_items != null && _items.Any())
            {
                // Hidden tabs count as valid and are not validated. Because isValid is placed last
                // in the &&, every visible tab's Validate still runs after an earlier failure. For
                // example, visible valid details plus a hidden summary gives true.
                _items.ToList().ForEach(tab => { isValid = (!tab.IsVisible || (tab.IsVisible && tab.Validate())) && isValid; });
            }

            return base.Validate() && isValid;
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the existing fields unchanged.
            if (parameter is AddInspectionParameters)
            {
                AddInspectionParameters inspectionParameters = parameter as AddInspectionParameters;
                _entity = inspectionParameters.Inspection;
                _isFromSummaryTab = inspectionParameters.IsFromSummary;
                _hasOverallSummary = inspectionParameters.HasOverallSummary;
                _vesselMappingEnabled = inspectionParameters.VesselMappingEnabled;
            }
        }

        private void SetDialogTitle()
        {
            // A non-blank InspectionId means edit mode. Otherwise the title stays "Add Inspection"
            // from the constructor.
            if (!string.IsNullOrWhiteSpace(_entity.InspectionId))
            {
                Title = "Edit Inspection";
            }
        }
        #endregion

        #region TabItems
        /// <summary>
        /// The null checks make a repeated Refresh reuse the existing tabs instead of adding
        /// duplicates.
        /// </summary>
        private void InitialiseTabItems()
        {
            if (_detailsTab == null)
            {
                _detailsTab = new AddInspectionDetailsTabViewModel(NavigationContext, _entity, this.RaiseCommandChanges, _vesselMappingEnabled);
                _detailsTab.IsSelected = !_isFromSummaryTab;
                // The details tab calls back through this delegate to show or hide the summary
                // tab.
                _detailsTab.OverallSummaryRequired = HandleTabVisiblity;
                _detailsTab.HasOverallSummary = _hasOverallSummary;
            }

            if (_items == null)
            {
                Items = new TabCollectionViewModel(NavigationContext, true, _detailsTab);
            }

            if (_summaryTab == null)
            {
                _summaryTab = new AddInspectionSummaryTabViewModel(NavigationContext, _entity, this.RaiseCommandChanges);
                _summaryTab.IsSelected = _isFromSummaryTab;
                Items.Add(_summaryTab);
            }
        }

        /// <summary>
        /// Only visibility changes here. A hidden summary tab is skipped by both Validate and
        /// SaveInspectionDetail.
        /// </summary>
        private void HandleTabVisiblity(bool isOverallSummary)
        {
            if (_summaryTab != null)
            {
                _summaryTab.IsVisible = isOverallSummary;
            }
        }
        #endregion

        #region Commands

        private bool CanSave()
        {
            bool canSave = true;

            // Only the details tab gates the command. Without a details tab, saving is allowed.
            if (_detailsTab != null) { canSave = _detailsTab.CanSave() && canSave; }

            return canSave;
        }

        private void Save()
        {
            if (!Validate())
            {
                return;
            }

            // Confirmation is asked only for a new inspection (blank id) whose selected template
            // has a non-blank TplId. Edits and template-less adds save directly.
            if (_entity != null && string.IsNullOrWhiteSpace(_entity.InspectionId) && _detailsTab != null && _detailsTab.SelectedTemplate != null && !string.IsNullOrWhiteSpace(_detailsTab.SelectedTemplate.TplId))
            {
                //Confirm message box only when in new Mode and template exist
                DialogParameters confirmBoxParameters = new DialogParameters
                {
                    Content = Inspection.Messages.SaveInspectionConfirmationMessageWithTempate,
                    OkButtonContent = "OK",
                    CancelButtonContent = "Cancel",
                    Closed = delegate (bool? value)
                    {
                        // A null result (dialog dismissed) or false (Cancel) leaves everything
                        // unsaved.
                        if (value.HasValue && value.Value)
                        {
                            // The task is not awaited. SaveInspectionDetail catches and reports
                            // its own exceptions.
                            var task = SaveInspectionDetail();
                        }
                    }
                };

                VMService.DialogService.Confirm(confirmBoxParameters);
            }
            else
            {
                var task = SaveInspectionDetail();
            }
        }

        #endregion Commands

        private async Task SaveInspectionDetail()
        {
            // Always balanced by RemoveIsBusy in the finally block, even when preparation throws.
            AddIsBusy();
            bool saved = false;
            try
            {
                // When SetSaveInspection returns false, the service is not called and only a
                // warning is shown. The summary tab writes its data into the entity only while it
                // is visible.
                if (_detailsTab != null && _detailsTab.SetSaveInspection())
                {
                    if (_summaryTab != null && _summaryTab.IsVisible)
                    {
                        _summaryTab.SetSummarySave();
                    }


                    // This inner catch reports service failures, and the outer catch reports
                    // preparation failures. In both cases saved stays false, so the dialog stays
                    // open.
                    try
                    {
                        await CallInspectionSave();
                        saved = true;
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.Error("An error occurred calling SaveInspection",
                            ex.Message, ex, false);
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Inspection Save Failed");
                    }

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Inspection Save Failed");
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred preparing the inspection save",
                    ex.Message, ex, false);
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Inspection Save Failed");
            }
            finally
            {
                RemoveIsBusy();
            }

            // This runs after the try/finally, and the side list is refreshed and the dialog
            // closes only when the save completed.
            if (saved)
            {
                Messenger.Default.Send(_entity.InspectionId, "RefreshSideList");
                CloseDialog();
            }
        }

        private async Task CallInspectionSave()
        {
            var token = default(CancellationToken);
            // An OperationCanceledException is swallowed below, so this method returns normally
            // and the caller sets saved to true.
            try
            {
                UpdateResponse<Contracts.DtoClasses.Inspection> result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionNew(_entity, token);

                // A null response or null Result is turned into an exception, which
                // SaveInspectionDetail's inner catch handles.
                if (result == null || result.Result == null)
                {
                    throw new Exception("Save Inspection operation failed.");
                }
                // The id issued by the service is copied back, so the RefreshSideList message and
                // later saves refer to the stored inspection.
                _entity.InspectionId = result.Result.InspectionId;

                // Screening is saved after the inspection so that it can carry the new
                // InspectionId. This happens only when the OMV section is visible and a screening
                // object exists.
                if (_detailsTab.IsOMVVisible && (_detailsTab._screening != null))
                {
                    _detailsTab._screening.InspectionId = _entity.InspectionId;
                    await _detailsTab.CallScreeningSave();
                }
                // Set after every successful inspection save, whether or not a screening was
                // saved.
                _detailsTab._isScreeningExists = true;
            }
            catch (OperationCanceledException)
            {
                // ignored                
            }
        }

        /// <summary>
        /// Runs only after a completed save: it shows the success alert, clears the details tab,
        /// then closes.
        /// </summary>
        private void CloseDialog()
        {
            VMService.DialogService.AlertOnUI(MessageType.OK, "Inspection Saved Successfully");
            _detailsTab.ClearOnClose();
            CloseAfterSave();
        }

        /// <summary>
        /// Releases the details tab and unhooks Closed. Clearing _saveCommand makes the next
        /// SaveCommand access build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_detailsTab != null)
            {
                _detailsTab.Cleanup();
                _detailsTab = null;
            }

            if (_closeAction != null)
            {
                _closeAction = null;
            }

            Closed -= AddInspectionViewModel_Closed;
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
