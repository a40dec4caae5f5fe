/*
 * Sets up the add or edit dialog for supporting-document attachments. RefreshAsync reads a
 * parameter dictionary and then loads three things in order: the document categories for a
 * sub-module, the vessel's transfer status and the vessel's maximum attachment size. It adds the
 * transfer status back into the same dictionary. It then wraps either a list of new file paths or
 * one existing document in a SupportingDocumentsDataViewModel. When exactly one category exists,
 * the category drop-down is hidden and that category is pre-selected on the document. Busy state
 * is counted up and down around every service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments
{
    public class SupportingDocumentsAddEditViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Has no setter, so RefreshAsync writes the field directly and raises the change
        /// notification itself.
        /// </summary>
        private bool _isCategoryEnable = true;
        private bool _isCategoryVisible = true;
        /// <summary>
        /// Stays null until GetMaxAttachmentSize gets an answer, and null is what the data view
        /// model receives when no vessel id was supplied.
        /// </summary>
        private int? _maxAttachmentSizeInKb;
        private string _vesselId;
        private SupportingDocumentsDataViewModel _attachment;
        private List<SubModuleCategory> _documentCategoryTypes;
        public SupportingDocumentsDataViewModel Attachment
        {
            get { return _attachment; }
            set { Set(() => Attachment, ref _attachment, value); }
        }
        public List<SubModuleCategory> DocumentCategoryTypes
        {
            get { return _documentCategoryTypes; }
            set { Set(() => DocumentCategoryTypes, ref _documentCategoryTypes, value); }
        }
        public bool IsCategoryEnable
        {
            get { return _isCategoryEnable; }
        }
        public bool IsCategoryVisible
        {
            get { return _isCategoryVisible; }
            set { Set(() => IsCategoryVisible, ref _isCategoryVisible, value); }
        }
        public SupportingDocumentsAddEditViewModel()
            : base("Add Attachments", "Add Attachments")
        {
            if (IsInDesignMode)
            {
            }
        }
        /// <summary>
        /// The order matters. _vesselId must be read before GetMaxAttachmentSize, and categories
        /// must be loaded before IsCategoryEnable, SetDropDownVisibility and SetDctId use them.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter == null) return;
            // Releases the previous refresh's token before creating a new one, so a new refresh
            // starts with its own token.
            ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();
            Dictionary<string, object> sub_parameter = (parameter as Dictionary<string, object>)!;
            if (sub_parameter != null && sub_parameter.ContainsKey(@"VesselId"))
                _vesselId = sub_parameter[@"VesselId"]
                    as string;
            // Indexes SubModule and SearchTag directly, so both keys must be present or a
            // KeyNotFoundException is thrown. SearchTag may hold null.
            await GetAttachmentCategoryTypes((SubModule)sub_parameter[@"SubModule"],
                (DocumentTypeSearchTag?)sub_parameter[@"SearchTag"], cancellationToken);
            var attachmentsProfileStatus =
                await GetVesselAttachmentProfile(cancellationToken);
            await GetMaxAttachmentSize();

            // Dictionary.Add throws ArgumentException if the key already exists, so the dictionary
            // passed in must not already contain AttachmentsProfileStatus. The data view models
            // built below receive this dictionary with the status included.
            if (sub_parameter != null)
                sub_parameter.Add(@"AttachmentsProfileStatus", attachmentsProfileStatus);

            // With no categories this block is skipped and IsCategoryEnable keeps its current
            // value, which starts as true.
            if (DocumentCategoryTypes != null && DocumentCategoryTypes.Any())
            {
                // The category can be edited unless a non-blank DctId was passed. For example,
                // DctId "7" gives false, while a null or whitespace DctId gives true. The DctId
                // key must exist in the dictionary.
                _isCategoryEnable =
                    !(sub_parameter != null && sub_parameter[@"DctId"] != null) ||
                    string.IsNullOrWhiteSpace(sub_parameter[@"DctId"].ToString());
                RaisePropertyChanged(() => IsCategoryEnable);
            }

            // A non-null FilesToUpload entry means add mode for those paths. Otherwise the dialog
            // edits the single document in SelectedDocument, and that path needs the ParentId and
            // DocumentId keys.
            if (sub_parameter != null && sub_parameter[@"FilesToUpload"] != null)
            {
                var fileUploadPaths = (List<string>)sub_parameter[@"FilesToUpload"]!;
                Attachment = new SupportingDocumentsDataViewModel(NavigationContext, sub_parameter,
                    fileUploadPaths,
                    this.Close, 0, 0, _maxAttachmentSizeInKb);
            }
            else
            {
                Title = @"Edit";
                var itemToEdit = new SupportingDocumentViewModel(NavigationContext,
                    sub_parameter[@"SelectedDocument"]
                        as TechnicalDocumentEntityDetail,
                    sub_parameter[@"ParentId"].ToString()!, sub_parameter[@"DocumentId"].ToString()!,
                    attachmentsProfileStatus, false);
                Attachment = new SupportingDocumentsDataViewModel(NavigationContext, sub_parameter, null,
                    this.Close, 0, 0, itemToEdit, _maxAttachmentSizeInKb);
                // Called only after itemToEdit has been wrapped in the new Attachment.
                itemToEdit.SetStartMarkDirty();
            }

            SetDropDownVisibility();
            SetDctId();
        }

        private void OnFilesAdded()
        {
            SetDctId();
        }

        /// <summary>
        /// Acts only when there is exactly one category and the attachment's selected document is a
        /// SupportingDocumentViewModel. It then sets both the selected category object and its
        /// DctId to that one category.
        /// </summary>
        private void SetDctId()
        {
            if (_documentCategoryTypes != null && _documentCategoryTypes.Count() == 1
                                               &&
                                               _attachment?.SelectedDocument is SupportingDocumentViewModel
                                                   supportingDocumentViewModel)
            {
                supportingDocumentViewModel.SelectedDocumentCategory = _documentCategoryTypes.FirstOrDefault();
                supportingDocumentViewModel.DctId = _documentCategoryTypes.FirstOrDefault()!.DctId;
            }
        }

        /// <summary>
        /// Only ever sets the drop-down to hidden; nothing here sets it back to visible.
        /// </summary>
        private void SetDropDownVisibility()
        {
            if (_documentCategoryTypes != null &&
                _documentCategoryTypes.Count() == 1) IsCategoryVisible = false;
        }

        /// <summary>
        /// Returns null when the view is not a vessel view or when the request is cancelled.
        /// Otherwise it returns the replication API's transfer-to-office status.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;
            if (IsVesselView)
            {
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return status;
        }

        /// <summary>
        /// SubModuleId is always sent, while SearchTag is set only when one is supplied. If the
        /// call is cancelled, DocumentCategoryTypes keeps its previous value.
        /// </summary>
        private async Task GetAttachmentCategoryTypes(SubModule subModule,
            DocumentTypeSearchTag? searchTag, CancellationToken token)
        {
            AddIsBusy();

            SubModuleCategoryRequest request = new SubModuleCategoryRequest
            {
                SubModuleId = EnumsHelper.GetKeyValue(subModule)
            };

            if (searchTag != null) request.SearchTag = EnumsHelper.GetKeyValue((DocumentTypeSearchTag)searchTag);

            try
            {
                DocumentCategoryTypes =
                    await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(
                        request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Skipped when no vessel id was passed. It uses a fresh default token, so releasing the
        /// refresh token does not stop this request.
        /// </summary>
        private async Task GetMaxAttachmentSize()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new MaxAttachmentSizeRequest
                {
                    VesselId = _vesselId,
                    ExtId = "GLAS00000013"
                };

                AddIsBusy();
                var token = new CancellationToken();

                try
                {
                    _maxAttachmentSizeInKb =
                        await VMService.DataService.SSMarineDocumentAPI
                            .GetMaxAttachmentSizeByVesselProfile(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Clears and drops the category list, then cleans up the owned attachment view model
        /// before the base cleanup runs.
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
    }
}
