/*
 * Drives an add-or-edit attachment screen. On navigation it reads a parameter dictionary and
 * concurrently loads the document categories, the vessel's transfer-to-office status and the
 * maximum attachment size, writing the latter two onto the shared AttachmentParameters. It then
 * builds a DocumentDataViewModel, either for new files or for an existing document fetched by id.
 * Each service call is wrapped in AddIsBusy/RemoveIsBusy, and a cancelled call is swallowed, so
 * its result simply stays null. Cleanup releases the category list and the child attachment view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Attachments
{
    public partial class AddAttachmentsNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Child view model holding the files or document being saved; it is replaced on each
        /// refresh that has something to show and is cleaned up in Cleanup.
        /// </summary>
        private DocumentDataViewModel _attachment = null;
        /// <summary>
        /// Categories left after exclusion; once GetAttachmentCategoryTypes has run this is an
        /// empty list rather than null.
        /// </summary>
        private List<SubModuleCategory> _documentCategoryTypes = null;
        private bool _isCategoryVisible;
        private bool _showApplicableToOffice;
        private bool _isFinalSave = false;

        #region Constructor

        /// <summary>
        /// Only design mode does work here: it builds sample data so the designer shows a populated
        /// form with both the category picker and the office option visible. At runtime all state
        /// comes from RefreshAsync.
        /// </summary>
        public AddAttachmentsNavigationViewModel()
            : base("Add Attachments", "Add Attachments")
        {
            if (IsInDesignMode)
            {
                var parameters = new Dictionary<string, object>
                {
                    { "Parameters",new AttachmentParameters()},
                    {"FilesToUpload",new List<string>() },
                    { "ParentNavigationIdKey",string.Empty }
                };

                var filesToUpload = (List<string>)parameters["FilesToUpload"];

                Attachment = new DocumentDataViewModel(NavigationContext,
                    parameters, filesToUpload, CloseAfterSave, 0,0);

                var documentDetail = new DocumentDetailViewModel(new DocumentDetail() { RequiredToSync = true }, NavigationContext);
                documentDetail.AddValidationRules();

                Attachment.SelectedDocument = documentDetail;
                _isCategoryVisible = true;
                RaisePropertyChanged(() => IsCategoryVisible);
                _showApplicableToOffice = true;
                RaisePropertyChanged(() => ShowApplicableToOffice);
            }

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Expects a dictionary with the keys "Parameters", "DocumentId" and "FilesToUpload", plus
        /// "ParentNavigationIdKey" on the edit path. Indexing throws KeyNotFoundException if a key
        /// is absent. A parameter that is not such a dictionary is ignored, apart from the
        /// IsFinalSave notification.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var navParam = parameter as Dictionary<string, object>;

                if (navParam != null)
                {
                    var _parameters = (AttachmentParameters)navParam["Parameters"];
                    var documentId = (string)navParam["DocumentId"];

                    if (_parameters != null)
                    {
                        // Cancels any earlier load before starting a new one, so the three lookups
                        // below share one fresh token.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();

                        // The office option is shown only when the parameters request it and this
                        // view model is not in vessel view. GetVesselAttachmentProfile checks the
                        // parameters' own IsVesselView instead.
                        _showApplicableToOffice = (_parameters.ShowApplicableToOffice && !IsVesselView ? true : false);
                        RaisePropertyChanged(() => ShowApplicableToOffice);

                        // The three lookups run concurrently, and the category checks below depend
                        // on all of them having finished. GetMaxAttachmentSize fills
                        // MaxAttachmentSizeInKb, which is later handed to DocumentDataViewModel.
                        await Task.WhenAll(
                            GetAttachmentCategoryTypes(_parameters.DocumentSubModule, _parameters.SearchTag, _parameters.ExcludeDctId, token),
                            GetVesselAttachmentProfile(_parameters, token),
                            GetMaxAttachmentSize(_parameters, token));

                        // The picker is visible only when no category is preset and more than one
                        // is available. For example, an empty DctId with 3 categories shows it; an
                        // empty DctId with 1 category hides it, and that category is preselected
                        // below.
                        _isCategoryVisible = string.IsNullOrWhiteSpace(_parameters.DctId) && DocumentCategoryTypes != null && DocumentCategoryTypes.Count > 1;
                        RaisePropertyChanged(() => IsCategoryVisible);

                        if (DocumentCategoryTypes != null)
                        {
                            if (DocumentCategoryTypes.Count == 1)
                            {
                                // A single available category is always selected, overriding any
                                // preset DctId.
                                _parameters.DctId = DocumentCategoryTypes.FirstOrDefault().DctId;
                            }
                            else if (!string.IsNullOrWhiteSpace(_parameters.DctId))
                            {
                                // A preset DctId stays as it is whether or not it matches a loaded
                                // category.
                                var selectdCategory = DocumentCategoryTypes.FirstOrDefault(x => x.DctId == _parameters.DctId);
                                if (selectdCategory != null)
                                    _parameters.DctId = selectdCategory.DctId;
                            }
                        }

                        _isFinalSave = _parameters.IsFinalSave;
                    }

                    // A non-empty DocumentId selects edit mode. Otherwise, new-upload mode builds
                    // the child only when FilesToUpload is non-null; if it is null, the previous
                    // Attachment is left in place.
                    if (!string.IsNullOrWhiteSpace(documentId))
                    {
                        await GetDocumentDetailsForEdit(documentId, navParam);
                    }
                    else
                    {
                        if (navParam["FilesToUpload"] != null)
                        {
                            var files = (List<string>)navParam["FilesToUpload"];
                            // Without parameters, both counts default to 0 and the size limit is
                            // passed as null.
                            var maxFileUploadCount = (_parameters != null ? _parameters.MaxUploadFileCount : 0);
                            var uploadedFileCount = (_parameters != null ? _parameters.UploadedFileCount : 0);
                            Attachment = new DocumentDataViewModel(NavigationContext,
                             navParam, files, CloseAfterSave, maxFileUploadCount, uploadedFileCount,_parameters?.MaxAttachmentSizeInKb);
                        }
                    }
                }

                // Raised explicitly because _isFinalSave was assigned to the field directly,
                // bypassing the property setter.
                RaisePropertyChanged(() => IsFinalSave);
            }
        }

        /// <summary>
        /// Stores the size limit in kilobytes for the given vessel and extension id on the
        /// parameters. On cancellation null is stored, overwriting any earlier value.
        /// </summary>
        private async Task GetMaxAttachmentSize(AttachmentParameters _parameters, CancellationToken token)
        {
            if (_parameters != null)
            {
                int? maxAttachmentSize = null;
                var request = new MaxAttachmentSizeRequest()
                {
                    VesselId = _parameters.VesselId,
                    ExtId = _parameters.EtxId
                };

                // Paired with RemoveIsBusy in the finally block, so the busy indicator is released
                // even if the call fails or is cancelled.
                AddIsBusy();

                try
                {
                    maxAttachmentSize = await VMService.DataService.SSMarineDocumentAPI.GetMaxAttachmentSizeByVesselProfile(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                _parameters.MaxAttachmentSizeInKb = maxAttachmentSize;
            }
        }

        /// <summary>
        /// Only parameters flagged as vessel view query the replication service. For all others,
        /// and on cancellation, TransferToOfficeStatus is set to null.
        /// </summary>
        private async Task GetVesselAttachmentProfile(AttachmentParameters parameters, CancellationToken token)
        {
            if (parameters != null)
            {
                int? status = null;

                if (parameters.IsVesselView)
                {
                    AddIsBusy();

                    try
                    {
                        status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                parameters.TransferToOfficeStatus = status;
            }
        }

        /// <summary>
        /// Requests categories for the submodule's key value, optionally narrowed by the search
        /// tag's key value, then drops those whose DctId is in excludeDctIds. For example,
        /// categories A, B and C with exclude [B] give A and C. A null, empty or cancelled result
        /// yields an empty list.
        /// </summary>
        private async Task GetAttachmentCategoryTypes(SubModule subModule, DocumentTypeSearchTag? searchTag,List<string> excludeDctIds, CancellationToken token)
        {
               List<SubModuleCategory> categories = null;
            var request = new SubModuleCategoryRequest()
            {
                SubModuleId = subModule.GetKeyValue()
            };

            if (searchTag.HasValue)
            {
                request.SearchTag = searchTag.Value.GetKeyValue();
            }

            AddIsBusy();

            try
            {
                categories = await VMService.DataService.SSMarineDocumentAPI
                       .GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (categories != null && categories.Any())
            {
                if(excludeDctIds!=null && excludeDctIds.Any())                    
                    DocumentCategoryTypes = categories.Where(x=> !excludeDctIds.Contains(x.DctId)).ToList();
                else
                    DocumentCategoryTypes = categories.ToList();
            }
            else
                DocumentCategoryTypes = new List<SubModuleCategory>();

        }
        /// <summary>
        /// For Edit Attachment
        /// </summary>
        private async Task GetDocumentDetailsForEdit(string documentId, Dictionary<string, object> navParam)
        {
            // Replaces the token created in RefreshAsync; the lookups that used it have already
            // been awaited by this point.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            DocumentDetail document = null;
            AddIsBusy();

            try
            {
                document = await VMService.DataService.SSMarineDocumentAPI.GetDocumentByDatId(documentId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (document != null)
            {
                // The three lookups in RefreshAsync have already written TransferToOfficeStatus
                // and MaxAttachmentSizeInKb onto these parameters before they reach the child view
                // models.
                var attachments = (AttachmentParameters)navParam["Parameters"];
                var maxFileUploadCount = (attachments != null ? attachments.MaxUploadFileCount : 0);
                var uploadedFileCount = (attachments != null ? attachments.UploadedFileCount : 0);

                // Edit mode passes no file list; the fetched document becomes SelectedDocument
                // instead.
                Attachment = new DocumentDataViewModel(NavigationContext,
                 navParam, null, CloseAfterSave, maxFileUploadCount, uploadedFileCount, attachments?.MaxAttachmentSizeInKb);

                DocumentDetailViewModel Document = new DocumentDetailViewModel(document,
                    NavigationContext, attachments, (string)navParam["ParentNavigationIdKey"],false);

                Document.AddValidationRules();

                Attachment.SelectedDocument = Document;
                Document.SetStartMarkDirty(); //Mark Document Change
            }
            else
            {
                // Reached both when the document does not exist and when the fetch was cancelled;
                // the screen then closes.
                VMService.DialogService.AlertOnUI(MessageType.Critical, "Document not found.");
                CloseAfterSave();
            }

            // The title changes even on the not-found path, after the close has been requested.
            Title = "Edit Attachment";
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Empties and drops the category list and cleans up the child before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentCategoryTypes != null)
            {
                _documentCategoryTypes.Clear();
                _documentCategoryTypes = null;
            }

            if (_attachment != null)
            {
                _attachment.Cleanup();
                _attachment = null;
            }

            base.Cleanup();
        }


        #endregion

        /// <summary>
        /// Every set raises change notification, even when the same instance is assigned again.
        /// </summary>
        public DocumentDataViewModel Attachment
        {
            get { return _attachment; }
            set
            {
                _attachment = value;
                RaisePropertyChanged(() => Attachment);
            }
        }

        public bool IsCategoryVisible
        {
            get { return _isCategoryVisible; }
            set
            {
                _isCategoryVisible = value;
                RaisePropertyChanged(() => IsCategoryVisible);
            }
        }

        public bool ShowApplicableToOffice
        {
            get { return _showApplicableToOffice; }
            set
            {
                _showApplicableToOffice = value;
                RaisePropertyChanged(() => ShowApplicableToOffice);
            }
        }

        public bool IsFinalSave
        {
            get { return _isFinalSave; }
            set
            {
                _isFinalSave = value;
                RaisePropertyChanged(() => IsFinalSave);
            }
        }

        /// <summary>
        /// Reassigning replaces the list as a whole; the view is notified of the new list, not of
        /// changes made inside it.
        /// </summary>
        public List<SubModuleCategory> DocumentCategoryTypes
        {
            get { return _documentCategoryTypes; }
            set
            {
                _documentCategoryTypes = value;
                RaisePropertyChanged(() => DocumentCategoryTypes);
            }
        }
    }
}
