/*
 * Supplies the attachments list on a JSA job's summary tab and decides whether attachments can be
 * added, edited or deleted. The constructor starts loading the current user without awaiting it,
 * then creates the document collection, points it at the job and vessel, refreshes it and starts
 * fetching the job's control rights. CanEdit and CanDelete are passed to the collection as
 * callbacks, so they read the job status, the loaded rights and the user at the moment they run,
 * which may be before the asynchronous loads finish.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Common;
    using DataServices.Shared.Enumerations.Document;
    using DataServices.Shared.Enumerations.Vessel;
    using Framework.Common.Module.ViewModel.Attachments;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.ModuleNavigation.Common;
    using Framework.Common.Services;
    using Framework.Common.ViewModel;

    public class SummaryTabAttachmentsDetailsViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Reset to an empty list at the start of each fetch, so until the service responds
        /// CanDelete sees no rights.
        /// </summary>
        private List<string> _availableActionRights;
        private User _loginUserDetail;
        private readonly JsaJobDetailResponseViewModel _parameter;
        private DocumentDetailCollectionViewModel _items;
        #endregion

        #region Properties

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        #endregion

        #region Constructor

        public SummaryTabAttachmentsDetailsViewModel(INavigationContext navigationContext, JsaJobDetailResponseViewModel parameter) : base(navigationContext)
        {
            _parameter = parameter;
            // Not awaited, so _loginUserDetail stays null until the user loads, and until then
            // CanDelete's creator-role route returns false.
            _ = GetCurrentUser();
            RefreshAttachmentsDetails();
        }

        #endregion

        #region Private Methods
        private void RefreshAttachmentsDetails()
        {
            // Nothing is built without a vessel identifier. With a blank JobId the collection is
            // created but never configured or refreshed, and no rights are fetched.
            if (_parameter != null && _parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
            {
                if (Items == null)
                {
                    Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                    {
                        IsFinalSave = true,
                        CanAddFunc = CanEdit,
                        CanEditFunc = CanEdit,
                        CanDeleteFunc = CanDelete,
                        IsInlineEditing = false,
                        IsAuditLog = true
                    });
                }

                if (!string.IsNullOrWhiteSpace(_parameter.JobId))
                {
                    SetItemsParameters(_parameter.SelectedVessel.Identifier, _parameter.JobId);
                    _ = GetAvailableActionRights();
                }
            }
        }

        /// <summary>
        /// Compares the status text against each status's description, not its key, and ignores
        /// arg. It allows changes for the Pending, InActive, Completed, Cancelled,
        /// ExtensionRequired and Draft statuses, and it serves both add and edit.
        /// </summary>
        private bool CanEdit(object arg)
        {
            var result = false;
            if (_parameter != null)
            {
                if (_parameter.Status == EnumsHelper.GetDescription(JSAStatus.Pending) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.InActive) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.Completed) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.Cancelled) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.ExtensionRequired) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.Draft))
                {
                    result = true;
                }
            }

            return result;
        }

        private bool CanDelete(object arg)
        {
            var result = false;

            if (_parameter != null)
            {
                // First route: the job is Pending or InActive and either the rights contain the
                // Completed or Cancelled key or the user's primary role matches the creator role.
                // For example, a Pending job with no rights, created under the user's own primary
                // role, can be deleted from.
                if ((_parameter.Status == EnumsHelper.GetDescription(JSAStatus.Pending) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.InActive)) && ((_availableActionRights != null && (_availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Completed)) || _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Cancelled)))) || (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null && _parameter.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId)))
                {
                    result = true;
                }

                // Second route: a Completed or Cancelled job needs the ExtensionRequired key among
                // the rights; this can set true but never reset the first route's result.
                if ((_parameter.Status == EnumsHelper.GetDescription(JSAStatus.Completed) || _parameter.Status == EnumsHelper.GetDescription(JSAStatus.Cancelled)) && _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.ExtensionRequired)))
                {
                    result = true;
                }
            }

            return result;
        }

        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            _loginUserDetail = null;
            AddIsBusy();

            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetAvailableActionRights()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            _availableActionRights = new List<string>();
            AddIsBusy();

            try
            {
                // SourceId is set by SetItemsParameters just before this runs; when it is blank
                // the rights stay an empty list.
                if (_items != null && _items.Parameters != null && !string.IsNullOrWhiteSpace(Items.Parameters.SourceId))
                {
                    _availableActionRights = await VMService.DataService.VesselJSAService.GetJSAControlRights(Items.Parameters.SourceId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The job id arrives as dischargeId and becomes SourceId. Refresh is called last so that
        /// the collection loads with every parameter already in place, including the fixed EtxId.
        /// </summary>
        private void SetItemsParameters(string vesselId, string dischargeId)
        {
            Items.Parameters.SourceId = dischargeId;
            Items.Parameters.VesselId = vesselId;
            Items.Parameters.DocumentSubModule = SubModule.JsaAttachments;
            Items.Parameters.Category = DocumentCategory.Jsa;
            Items.Parameters.EtxId = "GLAS00000091";
            Items.Refresh();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Also drops the user so that it is not kept after cleanup; _availableActionRights and
        /// _parameter are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            _loginUserDetail = null;
            base.Cleanup();
        }
        #endregion
    }
}
