/*
 * A reporting tab view model for a compliance template that shows which documents are mapped and
 * lets the user edit reporting rows for them. The owner first passes the raw reporting rows and
 * document details through SetComplianceTemplateReportingDetails. Refresh then builds the document
 * lookup and a fresh editable collection from that data. UpdateDocumentSelection reconciles the
 * rows when the document selection changes. GetComplianceTemplateReportDetailsForSave gathers
 * dirty rows and deactivated removed rows for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Reporting
{
    public class NewComplianceTemplateMaintainerReportingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        /// <summary>
        /// Raw data from SetComplianceTemplateReportingDetails, read by the next Refresh. Until
        /// that call these fields stay null.
        /// </summary>
        List<ComplianceTemplateReportingDetails> _complianceTemplateReportingDetails = null;
        List<ComplianceTemplateMaintainerMappingDocumentDetails> _documentDetails = null;

        #region Properties

        List<Lookup> _mappedDocumentDetails = null;
        public List<Lookup> MappedDocumentDetails
        {
            get { return _mappedDocumentDetails; }
            set
            {
                Set(() => MappedDocumentDetails, ref _mappedDocumentDetails, value);
            }
        }

        NewComplianceReportingEditableCollectionViewModel _reportingDetails = null;
        public NewComplianceReportingEditableCollectionViewModel ReportingDetails
        {
            get { return _reportingDetails; }
            set
            {
                Set(() => ReportingDetails, ref _reportingDetails, value);
            }
        }

        bool _isViewOnly = false;
        public bool IsViewOnly
        {
            get { return _isViewOnly; }
            set
            {
                Set(() => IsViewOnly, ref _isViewOnly, value);
            }
        }

        bool _isCoreTemplate = false;
        public bool IsCoreTemplate
        {
            get { return _isCoreTemplate; }
            set
            {
                Set(() => IsCoreTemplate, ref _isCoreTemplate, value);
            }
        }
        #endregion Properties

        public NewComplianceTemplateMaintainerReportingViewModel(INavigationContext navigationContext) : base(navigationContext, "REPORTING", true, false)
        {

        }

        public override void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            // Does nothing without a parameter that has a non-blank TemplateId.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                IsCoreTemplate = parameter.IsCore;
                CancellationToken token = GetCurrentCancellationToken();
                // Must run before SetReportingDetailsAsync, because that method copies
                // MappedDocumentDetails into the new collection's lookup.
                GetMappedDocumentDetailsAsync(parameter.TemplateId, token);
                SetReportingDetailsAsync(parameter.TemplateId, token);
            }
        }

        /// <summary>
        /// Only stores the lists. The screen shows them after the next Refresh.
        /// </summary>
        public void SetComplianceTemplateReportingDetails(List<ComplianceTemplateReportingDetails> complianceTemplateReportingDetails, List<ComplianceTemplateMaintainerMappingDocumentDetails> documentDetails)
        {
            _complianceTemplateReportingDetails = complianceTemplateReportingDetails;
            _documentDetails = documentDetails;
        }

        void GetMappedDocumentDetailsAsync(string templateId, CancellationToken token)
        {
            // If no document details were supplied, the old list is emptied in place rather than
            // replaced.
            if (MappedDocumentDetails != null) { MappedDocumentDetails.Clear(); }
            if (_documentDetails != null)
            {
                // Maps each document into a Lookup, using Document as the description and
                // DocumentId as the identifier.
                MappedDocumentDetails = _documentDetails.Select(x => new Lookup { Description = x.Document, Identifier = x.DocumentId }).ToList();
            }
        }

        void SetReportingDetailsAsync(string templateId, CancellationToken token)
        {
            // The previous collection is cleaned up and replaced on every refresh, so any unsaved
            // row edits in it are dropped.
            if (ReportingDetails != null) { ReportingDetails.Cleanup(); }
            if (!string.IsNullOrWhiteSpace(templateId))
            {
                ReportingDetails = new NewComplianceReportingEditableCollectionViewModel(this.NavigationContext);
                ReportingDetails.TemplateId = templateId;
                // Gives the collection its own copy of the lookup, or an empty list when none
                // exists.
                ReportingDetails.MappedDocumentLookup = new List<Lookup>(MappedDocumentDetails ?? new List<Lookup>());
                ReportingDetails.SetItems(_complianceTemplateReportingDetails);
            }
        }

        /// <summary>
        /// The result mixes changed rows and removed rows. For example, two rows with one dirty,
        /// plus one row removed by UpdateDocumentSelection, gives two entities, and the removed one
        /// has IsActive set to false.
        /// </summary>
        public List<ComplianceTemplateReportingDetails> GetComplianceTemplateReportDetailsForSave()
        {
            List<ComplianceTemplateReportingDetails> complianceTemplateReportReferences = new List<ComplianceTemplateReportingDetails>();

            if (ReportingDetails != null && ReportingDetails.Any())
            {
                foreach (var item in ReportingDetails)
                {
                    if (item.IsDirty)
                    {
                        complianceTemplateReportReferences.Add(item.Entity);
                    }
                }
            }

            // Only persisted rows reach RemovedItemsList, because UpdateDocumentSelection adds
            // only rows with a TdiId.
            if (ReportingDetails != null && ReportingDetails.RemovedItemsList != null && ReportingDetails.RemovedItemsList.Any())
            {
                foreach (ComplianceTemplateReportingDetailsViewModel complianceTemplateDocument in ReportingDetails.RemovedItemsList)
                {
                    complianceTemplateReportReferences.Add(complianceTemplateDocument.Entity);
                }
            }

            return complianceTemplateReportReferences;
        }

        /// <summary>
        /// selectedDocuments must not be null, since it is used with Any and OrderBy. Newly
        /// selected documents get no rows here.
        /// </summary>
        public void UpdateDocumentSelection(List<Lookup> selectedDocuments)
        {
            // Finds the identifiers that are mapped now but absent from the new selection. For
            // example, mapped D1, D2, D3 with D1 and D3 selected gives D2.
            var removedDocIds = MappedDocumentDetails != null ? MappedDocumentDetails.Where(itemA => !selectedDocuments.Any(itemB => itemB.Identifier == itemA.Identifier)).Select(x => x.Identifier).ToList() : null;
            List<ComplianceTemplateReportingDetailsViewModel> persistedReferences = null;
            List<ComplianceTemplateReportingDetailsViewModel> nonPersistedReferences = null;

            if (removedDocIds != null && removedDocIds.Any() && ReportingDetails != null)
            {
                // Rows with a TdiId are treated as saved before, and rows without one as new.
                persistedReferences = ReportingDetails.Where(item => removedDocIds.Contains(item.DocId) && !string.IsNullOrWhiteSpace(item.TdiId)).ToList();
                nonPersistedReferences = ReportingDetails.Where(item => removedDocIds.Contains(item.DocId) && string.IsNullOrWhiteSpace(item.TdiId)).ToList();
            }

            if (ReportingDetails != null && persistedReferences != null && persistedReferences.Any())
            {
                // Saved rows are deactivated rather than dropped, so the save can send them as
                // inactive.
                persistedReferences.ForEach(x => x.IsActive = false);
            }

            if (ReportingDetails != null && persistedReferences != null && persistedReferences.Any())
            {
                ReportingDetails.RemoveRange(persistedReferences);
            }

            if (ReportingDetails != null && nonPersistedReferences != null && nonPersistedReferences.Any())
            {
                // New rows exist only on screen, so they are removed and cleaned up with nothing
                // to save.
                ReportingDetails.RemoveRange(nonPersistedReferences);
                nonPersistedReferences.ForEach(x => x.Cleanup());
            }

            if (ReportingDetails != null && ReportingDetails.RemovedItemsList != null && persistedReferences != null && persistedReferences.Any())
            {
                // Saved rows move to RemovedItemsList, which is where
                // GetComplianceTemplateReportDetailsForSave picks them up.
                ReportingDetails.RemovedItemsList.AddRange(persistedReferences);
            }
            // The new mapping is stored sorted by description. It becomes the baseline for the
            // next selection change.
            MappedDocumentDetails = selectedDocuments.OrderBy(x => x.Description).ToList();
        }

        /// <summary>
        /// Clears the mapped list in place before dropping it, then cleans up the row collection
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (MappedDocumentDetails != null)
            {
                MappedDocumentDetails.Clear();
                MappedDocumentDetails = null;
            }
            if (ReportingDetails != null)
            {
                ReportingDetails.Cleanup();
                ReportingDetails = null;
            }
            base.Cleanup();
        }
    }
}
