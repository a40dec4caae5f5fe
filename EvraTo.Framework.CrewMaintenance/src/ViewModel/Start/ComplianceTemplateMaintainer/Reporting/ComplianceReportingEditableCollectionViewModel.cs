/*
 * Holds the editable reporting rows for one compliance template and loads them from the crewing
 * data service. RefreshItems needs TemplateId and MappedDocumentLookup set first: it clears the
 * rows and the removed list, fetches details for the mapped document ids, wraps each one as a row,
 * then links each row to its lookup entry by DocId. New rows start blank, active and marked dirty,
 * and every row, loaded or new, has its document selection checked against the others for
 * duplicates. Rows with a TdiId cannot be deleted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Reporting
{
    public class ComplianceReportingEditableCollectionViewModel : BaseEditableCollection<ComplianceTemplateReportingDetailsViewModel>
    {
        #region Properties

        private string _templateId;
        public string TemplateId
        {
            get => _templateId;
            set => _templateId = value;
        }

        private List<Lookup> _mappedDocumentLookup;
        public List<Lookup> MappedDocumentLookup
        {
            get => _mappedDocumentLookup;
            set => _mappedDocumentLookup = value;
        }

        /// <summary>
        /// Rows whose entities are sent on save even when not dirty; emptied by ResetItems on each
        /// refresh, and entries sharing a DocId with an updated item are dropped in UpdateItem.
        /// </summary>
        private List<ComplianceTemplateReportingDetailsViewModel> _removedItemsList;
        public List<ComplianceTemplateReportingDetailsViewModel> RemovedItemsList
        {
            get => _removedItemsList;
            set => _removedItemsList = value;
        }

        #endregion

        #region Constructor
        public ComplianceReportingEditableCollectionViewModel(INavigationContext context) : base(context)
        {
            RemovedItemsList = new List<ComplianceTemplateReportingDetailsViewModel>();
        }

        #endregion

        #region Validation
        protected override bool ValidateItem(ComplianceTemplateReportingDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Despite the local's name, the result is true when the row is unique, meaning no other
        /// row has the same non-blank document Identifier. Two rows both set to X give false; a row
        /// with no document or a blank Identifier gives true; a null item gives false.
        /// </summary>
        bool OnSelectedDocumentValidating(ComplianceTemplateReportingDetailsViewModel item)
        {
            var isDuplicate = false;
            if (item != null)
            {
                isDuplicate = !this.Items.Any(x =>
                x != item &&
                x.SelectedDocument != null &&
                !string.IsNullOrWhiteSpace(x.SelectedDocument.Identifier) &&
                item.SelectedDocument != null &&
                !string.IsNullOrWhiteSpace(item.SelectedDocument.Identifier) &&
                object.Equals(x.SelectedDocument.Identifier, item.SelectedDocument.Identifier)
                );
            }

            return isDuplicate;
        }

        #endregion

        #region Base Members
        public override async Task RefreshItems(CancellationToken token)
        {
            ResetItems();

            // With no mapped documents, the collection stays empty after the reset and no request
            // is sent.
            if (MappedDocumentLookup == null || !MappedDocumentLookup.Any())
            {
                return;
            }

            var request = new ComplianceTemplateReportingRequest()
            {
                TemplateId = TemplateId,
                MappedDocumentIds = MappedDocumentLookup.Select(x => x.Identifier).ToList()
            };

            AddIsBusy();
            try
            {
                // A blank TemplateId skips the fetch and leaves the collection empty, but the busy
                // state is still raised and lowered.
                if (!string.IsNullOrWhiteSpace(TemplateId))
                {
                    var response = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateReportingDetails(request, token);

                    if (response != null && response.Any())
                    {
                        AddRange(response.Select(detail => CreateVm(detail)));
                    }
                }

            }
            catch (System.OperationCanceledException)
            {
                //skip
            }
            finally
            {
                // Because RemoveIsBusy sits in finally, the busy state is lowered after a
                // cancellation or any other exception; cancellation is swallowed, while other
                // exceptions propagate after this runs.
                RemoveIsBusy();
            }

            // Runs even after a cancelled fetch, giving each row the first lookup entry whose
            // Identifier equals its DocId, or null when none matches.
            SetSelectedDocument();
        }

        protected override void ResetItems()
        {
            if (RemovedItemsList != null)
            {
                RemovedItemsList.Clear();
            }
            base.ResetItems();
        }
        public override object Create()
        {
            return CreateVm();
        }

        protected override bool CanDelete()
        {
            // Deletion is allowed only when every selected row has a blank TdiId, so a single row
            // with a TdiId in the selection disables the command.
            return !IsBusy && SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.TdiId));
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {

                // The TdiId filter repeats the CanDelete rule, so rows with a TdiId are not
                // removed here even if the command runs.
                this.RemoveRange(SelectedItems.Where(x => string.IsNullOrWhiteSpace(x.TdiId)));
            }

            RaiseCommandChanges();
        }

        public override void AddRange(IEnumerable<ComplianceTemplateReportingDetailsViewModel> list)
        {
            base.AddRange(list);
        }

        protected override void UpdateItem(ComplianceTemplateReportingDetailsViewModel item)
        {
            if (RemovedItemsList != null && RemovedItemsList.Any())
            {
                // Every removed entry with the same DocId as the updated item is dropped before
                // the base update, so GetComplianceTemplateReportDetailsForSave no longer sends
                // it.
                RemovedItemsList.RemoveAll(x => x.DocId == item.DocId);
            }

            base.UpdateItem(item);
        }

        private ComplianceTemplateReportingDetailsViewModel CreateVm()
        {
            return CreateVm(null);
        }

        /// <summary>
        /// A null entity yields a new blank row that is active and marked through
        /// SetStartMarkDirty, while a given entity is wrapped as loaded. Both kinds get the
        /// duplicate-document check wired to their SelectedDocumentValidating event.
        /// </summary>
        private ComplianceTemplateReportingDetailsViewModel CreateVm(ComplianceTemplateReportingDetails entity)
        {
            ComplianceTemplateReportingDetailsViewModel vm = null;
            if (entity != null)
            {
                vm = new ComplianceTemplateReportingDetailsViewModel(entity, NavigationContext);
            }
            else
            {
                vm = new ComplianceTemplateReportingDetailsViewModel(NavigationContext, false);
                vm.IsActive = true;
                vm.SetStartMarkDirty();
            }

            vm.SelectedDocumentValidating += OnSelectedDocumentValidating;
            return vm;
        }

        private void SetSelectedDocument()
        {
            foreach (var item in this)
            {
                item.SelectedDocument = MappedDocumentLookup != null && MappedDocumentLookup.Any(x => x.Identifier == item.DocId) ?
                    MappedDocumentLookup.First(x => x.Identifier == item.DocId) : null;
            }
        }


        #endregion

        #region Dispose

        /// <summary>
        /// Before the base cleanup, the lookup is cleared and dropped, and the removed rows are
        /// cleaned up, cleared and dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (MappedDocumentLookup != null)
            {
                MappedDocumentLookup.Clear();
                MappedDocumentLookup = null;
            }

            if (RemovedItemsList != null)
            {
                RemovedItemsList.ForEach(x => x.Cleanup());
                RemovedItemsList.Clear();
                RemovedItemsList = null;
            }
            base.Cleanup();
        }

        #endregion

    }
}
