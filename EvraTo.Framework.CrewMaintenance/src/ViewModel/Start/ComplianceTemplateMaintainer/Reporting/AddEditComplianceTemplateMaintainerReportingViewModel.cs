/*
 * Backs the REPORTING tab of the compliance template maintainer by holding the list of documents
 * mapped to the template and an editable collection of reporting rows, which exists only after
 * Initialise runs. When the document selection changes, rows tied to documents that were dropped
 * are removed unless they carry a TdiId, and the mapped list is replaced by the new selection
 * sorted by description. For saving, it returns the entities of dirty rows plus those held in the
 * collection's removed list. Cleanup releases both the list and the collection before the base
 * cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Reporting
{
    public class AddEditComplianceTemplateMaintainerReportingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Properties

        /// <summary>
        /// Documents currently mapped to the template; null until UpdateDocumentSelection first
        /// runs, and within this class replaced by a new sorted list rather than edited in place.
        /// </summary>
        private List<Lookup> _mappedDocumentDetails;

        public List<Lookup> MappedDocumentDetails
        {
            get => _mappedDocumentDetails;
            set => Set(() => MappedDocumentDetails, ref _mappedDocumentDetails, value);
        }

        private ComplianceReportingEditableCollectionViewModel _reportingDetails;

        public ComplianceReportingEditableCollectionViewModel ReportingDetails
        {
            get => _reportingDetails;
            set => Set(() => ReportingDetails, ref _reportingDetails, value);
        }

        private bool _isViewOnly;
        public bool IsViewOnly
        {
            get => _isViewOnly;
            set => Set(() => IsViewOnly, ref _isViewOnly, value);
        }

        private bool _isCoreTemplate;
        public bool IsCoreTemplate
        {
            get => _isCoreTemplate;
            set => Set(() => IsCoreTemplate, ref _isCoreTemplate, value);
        }

        #endregion

        #region Constructor

        public AddEditComplianceTemplateMaintainerReportingViewModel(INavigationContext navigationContext) :
            base(navigationContext, "REPORTING", true, false)
        {

        }

        #endregion

        #region Base Members

        public override void Initialise()
        {
            // Created here rather than in the constructor, so ReportingDetails stays null until
            // Initialise runs, which is why the methods below check it for null.
            ReportingDetails = new ComplianceReportingEditableCollectionViewModel(NavigationContext);
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Dirty rows come first, then every row in RemovedItemsList whether dirty or not; the
        /// result is an empty list, not null, when ReportingDetails is null or has nothing to send.
        /// </summary>
        public List<ComplianceTemplateReportingDetails> GetComplianceTemplateReportDetailsForSave()
        {
            var complianceReportingDetailsForSave = new List<ComplianceTemplateReportingDetails>();
            if (ReportingDetails != null && ReportingDetails.Any())
            {
                foreach (var item in ReportingDetails)
                {
                    if (item.IsDirty)
                    {
                        complianceReportingDetailsForSave.Add(item.Entity);
                    }
                }
            }

            if (ReportingDetails != null && ReportingDetails.RemovedItemsList != null && ReportingDetails.RemovedItemsList.Any())
            {
                foreach (var removedItem in ReportingDetails.RemovedItemsList)
                {
                    complianceReportingDetailsForSave.Add(removedItem.Entity);
                }
            }


            return complianceReportingDetailsForSave;
        }

        /// <summary>
        /// Diffs the old mapping against the new selection by Identifier. With old A,B,C and new
        /// A,C, removedDocIds is [B]: rows whose DocId is B and whose TdiId is blank are removed
        /// and cleaned up, while B rows with a TdiId stay. On the first call MappedDocumentDetails
        /// is null, so nothing is removed and the selection is just stored.
        /// </summary>
        public void UpdateDocumentSelection(List<Lookup> selectedDocuments)
        {
            List<string> removedDocIds = MappedDocumentDetails?
                .Where(itemA =>
                !selectedDocuments.Any(itemB =>
                itemB.Identifier == itemA.Identifier))?
                .Select(x => x.Identifier)
                .ToList();

            List<ComplianceTemplateReportingDetailsViewModel> removedItems = null;
            if (removedDocIds != null && removedDocIds.Any() && ReportingDetails != null)
            {

                removedItems = ReportingDetails.Where(item =>
                removedDocIds.Contains(item.DocId) && string.IsNullOrWhiteSpace(item.TdiId)
                ).ToList();
            }

            if(ReportingDetails != null && removedItems != null && removedItems.Any())
            {
                // Only rows already taken out of the collection are cleaned up; rows kept because
                // they have a TdiId are left untouched.
                ReportingDetails.RemoveRange(removedItems);
                removedItems.ForEach(x => x.Cleanup());
            }

            // ToList stores a new sorted list, so later changes to the caller's list do not alter
            // the mapping.
            MappedDocumentDetails = selectedDocuments.OrderBy(x => x.Description).ToList();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clears and drops the mapped list, then cleans up the collection, which also cleans up
        /// its removed rows, before the base cleanup.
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

        #endregion
    }
}
