/*
 * Holds the editable rows of a template's reporting grid, each wrapping a
 * ComplianceTemplateReportingDetails entity. SetItems rebuilds the rows from saved entities, then
 * links each row to its document through MappedDocumentLookup, so that lookup must be set first
 * for any row to match. Every row, loaded or new, is created through CreateVm, which hooks up the
 * duplicate-document check. Rows carrying a TdiId cannot be deleted, and RemovedItemsList is kept
 * in step on reset, update and cleanup.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Reporting
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Model.CrewCompliance;
    using Common.Services;
    using Common.ViewModel;
    using DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
    using ComplianceTemplateReportingDetails = EvraTo.Framework.Common.Model.CrewCompliance.ComplianceTemplateReportingDetails;

    public class NewComplianceReportingEditableCollectionViewModel : BaseEditableCollection<ComplianceTemplateReportingDetailsViewModel>
    {
        private string _templateId;
        private List<Lookup> _mappedDocumentLookup;

        public string TemplateId
        {
            get { return this._templateId; }
            set { this._templateId = value; }
        }

        public List<Lookup> MappedDocumentLookup
        {
            get { return this._mappedDocumentLookup; }
            set { this._mappedDocumentLookup = value; }
        }

        /// <summary>
        /// The reporting tab reads this list when building the save payload, and its entries are
        /// sent alongside the dirty rows.
        /// </summary>
        public List<ComplianceTemplateReportingDetailsViewModel> RemovedItemsList { get; set; }

        public NewComplianceReportingEditableCollectionViewModel(INavigationContext context)
             : base(context)
        {
            this.RemovedItemsList = new List<ComplianceTemplateReportingDetailsViewModel>();
        }

        protected override bool ValidateItem(ComplianceTemplateReportingDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item counts as invalid; otherwise the row's own Validate decides.
            return item != null && item.Validate();
        }

        /// <summary>
        /// Rejects a row whose chosen document is already chosen by another row. Returns true when
        /// no other row has the same non-blank Identifier. For example, rows with X and Y both
        /// pass, but two rows that both have X fail each other. A blank or missing selection on
        /// either side never counts as a clash, and a null item returns false.
        /// </summary>
        private bool OnSelectedDocumentValidating(ComplianceTemplateReportingDetailsViewModel item)
        {
            bool isValid = false;
            if (item != null)
            {
                isValid = !this.Items.Any(x => x != item && x.SelectedDocument != null && !string.IsNullOrWhiteSpace(x.SelectedDocument.Identifier) && item.SelectedDocument != null && !string.IsNullOrWhiteSpace(item.SelectedDocument.Identifier)
                && Equals(x.SelectedDocument.Identifier, item.SelectedDocument.Identifier));
            }

            return isValid;
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            if (this.MappedDocumentLookup == null || !this.MappedDocumentLookup.Any())
            {
                return;
            }
        }

        public void SetItems(List<ComplianceTemplateReportingDetails> complianceTemplateReportingDetails)
        {
            // Resetting first also empties RemovedItemsList, so removals pending from an earlier
            // load are not carried into the next save.
            this.ResetItems();
            if (complianceTemplateReportingDetails != null && complianceTemplateReportingDetails.Any())
            {
                this.AddRange(complianceTemplateReportingDetails.Select(detail => CreateVm(detail)));
            }
            this.SetSelectedDocument();
        }

        protected override void ResetItems()
        {
            if (this.RemovedItemsList != null) this.RemovedItemsList.Clear();
            base.ResetItems();
        }

        public override object Create()
        {
            return CreateVm();
        }

        protected override bool CanDelete()
        {
            // Deletion is allowed only when something is selected, the grid is not busy, and no
            // selected row has a TdiId. A single such row disables the whole delete.
            return !this.IsBusy && this.SelectedItems != null && this.SelectedItems.Any() && !this.SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.TdiId));
        }

        protected override void ExecuteDelete()
        {
            if (this.SelectedItems != null && this.SelectedItems.Any())
            {
                // Only rows with a blank TdiId are removed, matching the CanDelete rule.
                this.RemoveRange(this.SelectedItems.Where(x => string.IsNullOrWhiteSpace(x.TdiId)));
            }

            this.RaiseCommandChanges();
        }

        public override void AddRange(IEnumerable<ComplianceTemplateReportingDetailsViewModel> list)
        {
            base.AddRange(list);
        }

        /// <summary>
        /// Drops any pending removal with the same DocId before the base update, so one document is
        /// not sent both as removed and as changed.
        /// </summary>
        protected override void UpdateItem(ComplianceTemplateReportingDetailsViewModel item)
        {
            if (this.RemovedItemsList != null && this.RemovedItemsList.Any())
            {
                this.RemovedItemsList.RemoveAll(x => x.DocId == item.DocId);
            }
            base.UpdateItem(item);
        }

        private ComplianceTemplateReportingDetailsViewModel CreateVm()
        {
            return this.CreateVm(null);
        }

        /// <summary>
        /// A saved entity is wrapped as it is, while a null entity yields a new active row marked
        /// through SetStartMarkDirty. In both cases the row's SelectedDocumentValidating is wired
        /// to the duplicate check.
        /// </summary>
        private ComplianceTemplateReportingDetailsViewModel CreateVm(ComplianceTemplateReportingDetails entity)
        {
            ComplianceTemplateReportingDetailsViewModel detail = null;
            if (entity != null)
            {
                detail = new ComplianceTemplateReportingDetailsViewModel(entity, this.NavigationContext);
            }
            else
            {
                detail = new ComplianceTemplateReportingDetailsViewModel(this.NavigationContext, false);
                detail.IsActive = true;
                detail.SetStartMarkDirty();
            }

            detail.SelectedDocumentValidating += this.OnSelectedDocumentValidating;
            return detail;
        }

        private void SetSelectedDocument()
        {
            foreach (var item in this)
            {
                // A row whose DocId has no match, or any row when MappedDocumentLookup is null or
                // empty, gets a null SelectedDocument. If identifiers repeat, the first match
                // wins.
                item.SelectedDocument = this.MappedDocumentLookup != null && this.MappedDocumentLookup.Any(x => x.Identifier == item.DocId) ? this.MappedDocumentLookup.First(x => x.Identifier == item.DocId) : null;
            }
        }

        public override void Cleanup()
        {
            if (this.MappedDocumentLookup != null)
            {
                this.MappedDocumentLookup.Clear();
                this.MappedDocumentLookup = null;
            }

            // Each removed row is cleaned up individually before the list is cleared and dropped;
            // the base cleanup runs last.
            if (this.RemovedItemsList != null)
            {
                this.RemovedItemsList.ForEach(x => x.Cleanup());
                this.RemovedItemsList.Clear();
                this.RemovedItemsList = null;
            }

            base.Cleanup();
        }
    }
}
