/*
 * Lists a company's sales invoice supporting documents and lets the user add local files or delete
 * entries. Refresh first loads the allowed file extensions, which later shape the file dialog
 * filter, the upload check and every wrapper. Only then, and only when the delete-view flag is
 * set, does it fetch documents. Fetching clears the list, searches the cloud document service,
 * adds the results in reversed order, selects the first, and calls an optional completion
 * callback. Selection changes re-evaluate both commands, an entity-changed message removes the
 * current selection, and Cleanup undoes the message registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment
{
    public class AddAttachmentEditableCollectionViewModel : SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper>
    {
        /// <summary>
        /// Fetching and adding only proceed when this is set.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Used as the single matched identifier in document searches and passed to each newly
        /// added local file wrapper.
        /// </summary>
        private string _hbiId;

        //Action On Fetch Doc Complete in the List
        private Action OnFetchDocComplete;

        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get => _cloudEntityExtensionDetails;
            set => Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value);
        }
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        public bool IsLocalSaveMode
        {
            get => _isLocalSaveMode;
            set => Set(() => IsLocalSaveMode, ref _isLocalSaveMode, value);
        }

        private bool _isLocalSaveMode;

        /// <summary>
        /// Read by Refresh, to decide whether to fetch, and by DeleteAttachment, to decide whether
        /// to drop items locally; the constructors set the field directly, so no change
        /// notification is raised then.
        /// </summary>
        public bool IsForDelView
        {
            get => _isForDelView;
            set => Set(() => IsForDelView, ref _isForDelView, value);
        }
        private bool _isForDelView;

        private RelayCommand _addAttachmentCommand;
        /// <summary>
        /// Created on first access; Cleanup nulls the field, so a later access builds a fresh
        /// command.
        /// </summary>
        public RelayCommand AddAttachmentCommand => _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachments, CanAddAttachments));

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteAttachment, CanDeleteAttachment));

        public AddAttachmentEditableCollectionViewModel(INavigationContext context, string coyId, string hbiId, bool isForDelview)
            : base(context)
        {
            _coyId = coyId;
            _hbiId = hbiId;

            _isForDelView = isForDelview;

            // Re-evaluates CanExecute on selection change, so DeleteCommand enables only while an
            // item is selected.
            OnSelectedItemChanged = RaiseCommandChange;

            // Cleanup unregisters this handler; it must run or the messenger keeps delivering to
            // this instance.
            Messenger.Default.Register<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, DocumentUpdated);

        }

        //Overloaded Constructor Added for On Fetch data complete
        public AddAttachmentEditableCollectionViewModel(INavigationContext context, string coyId, string hbiId, bool isForDelview,Action onFetchComplete)
            : base(context)
        {
            _coyId = coyId;
            _hbiId = hbiId;

            _isForDelView = isForDelview;

            OnSelectedItemChanged = RaiseCommandChange;
            OnFetchDocComplete = onFetchComplete;

            Messenger.Default.Register<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, DocumentUpdated);

        }

        /// <summary>
        /// Extensions are loaded before documents because the wrappers built from search results
        /// receive CloudEntityExtensionDetails.
        /// </summary>
        public override async void Refresh()
        {
            await GetCloudEntityExtensionDetails();

            if (_isForDelView)
            {
                var token = GetCurrentCancellationToken();
                await GetData(token);
            }
        }

        /// <summary>
        /// Old items are cleaned up and cleared first so a repeated call does not duplicate
        /// entries. The busy flag is added and then removed in finally, so it stays balanced on
        /// cancellation.
        /// </summary>
        public async Task GetData(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_coyId))
            {
                if (Items != null)
                {
                    CleanupItems();
                    Clear();
                }


                try
                {
                    AddIsBusy();

                    await GetCloudDocumentList(new List<string> { _hbiId }, _coyId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Runs after a cancelled search too; with no items, SelectedItem becomes null and
                // DeleteCommand disables.
                SelectedItem = Items.FirstOrDefault();
            }

        }

        /// <summary>
        /// Searches completed uploads in the sales invoice file category whose matched identifier
        /// is in MatchIds and whose subsidiary field equals accountingCompanyId.
        /// </summary>
        public async Task GetCloudDocumentList(List<string> MatchIds, string accountingCompanyId, CancellationToken token)
        {
            List<CloudDocumentSearchResponse> result = null;

            try
            {
                result = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(new CloudDocumentSearchRequest()
                {
                    MatchedIdentifiers = MatchIds,
                    DocumentCategories = new List<DataServices.Shared.Enumerations.Document.DocumentCategory>() { DataServices.Shared.Enumerations.Document.DocumentCategory.SalesInvoiceFile },
                    Status = DataServices.Shared.Enumerations.Document.CloudUploadStatus.Completed,
                    FieldInfo = new DataServices.Shared.Contracts.Common.FieldInfo(DataServices.ShipSure.DAL.CloudDocumentFieldIndex.OrganisationalStructureIdSubsidiary),
                    FieldValue = accountingCompanyId
                }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                if (result != null && result.Any())
                {
                    // Adding happens in finally, so a cancelled search adds nothing. Results are
                    // reversed: a response ordered A, B, C is listed as C, B, A.
                    AddRange(result.Select(x => new SalesInvoicingSupportingDocumentWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel(x, NavigationContext), true, x.UploadDate, false, true, null, CloudEntityExtensionDetails)).Reverse().ToList());
                }
            }

            // Call the On Fetch Doc Complete action if it is assigned
            if(OnFetchDocComplete!=null)
            {
                OnFetchDocComplete();

            }
        }


        private bool CanAddAttachments()
        {
            // Only a null id blocks adding; an empty or blank id still enables the command.
            return _coyId != null;
        }

        private void AddAttachments()
        {
            if (CanAddAttachments())
            {
                // Builds a name/pattern filter: details ("PDF", ".pdf") and ("Image", ".png") give
                // "PDF|*.pdf|Image|*.png|", and the trim removes the outer pipes. With no details
                // the filter stays empty.
                string filter = "";
                if (CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any())
                {
                    foreach (var cloudEntityExtensionDetail in CloudEntityExtensionDetails)
                    {
                        filter += cloudEntityExtensionDetail.DetName + "|*" + cloudEntityExtensionDetail.DetExtension + "|";
                    }

                    filter = filter.Trim('|');
                }

                FileDialogParameters dialogParams = SalesInvoicingSupportingDocumentWrapper.GetDialogParameters();

                dialogParams.Filter = filter;
                VMService.DialogService.OpenFileDialog(dialogParams, (b, result) =>
                 {
                     // Files are added only when the dialog reports true and returned at least one
                     // name.
                     if (b == true && result.FileNames != null && result.FileNames.Any())
                     {
                         AddAttachments(result.FileNames);
                     }
                 });
            }
        }
        private async Task<List<string>> CanUploadFilesAsync(string[] files, CancellationToken token)
        {
            List<string> validFiles = await DocumentUploadHelper.CanUploadFilesAsync(files, null, null, token);

            return validFiles;
        }

        /// <summary>
        /// A multi-selection takes precedence over the single SelectedItem. Cloud documents get
        /// Delete called. Outside delete view the entry is also removed from this list; in delete
        /// view it stays here.
        /// </summary>
        private void DeleteAttachment()
        {
            AddIsBusy();

            if (SelectedItems != null && SelectedItems.Any())
            {
                foreach (var docCrewListWrapper in SelectedItems)
                {
                    if (docCrewListWrapper.IsCloudDocument)
                    {
                        docCrewListWrapper.Delete();
                    }
                    if (!_isForDelView)
                        Remove(docCrewListWrapper);
                }
            }
            else if (SelectedItem != null)
            {
                if (SelectedItem.IsCloudDocument)
                {
                    SelectedItem.Delete();
                }

                if (!_isForDelView)
                    Remove(SelectedItem);
            }

            RemoveIsBusy();
            // Dirty state for both the navigation context and this collection is cleared only when
            // no selected item is a local, not-yet-uploaded file.
            var result = SelectedItems.Where(x => !x.IsCloudDocument).Any();


            if (!result)
            {
                NavigationContext.ClearIsDirty();
                ClearIsDirty();
            }
        }


        private bool CanDeleteAttachment()
        {
            return SelectedItem != null;
        }
        private void RaiseCommandChange(SalesInvoicingSupportingDocumentWrapper selectedItem)
        {
            if (AddAttachmentCommand != null)
                AddAttachmentCommand.RaiseCanExecuteChanged();

            if (DeleteCommand != null)
                DeleteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Ignores the message payload and removes whatever items are currently selected.
        /// </summary>
        private void DocumentUpdated(EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper> message)
        {

            if (SelectedItems != null && SelectedItems.Any())
            {
                RemoveRange(SelectedItems);
            }

        }

        private async Task GetCloudEntityExtensionDetails()
        {
            try
            {
                // A cancelled request leaves the previous extension list in place.
                CloudEntityExtensionDetails = (await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000206", null, GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException) { }
        }

        private void AddAttachments(IEnumerable<string> files)
        {
            // Drops files whose extensions are not in the allowed list; nothing is added if none
            // remain.
            List<string> validFiles = SalesInvoicingSupportingDocumentWrapper.CanUploadFiles(files.ToArray(), CloudEntityExtensionDetails);

            if (validFiles != null && validFiles.Any())
            {
                SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper> items = new SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper>(NavigationContext, validFiles.Select(x => new SalesInvoicingSupportingDocumentWrapper(NavigationContext, _coyId, _hbiId, x, CloudEntityExtensionDetails)));

                // Each new wrapper is marked with SetStartMarkDirty before it joins the
                // collection.
                items.ToList().ForEach(x => { x.SetStartMarkDirty(); });

                AddRange(items);
            }
        }

        /// <summary>
        /// Unregisters first, then releases the extension list and commands, with base cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, DocumentUpdated);

            if (CloudEntityExtensionDetails != null)
            {
                CloudEntityExtensionDetails.Clear();
                CloudEntityExtensionDetails = null;
            }

            _addAttachmentCommand = null;
            _deleteCommand = null;

            base.Cleanup();
        }
    }
}
