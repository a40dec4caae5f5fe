/*
 * Backs the reporting tab of a compliance template editor. It holds the list of documents mapped
 * to the template and an editable collection of reporting rows. When the document selection
 * changes, UpdateDocumentSelection drops unsaved rows for documents that were deselected, then
 * stores the new selection sorted by description. At save time the tab gathers changed and removed
 * rows into one list of entities. Cleanup releases both the mapped list and the collection.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Reporting
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Model.CrewCompliance;
    using Common.Module.Patterns.Tabs;
    using Common.Services;
    using DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
    using ComplianceTemplateReportingDetails = EvraTo.Framework.Common.Model.CrewCompliance.ComplianceTemplateReportingDetails;

    public class NewAddEditComplianceTemplateMaintainerReportingViewModel :
        TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        /// <summary>
        /// Documents currently mapped to the template; UpdateDocumentSelection replaces this list
        /// as a whole rather than editing it in place.
        /// </summary>
        private List<Lookup> _mappedDocumentDetails;
        private NewComplianceReportingEditableCollectionViewModel _reportingDetails;
        private bool _isViewOnly;
        private bool _isCoreTemplate;

        public List<Lookup> MappedDocumentDetails
        {
            get
            {
                return this._mappedDocumentDetails;
            }

            set
            {
                this.Set(() => this.MappedDocumentDetails, ref this._mappedDocumentDetails, value);
            }
        }

        public NewComplianceReportingEditableCollectionViewModel ReportingDetails
        {
            get
            {
                return this._reportingDetails;
            }

            set
            {
                this.Set(() => this.ReportingDetails, ref this._reportingDetails, value);
            }
        }

        public bool IsViewOnly
        {
            get
            {
                return this._isViewOnly;
            }

            set
            {
                this.Set(() => this.IsViewOnly, ref this._isViewOnly, value);
            }
        }

        public bool IsCoreTemplate
        {
            get
            {
                return this._isCoreTemplate;
            }

            set
            {
                this.Set(() => this.IsCoreTemplate, ref this._isCoreTemplate, value);
            }
        }

        public NewAddEditComplianceTemplateMaintainerReportingViewModel(INavigationContext navigationContext)
            : base(navigationContext, "REPORTING", true, false)
        {
        }

        public override void Initialise()
        {
            // ReportingDetails stays null until this runs, which is why every method below checks
            // it for null before use.
            this.ReportingDetails = new NewComplianceReportingEditableCollectionViewModel(this.NavigationContext);
        }

        /// <summary>
        /// Builds the save payload from two sources. Only rows whose IsDirty is set are included,
        /// so unchanged rows are left out. Every entry in the collection's RemovedItemsList is then
        /// appended after them. Returns an empty list, never null, when nothing qualifies or the
        /// collection is missing.
        /// </summary>
        public List<ComplianceTemplateReportingDetails> GetComplianceTemplateReportDetailsForSave()
        {
            List<ComplianceTemplateReportingDetails> complianceTemplateReportingDetails = new List<ComplianceTemplateReportingDetails>();
            if (this.ReportingDetails != null && this.ReportingDetails.Any())
            {
                foreach (ComplianceTemplateReportingDetailsViewModel complianceTemplateReportingDetail in this.ReportingDetails)
                {
                    if (complianceTemplateReportingDetail.IsDirty)
                    {
                        complianceTemplateReportingDetails.Add(complianceTemplateReportingDetail.Entity);
                    }
                }
            }
            if (this.ReportingDetails != null && this.ReportingDetails.RemovedItemsList != null && this.ReportingDetails.RemovedItemsList.Any())
            {
                foreach (var complianceTemplateReportingDetail in this.ReportingDetails.RemovedItemsList)
                {
                    complianceTemplateReportingDetails.Add(complianceTemplateReportingDetail.Entity);
                }
            }
            return complianceTemplateReportingDetails;
        }

        public void UpdateDocumentSelection(List<Lookup> selectedDocuments)
        {
            // Works out which previously mapped documents are missing from the new selection by
            // comparing Identifier values. For example, mapped A, B, C and selected A, C gives
            // removed ids B. Rows whose DocId is B and whose TdiId is blank are then removed and
            // cleaned up, while B rows with a TdiId stay. If nothing was mapped before, no rows
            // are touched.
            List<string> removedDocIds = this.MappedDocumentDetails?.Where(itemA =>
                       !selectedDocuments.Any(itemB => (itemB.Identifier == itemA.Identifier)))
                       .Select(x => x.Identifier).ToList();

            List<ComplianceTemplateReportingDetailsViewModel> itemsToRemove = null;
            if (removedDocIds != null && removedDocIds.Any() && this.ReportingDetails != null)
            {
                itemsToRemove = this.ReportingDetails
                                    .Where(item => removedDocIds.Contains(item.DocId) && string.IsNullOrWhiteSpace(item.TdiId)).ToList();
            }

            if (this.ReportingDetails != null && itemsToRemove != null && itemsToRemove.Any())
            {
                this.ReportingDetails.RemoveRange(itemsToRemove);
                itemsToRemove.ForEach(x => x.Cleanup());
            }
            // The new selection is stored sorted by Description, even when no rows were removed.
            this.MappedDocumentDetails = selectedDocuments.OrderBy(x => x.Description).ToList();
        }

        /// <summary>
        /// Clears the mapped list before dropping the reference. The collection is cleaned up
        /// before the base class, so child rows are released before the tab itself.
        /// </summary>
        public override void Cleanup()
        {
            if (this.MappedDocumentDetails != null)
            {
                this.MappedDocumentDetails.Clear();
                this.MappedDocumentDetails = null;
            }

            if (this.ReportingDetails != null)
            {
                this.ReportingDetails.Cleanup();
                this.ReportingDetails = null;
            }

            base.Cleanup();
        }
    }
}
