/*
 * Builds the attachments step of a wizard around an editable attachment collection keyed by the
 * job's extension id. When shared data is supplied, the constructor creates the collection. If the
 * id is not blank, it also starts an unawaited cloud search that appends finished documents to the
 * collection while the busy indicator is raised. Moving forward hands the collection to the shared
 * data only when it holds items. Clearing dirty state walks every item, and Cleanup releases the
 * collection and drops the field so the guarded methods then treat it as absent.
 */
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// A view model for the TORVALIX attachments wizard step.
    /// </summary>
    public class TORVALIXAttachmentsWizardStepViewModel : WizardStepViewModel<TorvalixJobDetailViewModel>
    {
        #region Private Variables

        private AttachmentEditableCollectionViewModel _items;

        #endregion Private Variables

        #region Public Propertiess

        /// <summary>
        /// Gets or sets the attachments of the TORVALIX
        /// </summary>
        public AttachmentEditableCollectionViewModel Items { get => _items; set => Set(() => Items, ref _items, value); }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Constructor for Design
        /// </summary>
        public TORVALIXAttachmentsWizardStepViewModel() : base() { }

        /// <summary>
        /// Constructor for Run
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        /// <param name="raiseCommandChanges">Raise command changes</param>
        /// <param name="sharedData">shared data</param>
        public TORVALIXAttachmentsWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, TorvalixJobDetailViewModel sharedData, int stepNumber) : base(navigationContext,
                                                                                                                        "Attachments",
                                                                                                                        raiseCommandChanges,
                                                                                                                        sharedData, stepNumber)
        {
            // With null shared data the collection is never created, which is why GoNext and
            // ClearStepIsDirty check Items for null before using it.
            if (sharedData != null)
            {
                InitialiseItems(sharedData.JobExtensionId);
            }
        }

        #endregion Constructors

        #region Overridden Methods

        /// <summary>
        /// Going back is allowed unconditionally, whatever the state of the attachments.
        /// </summary>
        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Move the wizard forward
        /// </summary>
        public override void GoNext()
        {
            

            // A null or empty collection leaves SharedData.AttachmentObject as it was; the base
            // step still advances in either case.
            if (Items != null && Items.Any())
            {
                SharedData.AttachmentObject = Items;
            }
            base.GoNext();
                      
        }

        #endregion Overridden Methods

        /// <summary>
        /// To clear Is Dirty
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (Items != null && Items.Any())
            {
                // ToList copies the items into a list so List.ForEach can clear each item's dirty
                // flag before the base step clears its own.
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            base.ClearStepIsDirty();
        }

        #region Private Methods
        /// <summary>
        /// initialise the attachments of the TORVALIX
        /// </summary>
        private void InitialiseItems(string torvalixExtensionId)
        {
            // The collection is created once, with a parameter matching documents by foreign key
            // and TORVALIX category; a blank id still gets an empty collection but no search.
            if (Items == null)
            {
                Items = new AttachmentEditableCollectionViewModel(this.NavigationContext, torvalixExtensionId, new TORVALIXAttachmentParameter
                {
                    ForeignKeyMatchedId = torvalixExtensionId,
                    DocumentCategoryType = DocumentCategory.TORVALIX
                });
            }

            //#to get attachment data
            if (!string.IsNullOrWhiteSpace(torvalixExtensionId))
            {
                // Note : intentionally fire and forget this task
                GetTORVALIXDocumentAsync(torvalixExtensionId);
            }
        }

        #endregion Private Methods

        /// <summary>
        /// To Get TORVALIX Document Async
        /// </summary>
        /// <param name="torvalixExtensionId">torvalix Id</param>
        /// <returns>Cloud Document Async</returns>
        private async Task GetTORVALIXDocumentAsync(string torvalixExtensionId)        {
            // A default token is CancellationToken.None and can never be cancelled by this class,
            // so the catch below only covers a cancellation raised from within the search call.
            var token = default(CancellationToken);

            // The busy count is raised before the await and lowered in finally, so the indicator
            // is released whether the search returns, throws or is cancelled.
            AddIsBusy();

            try
            {
                var documents = await VMService.DataService.DocumentService.CloudDocumentSearch(null, new List<string> { torvalixExtensionId }, new List<DocumentCategory> { DocumentCategory.TORVALIX }, token);
                if (documents != null)
                {
                    // Only documents whose upload status is Completed or Copied are wrapped and
                    // appended; for example, three results with one still uploading add two items,
                    // each carrying the extension id in its parameter.
                    Items.AddRange(documents.Where(x => x.CloudUploadStatus == CloudUploadStatus.Completed || x.CloudUploadStatus == CloudUploadStatus.Copied)
                        .Select(x => new AttachmentWrapper(this.NavigationContext, new CloudDocumentSearchResponseViewModel(x, this.NavigationContext),new TORVALIXAttachmentParameter() { TorvalixExtensionId = torvalixExtensionId })));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                // The backing field is nulled directly after the collection's own Cleanup, so
                // later GoNext or ClearStepIsDirty calls see null and skip it.
                _items = null;
            }

            base.Cleanup();
        }
    }
}
