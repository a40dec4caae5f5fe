/*
 * Wraps a landing-rejection request, checks the reason and optional comment, and saves it through
 * VesselPMSService.RejectLanding. Changing MlaIdRejectReason recomputes IsCommentRequired, which
 * makes the comment mandatory only for the reason whose key matches RejectLandingReason.Other. A
 * non-blank SuccessMessage replaces the base class's create and save messages.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RejectLandingRequestViewModel : BaseEntityWrapper<RejectLandingRequest>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public RejectLandingRequestViewModel(RejectLandingRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public RejectLandingRequestViewModel(RejectLandingRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers the validation rules once the base constructor has set Entity.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public RejectLandingRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public RejectLandingRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RejectLandingRequest(), context, true, isStartMarkingDirty, true)
        {
            // New requests start with no reason, so the reason rule fails until one is chosen.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public RejectLandingRequestViewModel()
        {
        }

        /// <summary>
        /// Backing field for SuccessMessage; null or whitespace falls back to the base class's
        /// message.
        /// </summary>
        private string _successMessage;

        #region Save

        /// <summary>
        /// The base save flow hands the entity and cancellation token to this override, and the
        /// service response is returned unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<RejectLandingRequest>> ExecuteSave(RejectLandingRequest entity, CancellationToken token)
        {
            return await VMService.DataService.VesselPMSService.RejectLanding(entity, token);
        }

        /// <summary>
        /// Gets or sets the message shown once the rejection is saved; the default one when unset.
        /// </summary>
        public string SuccessMessage
        {
            get { return _successMessage; }
            set
            {
                _successMessage = value;
                RaisePropertyChanged(() => SuccessMessage);
            }
        }

        /// <summary>
        /// Used on create: a caller-set message wins over the base class's text.
        /// </summary>
        protected override string GetSuccessCreateMessage(RejectLandingRequest entity)
        {
            return !string.IsNullOrWhiteSpace(SuccessMessage) ? SuccessMessage : base.GetSuccessCreateMessage(entity);
        }

        /// <summary>
        /// Same fallback rule as on create, applied to the save message.
        /// </summary>
        protected override string GetSuccessSaveMessage(RejectLandingRequest entity)
        {
            return !string.IsNullOrWhiteSpace(SuccessMessage) ? SuccessMessage : base.GetSuccessSaveMessage(entity);
        }
        #endregion Save

        #region Validations

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Both rules return an empty string when they pass; the comment rule depends on the reason
        /// rule through IsCommentRequired.
        /// </summary>
        private void CreateValidations()
        {
            // A blank or whitespace reason id fails, so no rejection can pass validation without a
            // reason.
            AddPropertyValidation(() => MlaIdRejectReason, () =>
            {
                if (string.IsNullOrWhiteSpace(MlaIdRejectReason))
                {
                    return "Plase select reason for reject landing.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => RejectReason, () =>
            {
                // Null, empty or whitespace fails when a comment is required. The rule reads
                // IsCommentRequired, so it must be re-evaluated when the reason changes.
                if (IsCommentRequired && string.IsNullOrWhiteSpace(RejectReason))
                {
                    return "Comment cannot be blank.";
                }
                return string.Empty;
            });
        }
        #endregion Validations

        /// <summary>
        /// Set by OnMlaIdRejectReasonChanged, or directly through IsCommentRequired; starts false.
        /// </summary>
        private bool _isCommentRequired;

        #region Methods

        private void OnMlaIdRejectReasonChanged()
        {
            // The comparison is exact string equality against the key of the Other value, so only
            // that reason requires a comment and any other id clears the requirement.
            _isCommentRequired = MlaIdRejectReason == EnumsHelper.GetKeyValue(RejectLandingReason.Other);
            RaisePropertyChanged(() => IsCommentRequired);
        }

        #endregion Methods

        #region Properties

        public string MlaIdRejectReason
        {
            get { return Entity == null ? null : Entity.MlaIdRejectReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdRejectReason, value))
                    {
                        Entity.MlaIdRejectReason = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and before the property notification, so
                        // IsCommentRequired is already current when MlaIdRejectReason is raised.
                        OnMlaIdRejectReasonChanged();
                    }
                    RaisePropertyChanged(() => MlaIdRejectReason);
                }
            }
        }
        public string RejectReason
        {
            get { return Entity == null ? null : Entity.RejectReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectReason, value))
                    {
                        Entity.RejectReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectReason);
                }
            }
        }
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// A value written here lasts only until the next change of MlaIdRejectReason, which
        /// recomputes it.
        /// </summary>
        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            set
            {
                _isCommentRequired = value;
                RaisePropertyChanged(() => IsCommentRequired);
            }
        }
    }
}
