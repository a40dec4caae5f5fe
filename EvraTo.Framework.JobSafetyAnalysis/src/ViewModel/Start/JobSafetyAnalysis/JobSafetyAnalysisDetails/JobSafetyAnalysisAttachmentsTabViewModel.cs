/*
 * Shows the attachment documents of a job safety analysis and decides, from the JSA status, the
 * user's role and the server's action rights, whether attachments may be added, edited or deleted.
 * The context constructor starts loading the current user without awaiting it. The first Refresh
 * with a selected vessel creates the DocumentDetailCollectionViewModel, and every such Refresh
 * with a job id points it at the vessel and job, reloads it and starts loading that job's action
 * rights. CanEdit and CanDelete are handed to the collection as callbacks. They read Parameter,
 * _loginUserDetail and _availableActionRights on each call, so their answers change as those loads
 * finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Represents the attachments tab for a JobSafetyAnalysis.
    /// </summary>
    public class JobSafetyAnalysisAttachmentsTabViewModel : TabItemViewModel<JsaJobDetailResponseViewModel>
    {
        /// <summary>
        /// _availableActionRights list.
        /// </summary>
        private List<string> _availableActionRights;
        #region Fields
        /// <summary>
        /// _loginUserDetail
        /// </summary>
        private User _loginUserDetail;

        /// <summary>
        /// _items
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public JobSafetyAnalysisAttachmentsTabViewModel(INavigationContext context)
             : base(context, "ATTACHMENTS", true, false)
        {
            // The task is kept only in a local and is not awaited, so _loginUserDetail stays null
            // until the user arrives, and CanDelete's role check fails until then.
            var task = GetCurrentUser();
        }

        /// <summary>
        /// Design-time constructor; it creates an empty collection only when IsInDesignMode is
        /// true, otherwise Items stays null until Refresh.
        /// </summary>
        public JobSafetyAnalysisAttachmentsTabViewModel() : base(NavigationContext.DesignContext(), "ATTACHMENTS", true, false)
        {
            //Design mode data.
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="Items"/> property.
        /// </summary>        
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        #endregion



        #region Methods


        /// <summary>
        /// Refreshes the Attachments tab.
        /// </summary> 
        /// <param name="parameter">The parameter <see cref="JsaJobDetailResponseViewModel"/>.</param>
        public override void Refresh(JsaJobDetailResponseViewModel parameter)
        {
            // Nothing happens unless a vessel with a non-blank identifier is selected; a blank
            // JobId still creates Items but leaves it unloaded.
            if (parameter != null && parameter.SelectedVessel != null && !String.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier))
            {
                // The collection is built on the first qualifying refresh and reused afterwards;
                // later jobs only overwrite its parameters.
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
                if (!String.IsNullOrWhiteSpace(parameter.JobId))
                {
                    // Must run before the rights load, because GetAvailableActionRights reads
                    // Items.Parameters.SourceId, which this call sets to the job identifier.
                    SetItemsParameters(parameter.SelectedVessel.Identifier, parameter.JobId);
                    // Not awaited; while it runs the rights list is empty, so the rights-based
                    // delete cases are false until the service answers.
                    var tasklGetAvailableActionRights = GetAvailableActionRights();
                }
            }

        }


        /// <summary>
        /// Determines if the add and edit buttons can be active for the current status.
        /// </summary>
        /// <param name="arg">The sender argument.</param>
        /// <returns>Returns a Boolean value.</returns>
        private bool CanEdit(object arg)
        {
            // Add and edit are allowed for New, AddendumForCrewReview, Submitted,
            // AddendumReadyForReview, Returned and ApprovedForUse, compared by status description.
            // Any other status or a null Parameter gives false, and the argument is ignored.
            bool result = false;
            if (Parameter != null)
            {
                if ((Parameter.Status == JSAStatus.New.GetDescription() || Parameter.Status == JSAStatus.AddendumForCrewReview.GetDescription() || Parameter.Status == JSAStatus.Submitted.GetDescription() || Parameter.Status == JSAStatus.AddendumReadyForReview.GetDescription() || Parameter.Status == JSAStatus.Returned.GetDescription()) || Parameter.Status == JSAStatus.ApprovedForUse.GetDescription())
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Determines if the delete button can be active for a given state and user role
        /// </summary>
        /// <param name="arg">The sender argument.</param>
        /// <returns>Returns a Boolean value.</returns>
        private bool CanDelete(object arg)
        {
            bool result = false;

            if (Parameter != null)
            {
                // First case: the status is New or AddendumForCrewReview, and either the rights
                // hold the key of Submitted or of AddendumReadyForReview, or the user's primary
                // role id equals Parameter.CreatorRoleIdentifier. Example: status New, empty
                // rights and a matching creator role give true; the same status with neither gives
                // false.
                if (((Parameter.Status == JSAStatus.New.GetDescription()) || (Parameter.Status == JSAStatus.AddendumForCrewReview.GetDescription())) && (!(_availableActionRights == null || !_availableActionRights.Any(x => x == JSAStatus.Submitted.GetKeyValue()) && !_availableActionRights.Any(x => x == JSAStatus.AddendumReadyForReview.GetKeyValue())) || (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null && Parameter.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId)))
                {
                    result = true;
                }


                // Second case: the status is Submitted or AddendumReadyForReview and the Returned
                // key is among the rights. Either case alone sets the result, so together they act
                // as an OR.
                if ((Parameter.Status == JSAStatus.Submitted.GetDescription() || Parameter.Status == JSAStatus.AddendumReadyForReview.GetDescription())
                    && (_availableActionRights!=null)
                    && (_availableActionRights.Any(x => x == JSAStatus.Returned.GetKeyValue()))
                    )
                {
                    result = true;
                }
            }


            return result;
        }

        /// <summary>
        /// Gets the current user's information.
        /// </summary>
        /// <returns>The task of the operation.</returns>
        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();
            _loginUserDetail = null;
            // Paired with RemoveIsBusy in the finally block, so the busy state is undone whether
            // the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                // A cancellation leaves _loginUserDetail null as cleared above; other exceptions
                // end up in the unawaited task.
                _loginUserDetail = await this.VMService.UserSessionData.GetCurrentUser();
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
        /// Gets list of available rights.
        /// </summary>
        /// <returns>The task of the operation.</returns>
        private async Task GetAvailableActionRights()
        {
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();
            // While loading the list is empty rather than null, so CanDelete's first case then
            // depends on the role match alone and its second case is false.
            _availableActionRights = new List<string>();
            AddIsBusy();
            try
            {
                // The returned strings are compared with status key values in CanDelete; on
                // cancellation the empty list stays.
                _availableActionRights = await this.VMService.DataService.VesselJSAService.GetJSAControlRights(Items.Parameters.SourceId,token);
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
        /// Sets the items parameters.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="dischargeId">The job identifier.</param>
        private void SetItemsParameters(string vesselId, string dischargeId)
        {
            // The job identifier is stored as the source id that the rights lookup later reads.
            Items.Parameters.SourceId = dischargeId;
            Items.Parameters.VesselId = vesselId;
            Items.Parameters.DocumentSubModule = SubModule.JobSafetyAnalysis;
            Items.Parameters.Category = DocumentCategory.JSA;
            Items.Parameters.EtxId = "GLAS00000091";

            // Runs last so the collection loads with the vessel, job, sub-module and category
            // already set.
            Items.Refresh();
        }


        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                // The collection cleans itself up first, then the backing field is cleared
                // directly rather than through Items.
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
