/*
 * Wraps one linked insurance-claim record for binding in the defect views. Claim fields are read
 * from and written to Entity, and a real change marks the wrapper dirty. Vessel, association and
 * display state are kept on the view model instead. Deleting removes the vessel–claim association
 * through the vessel service, then either fires OnInsuranceClaimUnmapped or shows a failure alert.
 * The view command hands the vessel, claim and report date to the insurance claims navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Interop;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System.Threading;
namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    /// <summary>
    /// Wraps a LinkedInsuranceClaimsResponse for binding; every entity-backed property reads null,
    /// or false for IsDeleted, and ignores writes while Entity is null.
    /// </summary>
    public class LinkedInsuranceClaimsResponseViewModel : BaseEntityWrapper<LinkedInsuranceClaimsResponse>
    {
        /// <summary>
        /// Backing fields for the link-display region; they never touch Entity, so changing them
        /// never marks the wrapper dirty.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        /// <summary>
        /// Insurance claim Unmapped callback
        /// </summary>
        public Action<bool> OnInsuranceClaimUnmapped;
        /// <summary>
        /// ViewInsuranceClaim reads this field directly rather than the VesselId property; both
        /// give the same value.
        /// </summary>
        private string _vesselId;
        public string ClaimId
        {
            // With no Entity the getter yields null, and the setter below does nothing at all, not
            // even raising a change.
            get { return Entity == null ? null : Entity.ClaimId; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, but the property change is
                    // raised on every set so bindings refresh even when the value is unchanged.
                    if (!Equals(Entity.ClaimId, value))
                    {
                        Entity.ClaimId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimId);
                }
            }
        }
        public string ClaimNumber
        {
            get { return Entity == null ? null : Entity.ClaimNumber; }
            set
            {
                if (Entity != null)
                {
                    // Equals on strings is ordinal and case-sensitive, so changing "CL-1" to
                    // "cl-1" counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.ClaimNumber, value))
                    {
                        Entity.ClaimNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimNumber);
                }
            }
        }
        public string ClaimName
        {
            get { return Entity == null ? null : Entity.ClaimName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimName, value))
                    {
                        Entity.ClaimName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimName);
                }
            }
        }
        public string ClaimType
        {
            get { return Entity == null ? null : Entity.ClaimType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimType, value))
                    {
                        Entity.ClaimType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimType);
                }
            }
        }
        public DateTime? OpenDate
        {
            get { return Entity == null ? null : Entity.OpenDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different Kind counts as unchanged and is not written.
                    if (!Equals(Entity.OpenDate, value))
                    {
                        Entity.OpenDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenDate);
                }
            }
        }
        public string SystemArea
        {
            get { return Entity == null ? null : Entity.SystemArea; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }
        public DateTime? ReportDate
        {
            get { return Entity == null ? null : Entity.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public decimal? Cost
        {
            get { return Entity == null ? null : Entity.Cost; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: with 1.0 stored, setting 1.00 is not a
                    // change, so Entity keeps 1.0 and is not marked dirty.
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cost);
                }
            }
        }
        public string VmaId
        {
            get { return Entity == null ? null : Entity.VmaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }
        public string VlkId
        {
            get { return Entity == null ? null : Entity.VlkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkId);
                }
            }
        }
        public bool IsDeleted
        {
            // A missing Entity reads as not deleted rather than null, because the property is a
            // plain bool.
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// VesselId, AssociationTypeId and IsFinalDelete live on the view model, not on Entity, so
        /// they never mark it dirty and must be set by the owner before delete or navigation.
        /// </summary>
        public String VesselId
        {
            get => _vesselId;
            // Unlike the Entity-backed setters, Set raises PropertyChanged only when the value
            // differs.
            set => Set(() => VesselId, ref _vesselId, value);
        }
        private string _associationTypeId;
        public String AssociationTypeId
        {
            get => _associationTypeId;
            set => Set(() => AssociationTypeId, ref _associationTypeId, value);
        }
        private bool _isFinalDelete;
        public bool IsFinalDelete
        {
            get => _isFinalDelete;
            set => Set(() => IsFinalDelete, ref _isFinalDelete, value);
        }
        private RelayCommand _viewInsuranceClaimCommand;
        /// <summary>
        /// The constructor adds no state of its own, so a new wrapper has null VesselId and
        /// AssociationTypeId until they are assigned.
        /// </summary>
        public LinkedInsuranceClaimsResponseViewModel(LinkedInsuranceClaimsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        public RelayCommand ViewInsuranceClaimCommand
        {
            get
            {
                // The command is built lazily on first access and has no CanExecute check, so it
                // is always enabled.
                return _viewInsuranceClaimCommand
                     ?? (_viewInsuranceClaimCommand = new RelayCommand(
                         () => ViewInsuranceClaim()));
            }
        }
        /// <summary>
        /// Removes the vessel-claim association on the server rather than deleting the claim; the
        /// link request is keyed by VesselId, VmaId and AssociationTypeId.
        /// </summary>
        protected override async Task<UpdateResponse<LinkedInsuranceClaimsResponse>> ExecuteDelete(LinkedInsuranceClaimsResponse entity, System.Threading.CancellationToken token)
        {
            // The response stays null when the call is cancelled, so a cancelled unlink takes the
            // failure branch below.
            UpdateResponse<bool> response = null;
            // The request's VlkId takes AssociationTypeId, not this wrapper's VlkId property;
            // VmaId comes from Entity and is null when Entity is null.
            var request = new DeleteVesModuleAssociationLinkRequest
            {
                VesId = VesselId,
                VmaId = VmaId,
                VlkId = AssociationTypeId,
            };
            // Pairs with RemoveIsBusy in the finally block, so the busy count is balanced on every
            // exit from the try.
            AddIsBusy();
            try
            {
                // Only cancellation is caught. Any other exception leaves the method after the
                // finally block, so neither the callback nor the alert runs.
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is released in finally so the indicator clears whether the call succeeds,
                // throws or is cancelled.
                RemoveIsBusy();
            }

            // Success needs a response whose Result is true. A false Result or a cancelled call
            // both lead to the alert.
            if (response != null && response.Result)
            {
                // The callback is always given true, and the null-conditional call skips it when
                // no handler is attached.
                OnInsuranceClaimUnmapped?.Invoke(true);
            }
            else
            {
                // The message is shown through the dialog service on the UI, even when the unlink
                // was only cancelled.
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Failed, "Failed to unlink Insurance claim.");
            }

            // RecordsAffected is 0 whenever no response came back, so callers can tell a failed
            // unlink from a successful one.
            return new UpdateResponse<LinkedInsuranceClaimsResponse>
            {
                Result = entity,
                RecordsAffected = response != null ? response.RecordsAffected : 0,
            };
        }
        /// <summary>
        /// Opens the claims view filtered to this vessel and claim, passing the report date as the
        /// lower date bound.
        /// </summary>
        private void ViewInsuranceClaim()
        {
            // The keys are plain strings read by the navigation target. With no Entity, ClaimId
            // and FromDate are null and are passed as null.
            var additionalArgs = new Dictionary<string, object>
            {
                { "VesselId", _vesselId}, 
                { "ClaimId", this.ClaimId},
                { "FromDate",  this.ReportDate },
            };
            // Navigation runs without checking that a vessel or claim is set.
            VMService.ModuleNavigationService.Insurance.NavigateInsuranceClaimsView(additionalArgs);
        }
        public override void Cleanup()
        {
            // Drops the callback and cached command so the owning view and navigation service are
            // no longer referenced after cleanup.
            this.OnInsuranceClaimUnmapped = null;
            // After this, reading ViewInsuranceClaimCommand builds a fresh command.
            this._viewInsuranceClaimCommand = null;
            base.Cleanup();
        }

        #region Link display

        /// <summary>
        /// Nothing in this class sets the display values, and none of them affect delete or
        /// navigation.
        /// </summary>
        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        /// <summary>
        /// TagText and ShowLinkTypeTag are independent; setting one does not change the other.
        /// </summary>
        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        /// <summary>
        /// Kept separately from ActionTitle; setting one leaves the other unchanged.
        /// </summary>
        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }

        #endregion
    }
}
