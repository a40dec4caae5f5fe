#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Reporting
{
    /// <summary>
    ///     ViewModel to bind a collection of Compliance Templates Mapped Documents
    /// </summary>
    public class ComplianceTemplateMaintainerReportingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields

        private List<Lookup> _mappedDocumentDetails;
        private ComplianceReportingEditableCollectionViewModel _reportingDetails;
        private bool _isViewOnly;
        private bool _isCoreTemplate;

        #endregion

        #region Properties

        public List<Lookup> MappedDocumentDetails
        {
            get { return _mappedDocumentDetails; }
            set { Set(() => MappedDocumentDetails, ref _mappedDocumentDetails, value); }
        }

        public ComplianceReportingEditableCollectionViewModel ReportingDetails
        {
            get { return _reportingDetails; }
            set { Set(() => ReportingDetails, ref _reportingDetails, value); }
        }

        public bool IsViewOnly
        {
            get { return _isViewOnly; }
            set { Set(() => IsViewOnly, ref _isViewOnly, value); }
        }

        public bool IsCoreTemplate
        {
            get { return _isCoreTemplate; }
            set { Set(() => IsCoreTemplate, ref _isCoreTemplate, value); }
        }
        #endregion

        #region Constructor


        /// <summary>
        ///     Default constructor
        /// </summary>
        public ComplianceTemplateMaintainerReportingViewModel(INavigationContext navigationContext) : base(navigationContext, "REPORTING", true, false)
        {

        }


        /// <summary>
        ///     Used to "refresh" the view model with the parameter passed
        /// </summary>
        /// <param name="parameter">Has corresponding TemplateId</param>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            // check if the parameter is not null and has a template id
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                // set core template value
                IsCoreTemplate = parameter.IsCore;

                // One token is shared by both loads so that cancelling the tab's current work
                // stops the document fetch and the reporting fetch together.
                var token = GetCurrentCancellationToken();

                // set selected documents details
                await GetMappedDocumentDetailsAsync(parameter.TemplateId, token);

                // set reporting details
                await SetReportingDetailsAsync(parameter.TemplateId, token);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        ///     Get Mapped Document Details
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="token"></param>
        private async Task GetMappedDocumentDetailsAsync(string templateId, CancellationToken token)
        {
            // The old list is emptied in place before the fetch, so anything still holding it sees
            // no stale documents while the new list loads.
            if (MappedDocumentDetails != null)
                MappedDocumentDetails.Clear();

            AddIsBusy();
            try
            {
                // If the fetch is cancelled the property keeps the emptied old list, or stays null
                // on the first load, and the reporting step below then copies whatever is left.
                MappedDocumentDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateMappedDocuments(templateId, token);
            }
            catch (OperationCanceledException)
            {
                //  Nothing to do here - just stop processing
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        ///     Set Reporting Details
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="token"></param>
        private async Task SetReportingDetailsAsync(string templateId, CancellationToken token)
        {
            // refresh data in collection
            if (ReportingDetails != null)
                ReportingDetails.Cleanup();

            // Refresh already checks the id; this guard matters only for other callers, and with a
            // blank id the old collection stays cleaned up but assigned.
            if (!string.IsNullOrWhiteSpace(templateId))
            {
                // The lookup is copied so later replacement of MappedDocumentDetails by
                // UpdateDocumentSelection does not change what the reporting grid offers. An empty
                // lookup is used if the document fetch was cancelled before any list was ever set.
                ReportingDetails = new ComplianceReportingEditableCollectionViewModel(NavigationContext) { TemplateId = templateId, MappedDocumentLookup = new List<Lookup>(MappedDocumentDetails ?? new List<Lookup>()) };

                AddIsBusy();
                // The busy count is always lowered, whether the load completes, is cancelled or fails.
                try
                {
                    await ReportingDetails.RefreshItems(token);
                }
                catch (OperationCanceledException)
                {
                    //  Nothing to do here - just stop processing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        ///     Get Compliance Template Reporting Details for save ( dirty , deleted )
        /// </summary>
        /// <returns></returns>
        public List<ComplianceTemplateReportingDetails> GetComplianceTemplateReportDetailsForSave()
        {
            // The result mixes edited rows and removed rows; removed rows are told apart by
            // IsActive being false, set in UpdateDocumentSelection.
            var reportingDetailsToSave = new List<ComplianceTemplateReportingDetails>();

            // collection of mapping rows ( dirty records )
            if (ReportingDetails != null && ReportingDetails.Any())
            {
                foreach (var templateReportingDetails in ReportingDetails)
                {
                    // Only rows marked dirty are sent, so untouched rows never reach the save.
                    if (templateReportingDetails.IsDirty)
                        reportingDetailsToSave.Add(templateReportingDetails.Entity);
                }
            }

            // collection of mapping rows ( removed rows )
            if (ReportingDetails?.RemovedItemsList != null && ReportingDetails.RemovedItemsList.Any())
            {
                foreach (var templateReportingDetails in ReportingDetails.RemovedItemsList)
                {
                    // Removed rows are added without a dirty check, because they have left the
                    // grid and can only be saved from this list.
                    reportingDetailsToSave.Add(templateReportingDetails.Entity);
                }
            }

            return reportingDetailsToSave;
        }

        /// <summary>
        ///     Update Document Modified
        /// </summary>
        /// <param name="selectedDocuments"></param>
        public void UpdateDocumentSelection(List<Lookup> selectedDocuments)
        {
            // Get Removed documents Ids
            var removedDocIds = MappedDocumentDetails?.Where(itemA => selectedDocuments.All(itemB => itemB.Identifier != itemA.Identifier))
                .Select(x => x.Identifier).ToList();

            // get list of mapped documents records to be marked as soft - deleted
            List<ComplianceTemplateReportingDetailsViewModel> recordsToBeSoftDeleted = null;

            // get list of mapped Documents records to be hard - deleted
            List<ComplianceTemplateReportingDetailsViewModel> recordsToBeHardDeleted = null;

            // removedDocIds is null when no documents were mapped yet, so the first selection
            // removes nothing. A null selectedDocuments throws in the All call above.
            if (removedDocIds != null && removedDocIds.Any() && ReportingDetails != null)
            {
                // records to be soft deleted
                recordsToBeSoftDeleted = ReportingDetails.Where(item => removedDocIds.Contains(item.DocId)
                                                                        && !string.IsNullOrWhiteSpace(item.TdiId))
                    .ToList();

                // records to be hard deleted
                recordsToBeHardDeleted = ReportingDetails.Where(item => removedDocIds.Contains(item.DocId)
                                                                        && string.IsNullOrWhiteSpace(item.TdiId))
                    .ToList();
            }

            // Remove Items - soft delete
            if (ReportingDetails != null && recordsToBeSoftDeleted != null && recordsToBeSoftDeleted.Any())
            {
                // Rows with a TdiId already exist in storage, so they are flagged inactive rather
                // than dropped, letting the save deactivate them.
                recordsToBeSoftDeleted.ForEach(x => x.IsActive = false);
            }

            // Remove Items - soft delete from collection
            if (ReportingDetails != null && recordsToBeSoftDeleted != null && recordsToBeSoftDeleted.Any())
            {
                // remove from collection
                ReportingDetails.RemoveRange(recordsToBeSoftDeleted);
            }

            // Remove Items - hard delete
            if (ReportingDetails != null && recordsToBeHardDeleted != null && recordsToBeHardDeleted.Any())
            {
                // remove from collection
                ReportingDetails.RemoveRange(recordsToBeHardDeleted);

                // cleanup
                recordsToBeHardDeleted.ForEach(x => x.Cleanup());
            }

            // add to list of items for removal
            if (ReportingDetails?.RemovedItemsList != null && recordsToBeSoftDeleted != null && recordsToBeSoftDeleted.Any())
            {
                // Soft-deleted rows go to RemovedItemsList only after leaving the grid, so
                // GetComplianceTemplateReportDetailsForSave returns each once. Example: removing
                // docs A (TdiId set) and B (no TdiId) leaves A in RemovedItemsList and discards B.
                ReportingDetails.RemovedItemsList.AddRange(recordsToBeSoftDeleted);
            }

            // set the value post the add/remove
            MappedDocumentDetails = selectedDocuments.OrderBy(x => x.Description).ToList();
        }
        #endregion

        #region Defaults
        /// <summary>
        ///     Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // cleanup list
            if (MappedDocumentDetails != null)
            {
                // The list is cleared before the reference is dropped so other holders of the same
                // list also see it empty.
                MappedDocumentDetails.Clear();
                MappedDocumentDetails = null;
            }

            // cleanup collection
            if (ReportingDetails != null)
            {
                // The collection is cleaned up before release, matching the cleanup done before
                // each reload.
                ReportingDetails.Cleanup();
                ReportingDetails = null;
            }

            // Base cleanup runs last, after this tab's own data is released.
            base.Cleanup();
        }
        #endregion
    }
}
