/*
 * Drives the add or copy compliance template dialog as three tabs (details, mapping and reporting)
 * and sends them to the server in one save request. Refresh reads the template, a copy flag and an
 * on-save callback from a navigation dictionary, sets the title and builds the tabs. Save is
 * enabled only while the details tab reports changes. A successful save clears dirty flags, hands
 * the server's response string to the callback and closes. Mapping document selections are
 * forwarded to the reporting tab as they change.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Details;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Mapping;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Reporting;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// View model for AddEditComplianceTemplateView
    /// </summary>
    public class AddEditComplianceTemplateViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Created once in InitialiseItems and reused on later refreshes; its dirty state drives
        /// CanSave.
        /// </summary>
        private AddEditComplianceTemplateDetailsViewModel _detailsViewModel;
        private AddEditComplianceTemplateMappingViewModel _mappingViewModel;
        private AddEditComplianceTemplateMaintainerReportingViewModel _reportingViewModel;
        /// <summary>
        /// Taken from the "ComplianceTemplate" entry and passed to Items.Refresh; null when that
        /// entry is null.
        /// </summary>
        private ComplianceTemplateSummaryViewModel _parameter;
        private bool _isForCopy;
        /// <summary>
        /// Receives the non-blank string returned by the save API.
        /// </summary>
        private Action<string> _onSave;
        private RelayCommand _saveCommand;
        private TabCollectionViewModel _items;
        /// <summary>
        /// "{0}" becomes "Copy" or "Add", giving "Copy Template" or "Add Template".
        /// </summary>
        private const string _dialogDisplayText = "{0} Template";
        #endregion

        #region Command Properties
        /// <summary>
        /// Gets a command which will save the current details of the template.
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created on first read; CanSave is re-queried only when RaiseCommandChanges runs,
            // which the details tab calls through the callback it gets in InitialiseItems.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or set the tab items.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => this.Items, ref _items, value); }
        }
        #endregion

        #region Constructors
        public AddEditComplianceTemplateViewModel()
           : base(string.Empty, string.Empty, null)
        {
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Determines if the save command can be executed or not.
        /// </summary>
        private bool CanSave()
        {
            // False before InitialiseItems has created the details tab and after Cleanup has
            // released it.
            return _detailsViewModel != null && (_detailsViewModel.IsDirty || (_detailsViewModel.TemplateDetails != null && _detailsViewModel.TemplateDetails.IsDirty));
        }

        /// <summary>
        /// Performs the save action.
        /// </summary>
        private void Save()
        {
            // If TemplateDetails is missing or fails Validate(), nothing is sent and no message is
            // shown.
            if (_detailsViewModel != null && _detailsViewModel.TemplateDetails != null && _detailsViewModel.TemplateDetails.Validate())
            {
                // Release the current cancellation token
                ReleaseCurrentCancelationToken();

                // Create a new token
                var token = CreateCurrentCancelationToken();

                // Save returns once the request starts; the outcome is handled inside
                // SaveComplianceTemplateDetailsAsync, which catches exceptions from the API call.
                Task save = SaveComplianceTemplateDetailsAsync(GetComplianceTemplateDetailsForSave(), token);
            }
        }

        /// <summary>
        /// Rebuilds the auto-association on every save from the details tab's current flags and
        /// selections, writes it into TemplateDetails and returns the wrapped Entity; it needs
        /// TemplateDetails to be non-null, which Save checks.
        /// </summary>
        private ComplianceTemplateMaintainerDetails GetComplianceTemplateDetailsForSave()
        {
            if(_detailsViewModel.TemplateDetails.AutoAssociation != null)
            {
                _detailsViewModel.TemplateDetails.AutoAssociation = null;
            }
            _detailsViewModel.TemplateDetails.AutoAssociation = new ComplianceTemplateMaintainerAutoAssociationDetails();

            _detailsViewModel.TemplateDetails.AutoAssociation.IsVTYAll = _detailsViewModel.IsVTYAll;
            _detailsViewModel.TemplateDetails.AutoAssociation.IsVMOAll = _detailsViewModel.IsVMOAll;
            // A null or empty list gives null, while a filled list with nothing selected gives an
            // empty list; for example, three vessel types with two selected give two identifiers.
            _detailsViewModel.TemplateDetails.AutoAssociation.VtyIds = _detailsViewModel.VesselTypes != null && _detailsViewModel.VesselTypes.Any() ? _detailsViewModel.VesselTypes.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
            _detailsViewModel.TemplateDetails.AutoAssociation.VmoIds = _detailsViewModel.VesselManOffTypes != null && _detailsViewModel.VesselManOffTypes.Any() ? _detailsViewModel.VesselManOffTypes.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;

            return _detailsViewModel.TemplateDetails.Entity;
        }

        private List<ComplianceTemplateMaintainerValueDetails> GetUpdateMappedValues(string templateId, List<SearchableDropDownItem> dropDownItems, CrewTrainingMatrixTemplateValueType type)
        {
            return dropDownItems.Where(x => x.IsSelected).Select(x => new ComplianceTemplateMaintainerValueDetails
            {
                FKMatchId = x.Identifier,
                FKMatchType = type,
                TemplateId = templateId,
                IsCancelled = false
            }).ToList();
        }

        /// <summary>
        /// Mapping and reporting parts are null when those tabs have not been created.
        /// </summary>
        private async Task SaveComplianceTemplateDetailsAsync(ComplianceTemplateMaintainerDetails templateDetails, CancellationToken token)
        {
            string response = null;
            var details = new ComplianceTemplateMaintainerDetailsForSave
            {
                ComplianceTemplateMaintainerDetails = templateDetails,
                ComplianceTemplateMaintainerMappings = _mappingViewModel != null ? _mappingViewModel.GetComplianceTemplateMappingsForSave() : null,
                ComplianceTemplateReportingDetails = _reportingViewModel != null ? _reportingViewModel.GetComplianceTemplateReportDetailsForSave() : null
            };

            // Raised before the try block so the finally block always pairs it with RemoveIsBusy.
            AddIsBusy();

            try
            {
                response = await VMService.DataService.SSCrewingAPI.SaveComplianceTemplateDetails(details, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Any other error also leaves the response null and is reported below as a
                // failed save.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Any non-blank response counts as success and is also the value passed to _onSave.
            if (!string.IsNullOrWhiteSpace(response))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Compliance template details saved successfully.");
                ClearDirtyOnClose();
                ClearIsDirty();

                // Once TemplateDetails is discarded, a later Save call finds it null and sends
                // nothing.
                if (_detailsViewModel.TemplateDetails != null)
                {
                    _detailsViewModel.TemplateDetails.Cleanup();
                    _detailsViewModel.TemplateDetails = null;
                }

                // Call the on save and close action
                if (_onSave != null)
                {
                    // The callback runs before the dialog closes.
                    _onSave(response);
                }

                CloseAfterSave();
            }
            else
            {
                // Reached after cancellation, any exception, or a blank response.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save compliance template detail.");
            }
        }

        /// <summary>
        /// Clears each mapped item in every mapped list entry, then the list, then the template
        /// details; it runs both after a successful save and on Close.
        /// </summary>
        private void ClearDirtyOnClose()
        {
            if(_mappingViewModel != null && _mappingViewModel.MappedItemsList != null)
            {
                if(_mappingViewModel.MappedItemsList != null && _mappingViewModel.MappedItemsList.Any())
                {
                    _mappingViewModel.MappedItemsList.ToList().ForEach(x => x.MappedItems.ToList().ForEach(y => y.ClearIsDirty()));
                }

                _mappingViewModel.MappedItemsList.ClearIsDirty();
            }

            if (_detailsViewModel != null && _detailsViewModel.TemplateDetails != null)
            {
                _detailsViewModel.TemplateDetails.ClearIsDirty();
            }
        }

        /// <summary>
        /// Wired to the mapping tab's OnSelectedDocumentsChanged, so the reporting tab's document
        /// selection follows the mapping tab.
        /// </summary>
        private void SelectedMappedDocumentsChanged(List<Lookup> selectedDocuments)
        {
            if(_reportingViewModel != null)
            {
                _reportingViewModel.UpdateDocumentSelection(selectedDocuments);
            }
        }
        #endregion

        #region INavigationAware
        /// <summary>
        /// Method called when the window needs to be refreshed
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not this dictionary type leaves the previous template, copy flag
            // and callback in place. When it is a dictionary, all three keys must be present,
            // because the indexer throws on a missing key; a non-null "IsForCopy" value must be a
            // bool.
            var paramDict = parameter as Dictionary<string, object>;

            if (paramDict != null)
            {
                _parameter = paramDict["ComplianceTemplate"] != null ? paramDict["ComplianceTemplate"] as ComplianceTemplateSummaryViewModel : null;
                _isForCopy = paramDict["IsForCopy"] != null ? (bool)paramDict["IsForCopy"] : false;
                _onSave = paramDict["OnSaveExecuted"] != null ? paramDict["OnSaveExecuted"] as Action<string> : null;
            }

            Title = Description = string.Format(_dialogDisplayText, _isForCopy ? "Copy" : "Add");

            // The tabs are built before base.Refresh runs.
            InitialiseItems();

            base.Refresh(parameter);
        }

        /// <summary>
        /// Close the associated dialog
        /// </summary>
        public override void Close()
        {
            ClearDirtyOnClose();
            ClearIsDirty();
            base.Close();
        }

        /// <summary>
        /// Initialises the associations items.
        /// </summary>
        private void InitialiseItems()
        {
            // The copy flag reaches the details tab only when the tab is first created, so a later
            // refresh with a different flag changes the title but not an existing details tab.
            if(_detailsViewModel == null)
            {
                _detailsViewModel = new AddEditComplianceTemplateDetailsViewModel(NavigationContext, _isForCopy, RaiseCommandChanges);
            }

            if (_mappingViewModel == null)
            {
                _mappingViewModel = new AddEditComplianceTemplateMappingViewModel(NavigationContext);
                _mappingViewModel.OnSelectedDocumentsChanged = SelectedMappedDocumentsChanged;
            }

            if (_reportingViewModel == null)
            {
                _reportingViewModel = new AddEditComplianceTemplateMaintainerReportingViewModel(NavigationContext);
            }
            
            // A new tab collection wraps the same tab instances on each refresh, in the order
            // details, mapping, reporting.
            Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[1] { _detailsViewModel }.Concat(new TabItemViewModel[2] { _mappingViewModel, _reportingViewModel }).ToArray());
            Items.Refresh(_parameter);


            // Toggle the mapping in order to refresh the search sources.
            _mappingViewModel.IsSelected = true;
            _mappingViewModel.IsSelected = false;
            // The details tab ends up selected.
            _detailsViewModel.IsSelected = true;
        }

        /// <summary>
        /// Raises the <see cref="RelayCommand.CanExecuteChanged"/> event.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Uses the field rather than SaveCommand so this call does not create the command.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up used resources
        /// </summary>
        public override void Cleanup()
        {
            // Each tab is cleaned up and set to null, so a later Refresh would build new ones
            // through InitialiseItems.
            if (_detailsViewModel != null)
            {
                _detailsViewModel.Cleanup();
                _detailsViewModel = null;
            }
            
            if(_mappingViewModel != null)
            {
                _mappingViewModel.Cleanup();
                _mappingViewModel = null;
            }

            if (_reportingViewModel != null)
            {
                _reportingViewModel.Cleanup();
                _reportingViewModel = null;
            }

            if (Items != null)
            {
                Items.Cleanup();
                Items.Clear();
                Items = null;
            }

            _onSave = null;
            _parameter = null;
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
