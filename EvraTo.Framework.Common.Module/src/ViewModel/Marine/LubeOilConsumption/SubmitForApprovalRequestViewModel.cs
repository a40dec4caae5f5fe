/*
 * Presents a SubmitForApprovalRequest for binding and validation: vessel id, LosId, the last
 * sample landed date, the last analysis report onboard date and remarks. Each setter writes
 * through to the entity only when one exists, marks the wrapper dirty when Equals finds a
 * difference, and then raises PropertyChanged for that property. Every constructor ends by calling
 * OnInitialised, which registers the three rules in AddValidation; VesselId and LosId get no rule.
 * The ordering rule reads both dates but is registered under the report date, so that is the
 * property its message is attached to.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.GeneralMessages.DesktopAlert;
using EvraTo.Framework.Resource.GeneralMessages.Information;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    /// <summary>
    /// Wraps a new SubmitForApprovalRequest whose two dates and remarks must all be present before
    /// submission.
    /// </summary>
    public class SubmitForApprovalRequestViewModel : BaseEntityWrapper<SubmitForApprovalRequest>
    {
        /// <summary>
        /// Reads as null with no entity; a write at that point is dropped with no dirty mark and no
        /// notification.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals compares string contents, so an equal string never marks dirty, but
                    // null and an empty string differ: replacing a null id with "" does mark
                    // dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string LosId
        {
            get
            {
                return Entity?.LosId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LosId, value))
                    {
                        Entity.LosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LosId);
                }
            }
        }
        public DateTime? LastSampleLandedDate
        {
            get
            {
                return Entity?.LastSampleLandedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastSampleLandedDate, value))
                    {
                        Entity.LastSampleLandedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastSampleLandedDate);
                }
            }
        }
        public DateTime? LastAnalysisReportOnboardDate
        {
            get
            {
                return Entity?.LastAnalysisReportOnboardDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAnalysisReportOnboardDate, value))
                    {
                        Entity.LastAnalysisReportOnboardDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAnalysisReportOnboardDate);
                }
            }
        }
        public String Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so only that flag differs from the
        /// three-argument form.
        /// </summary>
        public SubmitForApprovalRequestViewModel(SubmitForApprovalRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given request and passes false as the third base argument, where the
        /// constructor that builds its own request passes true.
        /// </summary>
        public SubmitForApprovalRequestViewModel(SubmitForApprovalRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from an empty request, so the dates are null until the user sets them.
        /// </summary>
        public SubmitForApprovalRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SubmitForApprovalRequest(),
                    context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Its only work is registering the rules; no base implementation is called from here.
        /// </summary>
        protected override void OnInitialised()
        {
            AddValidation();
        }

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise.
        /// </summary>
        void AddValidation()
        {
            AddPropertyValidation(
            () => Remarks,
            () =>
            {
                // Null, an empty string and whitespace such as "   " all fail; any other character
                // makes the remarks pass.
                if (string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Please enter remarks.";
                }

                return string.Empty;
            }
                       );
            AddPropertyValidation(
            () => LastSampleLandedDate,
            () =>
            {
                // Only presence is checked; no earliest or latest date is enforced.
                if (LastSampleLandedDate == null)
                {
                    return "Please enter last sample landed date.";
                }

                return string.Empty;
            }
                       );
            // A missing date is reported before the ordering check. A report dated the same day as
            // the sample landing passes, since only a strictly earlier date fails; 3 May against a
            // 5 May landing is rejected.
            AddPropertyValidation(
            () => LastAnalysisReportOnboardDate,
            () =>
            {
                if (LastAnalysisReportOnboardDate == null)
                {
                    return "Please enter last analysis report onboard date.";
                }
                // The ordering check is skipped while the landed date is null, which leaves that
                // error to the rule above.
                if (LastAnalysisReportOnboardDate != null && LastSampleLandedDate != null && LastAnalysisReportOnboardDate < LastSampleLandedDate)
                {
                    // The < compares full DateTime values including time of day, so a report at
                    // 09:00 against a landing at 14:00 on the same day fails, while identical
                    // values pass.
                    return "Last analysis report onboard date should be greater than last sample landed date.";
                }

                // An empty string is the valid result for every rule here.
                return string.Empty;
            }
                       );
        }

    }
}
