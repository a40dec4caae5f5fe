/*
 * Runs a three-tab dialog (details, mapping, reporting) that adds or copies a compliance template
 * and saves it through the compliance API. Refresh reads the navigation parameters, then
 * InitialiseItems builds the child view models and the tab collection. Save validates the details
 * and starts an async save. That save sends the details entity, with its auto-association
 * selections and the mapping and reporting data, in one request. On a non-blank response it clears
 * dirty state, passes the response to the caller's callback and closes. The mapping tab forwards
 * document selection changes to the reporting tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Details;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Mapping;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Reporting;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer
{
    public class NewAddEditComplianceTemplateViewModel : BaseNavigationViewModel
    {
        #region local variables

        private NewAddEditComplianceTemplateDetailsViewModel _detailsViewModel;
        private NewAddEditComplianceTemplateMappingViewModel _mappingViewModel;
        private NewAddEditComplianceTemplateMaintainerReportingViewModel _reportingViewModel;
        private ComplianceTemplateSummaryViewModel _parameter;
        private bool _isForCopy;
        /// <summary>
        /// Callback from the navigation parameters; it receives the non-blank string the save API
        /// returns.
        /// </summary>
        private Action<string> _onSave;

        private RelayCommand _saveCommand;
        #endregion

        #region public proerties

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave is checked again whenever RaiseCommandChanges
                // calls RaiseCanExecuteChanged, and the details view model is handed
                // RaiseCommandChanges as its change callback.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        #endregion

        #region constructors

        public NewAddEditComplianceTemplateViewModel()
            : base(string.Empty, string.Empty, (BaseIconViewModel)null)
        {
        }

        #endregion

        #region private methods/ commands

        private bool CanSave()
        {
            // Save is enabled only while the details tab or its template details report changes.
            // It stays disabled before Refresh has created the details view model, and after a
            // successful save sets TemplateDetails to null.
            return _detailsViewModel != null && (_detailsViewModel.IsDirty || (_detailsViewModel.TemplateDetails != null && _detailsViewModel.TemplateDetails.IsDirty));
        }

        private void Save()
        {
            // If validation fails nothing else happens here: no token is created and no request is
            // sent.
            if (_detailsViewModel != null && _detailsViewModel.TemplateDetails != null && _detailsViewModel.TemplateDetails.Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var complianceTemplateDetails = GetComplianceTemplateDetailsForSave();
                // The task is started and not awaited, so Save returns at once. Busy state and
                // result alerts are handled inside the async method.
                var task = SaveComplianceTemplateDetailsAsync(complianceTemplateDetails, token);
            }
        }

        private ComplianceTemplateMaintainerDetails GetComplianceTemplateDetailsForSave()
        {
            var templateDetails = _detailsViewModel.TemplateDetails;

            // A new association object is built on every save from the current tab state,
            // replacing whatever was there.
            templateDetails.AutoAssociation = new ComplianceTemplateMaintainerAutoAssociationDetails
            {
                IsVTYAll = _detailsViewModel.IsVTYAll,
                IsVMOAll = _detailsViewModel.IsVMOAll,
                VtyIds = GetSelectedIds(_detailsViewModel.VesselTypes),
                VmoIds = GetSelectedIds(_detailsViewModel.VesselManOffTypes)
            };

            templateDetails.CrewAutoAssociation = new ComplianceTemplateMaintainerCrewAutoAssociationDetails
            {
                RankIds = GetSelectedIds(_detailsViewModel.CrewRankList),
                OwnerIds = GetSelectedIds(_detailsViewModel.OwnerList),
                IsRankAll = _detailsViewModel.IsAllRank,
                IsOwnerAll = _detailsViewModel.IsAllOwner,
            };

            // The wrapper's Entity is what is sent to the API, not the wrapper itself.
            return templateDetails.Entity;
        }

        private List<string> GetSelectedIds(IEnumerable<SearchableDropDownItem> items)
        {
            // A null source gives null, not an empty list. For items A (selected) and B (not
            // selected) the result is ["A"], and with nothing selected it is an empty list.
            return items == null ? null : items.Where(x => x.IsSelected).Select(x => x.Identifier).ToList();
        }

        private List<ComplianceTemplateMaintainerValueDetails> GetUpdateMappedValues(string templateId, List<SearchableDropDownItem> dropDownItems, CrewTrainingMatrixTemplateValueType type)
        {
            // Builds one non-cancelled value record per selected item, stamped with the given
            // template id and match type. Unlike GetSelectedIds, there is no null check on the
            // list.
            return dropDownItems.Where(x => x.IsSelected).Select(x => new ComplianceTemplateMaintainerValueDetails
            {
                FKMatchId = x.Identifier,
                FKMatchType = type,
                TemplateId = templateId,
                IsCancelled = false
            }).ToList();
        }

        private async Task SaveComplianceTemplateDetailsAsync(ComplianceTemplateMaintainerDetails templateDetails, CancellationToken token)
        {
            string response = null;

            // The mapping and reporting parts are null when their view models are null.
            var details = new ComplianceTemplateMaintainerDetailsForSave
            {
                ComplianceTemplateMaintainerDetails = templateDetails,
                ComplianceTemplateMaintainerMappings = _mappingViewModel?.GetComplianceTemplateMappingsForSave(),
                ComplianceTemplateReportingDetails = _reportingViewModel?.GetComplianceTemplateReportDetailsForSave()
            };

            // The finally block pairs this AddIsBusy with RemoveIsBusy, even when the call is
            // cancelled or throws.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.ComplianceAPI.SaveTemplateAsync(details, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or blank response counts as failure. This includes cancellation, which leaves
            // response null and so shows the error alert.
            if (!string.IsNullOrWhiteSpace(response))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Compliance template details saved successfully.");
                // Dirty flags are cleared before the callback and CloseAfterSave run.
                ClearDirtyOnClose();
                ClearIsDirty();
                if (_detailsViewModel.TemplateDetails != null)
                {
                    _detailsViewModel.TemplateDetails.Cleanup();
                    // Clearing TemplateDetails also makes CanSave return false from here on.
                    _detailsViewModel.TemplateDetails = null;
                }

                if (_onSave != null)
                {
                    _onSave(response);
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save compliance template detail.");
            }
        }

        private void ClearDirtyOnClose()
        {
            if (_mappingViewModel != null && _mappingViewModel.MappedItemsList != null)
            {
                //Clears all child
                if (_mappingViewModel.MappedItemsList != null && _mappingViewModel.MappedItemsList.Any())
                {
                    // Clears each child mapped item first, then the list's own flag on the next
                    // line.
                    _mappingViewModel.MappedItemsList.ToList().ForEach(x => (x.MappedItems).ToList().ForEach(y => y.ClearIsDirty()));
                }
                _mappingViewModel.MappedItemsList.ClearIsDirty();
            }

            if (_detailsViewModel != null && _detailsViewModel.TemplateDetails != null)
            {
                _detailsViewModel.TemplateDetails.ClearIsDirty();
            }
        }

        private void SelectedMappedDocumentsChanged(List<Lookup> selectedDocuments)
        {
            if (_reportingViewModel != null)
            {
                // Wired up in InitialiseItems as the mapping tab's OnSelectedDocumentsChanged
                // handler.
                _reportingViewModel.UpdateDocumentSelection(selectedDocuments);
            }
        }

        #endregion

        #region hooks

        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a dictionary leaves the previous field values as they
            // were.
            if (parameter is Dictionary<string, object> param)
            {
                // The dictionary indexer throws if a key is absent. All three keys must be
                // present, though their values may be null.
                _parameter = param["ComplianceTemplate"] != null ? param["ComplianceTemplate"] as ComplianceTemplateSummaryViewModel : null;
                // A non-null value that is not a bool throws on the cast.
                _isForCopy = param["IsForCopy"] != null ? (bool)param["IsForCopy"] : false;
                _onSave = param["OnSaveExecuted"] != null ? param["OnSaveExecuted"] as Action<string> : null;
            }

            // For example, IsForCopy true gives "Copy Template" and false gives "Add Template".
            Title = Description = string.Format(_dialogDisplayText, _isForCopy ? "Copy" : "Add");

            // The tabs are rebuilt before base.Refresh runs, so they already exist when the base
            // refresh logic executes.
            InitialiseItems();
            base.Refresh(parameter);
        }

        #endregion

        #region Common

        public override void Close()
        {
            // Dirty state is cleared before base.Close, so closing discards pending changes.
            ClearDirtyOnClose();
            ClearIsDirty();
            base.Close();
        }

        private void InitialiseItems()
        {
            if (_detailsViewModel == null)
                _detailsViewModel = new NewAddEditComplianceTemplateDetailsViewModel(NavigationContext, _isForCopy, RaiseCommandChanges);

            if (_mappingViewModel == null)
            {
                _mappingViewModel = new NewAddEditComplianceTemplateMappingViewModel(NavigationContext);
                _mappingViewModel.OnSelectedDocumentsChanged = SelectedMappedDocumentsChanged;
            }

            if (_reportingViewModel == null)
                _reportingViewModel = new NewAddEditComplianceTemplateMaintainerReportingViewModel(NavigationContext);

            Items = new TabCollectionViewModel(NavigationContext, true, _detailsViewModel, _mappingViewModel, _reportingViewModel);
            // The tabs receive the summary parameter, which is null when no template was passed.
            Items.Refresh(_parameter);

            // The mapping tab is selected and then deselected, so its selection handling runs
            // once, and the details tab ends up as the selected tab.
            _mappingViewModel.IsSelected = true;
            _mappingViewModel.IsSelected = false;

            _detailsViewModel.IsSelected = true;
        }

        public override void RaiseCommandChanges()
        {
            // The command may not exist yet, in which case only the base commands are refreshed.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each child is cleaned up and then nulled. A later Refresh would recreate them, and the
        /// save command is recreated on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_detailsViewModel != null)
            {
                _detailsViewModel.Cleanup();
                _detailsViewModel = null;
            }

            if (_mappingViewModel != null)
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
                // The collection is cleaned up and emptied before it is dropped.
                Items.Clear();
                Items = null;
            }

            _onSave = null;
            _parameter = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion

        private TabCollectionViewModel _items;
        /// <summary>
        /// The format placeholder is filled with "Add" or "Copy" in Refresh.
        /// </summary>
        private string _dialogDisplayText = "{0} Template";
    }
}
