/*
 * Wraps one vessel's work-planning dashboard response for data binding. Vessel details, rating
 * values and colours, and the per-category work counts are read from and written to the wrapped
 * entity. Vessel age, officer names, a risk-assessment flag and the clickable landing-page entries
 * are held in the view model itself. Construction runs OnInitialised, which computes the age,
 * starts the vessel configuration lookup without waiting for it, fills the shared Parameters
 * dictionary, and then builds thirteen landing-page entries that route clicks through ActionMethod
 * to the owner's ActionCommandMethod. Three lazily created commands load the senior officers, open
 * the operational index details dialog and start voyage reporting, each reading the vessel values
 * at the moment it runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningDashboardResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningDashboardResponse>
    {
        #region Variables & Commands
        /// <summary>
        /// Invoked with the clicked landing-page entry; left null, clicks are ignored.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Computed once in OnInitialised from VesselBuiltDate; the VesselBuiltDate setter shown
        /// here does not recompute it, so the two can drift apart after construction.
        /// </summary>
        private int _vesselAge;
        private string _vesselMasterName;
        private string _chiefEnggName;
        private SentinelDashboard.VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        /// <summary>
        /// Null until OnInitialised creates it; once created, the same instance is handed to every
        /// landing-page entry, so a change to its contents is seen through all of them.
        /// </summary>
        Dictionary<string, object> _parameters;
        bool _isSelected;
        /// <summary>
        /// Starts at the field default, false, and is written only when
        /// GetVesselConfigurationDetails finishes, so bindings read false from construction until
        /// that lookup completes.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// Backing fields for the thirteen landing-page entries; CreateLandingPageDetails replaces
        /// each one with a new object rather than updating the existing one.
        /// </summary>
        private LandingPageDetails _openJobsLowRisk;
        private LandingPageDetails _openJobsMediumRisk;
        private LandingPageDetails _openJobsHighRisk;
        private LandingPageDetails _pendingApproval;
        private LandingPageDetails _pendingAreaAuthorityApproval;
        private LandingPageDetails _pendingOfficeApproval;
        private LandingPageDetails _pendingClosure;
        private LandingPageDetails _pendingEpermitApproval;
        private LandingPageDetails _hsePending;
        private LandingPageDetails _reviewPending;
        private LandingPageDetails _workStopped;
        private LandingPageDetails _rejected;
        private LandingPageDetails _pendingToolboxTalk;

        /// <summary>
        /// Backing fields for the three commands; each stays null until its property is first read,
        /// and then holds that one instance.
        /// </summary>
        RelayCommand _vesselMasterCommand;

        RelayCommand _viewVOIDetailsCommand;

        RelayCommand _navigateVoyageReportingCommand;

        #endregion


        /// <summary>
        /// The commands and OnInitialised read this property each time they run; only the copy put
        /// into Parameters and the id handed to the configuration lookup keep the value from
        /// construction.
        /// </summary>
        public string VesselId
        {
            // Returns null when no entity is wrapped.
            get => Entity?.VesselId;
            // The setters below all follow the same order: the Changing hook may replace the value
            // by ref, the entity is written and marked dirty only if the value differs, and
            // PropertyChanged is raised even when nothing changed. With no entity, the assignment
            // is ignored.
            set
            {
                // With no entity, neither hook nor PropertyChanged runs, so a binding gets no
                // notification that its assignment was dropped.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so the comparison and the write both use
                    // whatever it leaves there; if an implementation trimmed " A1 " to "A1" while
                    // the entity already held "A1", nothing would be written or marked dirty.
                    this.OnVesselIdChanging(ref value);
                    // object.Equals compares strings by ordinal, case-sensitive value, so
                    // replacing "abc" with "ABC" counts as a change and goes through the write and
                    // the dirty mark.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // The Changed hook runs only for a real change, after the entity holds the
                        // new value and AddConditionalIsDirty has been called, so it can rely on
                        // both.
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    base.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Copied into Parameters once at construction and into the voyage-reporting vessel preview
        /// each time that command runs; a later rename reaches the preview but not the Parameters
        /// entry.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    this.OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
                    base.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Unlike the id, name and built date, this value is not passed to any navigation or lookup
        /// in this class; it only travels between the entity and bindings.
        /// </summary>
        public string VesselDescription
        {
            get => Entity?.VesselDescription;
            set
            {
                if (Entity != null)
                {
                    this.OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselDescriptionChanged();
                    }
                    base.RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        /// <summary>
        /// Feeds VesselAge once at construction and is passed as is to the voyage-reporting preview
        /// when that command runs, so that preview sees the latest value while VesselAge does not.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get => Entity?.VesselBuiltDate;
            set
            {
                if (Entity != null)
                {
                    this.OnVesselBuiltDateChanging(ref value);
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different DateTimeKind counts as unchanged and is not written; null against
                    // null is also unchanged.
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselBuiltDateChanged();
                    }
                    base.RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// No landing-page entry is built from this count in CreateLandingPageDetails, so it
        /// reaches the view only through binding to this property.
        /// </summary>
        public int TotalWorkOrdersCount
        {
            // Reads as 0 when no entity is wrapped, so a missing entity and an empty count look
            // the same.
            get => Entity?.TotalWorkOrdersCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnTotalWorkOrdersCountChanging(ref value);
                    // The int is boxed for object.Equals, which compares by value, so assigning 5
                    // over a stored 5 skips the write, the dirty mark and the Changed hook, while
                    // PropertyChanged still fires.
                    if (!object.Equals(Entity.TotalWorkOrdersCount, value))
                    {
                        Entity.TotalWorkOrdersCount = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalWorkOrdersCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.TotalWorkOrdersCount);
                }
            }
        }

        /// <summary>
        /// A false read can mean either a stored false or no wrapped entity, because the getter
        /// falls back to the default.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            // Reads as false when no entity is wrapped.
            get => Entity?.IsNextPositionAvailable ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        this.AddConditionalIsDirty();
                        this.OnIsNextPositionAvailableChanged();
                    }
                    base.RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        public int? VoiRatingValue
        {
            // Nullable, so null can mean either no rating or no entity.
            get => Entity?.VoiRatingValue;
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingValueChanging(ref value);
                    // Nullable comparison: null against null is equal and nothing is written,
                    // while null against 0 is a change, so clearing a rating to null marks the
                    // entity dirty.
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingValueChanged();
                    }
                    base.RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }

        /// <summary>
        /// The four Voi values are separate entity fields; each setter touches only its own field,
        /// and this class keeps no link between the rating value, its colour, id and impact.
        /// </summary>
        public string VoiRatingColor
        {
            get => Entity?.VoiRatingColor;
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingColorChanged();
                    }
                    base.RaisePropertyChanged(() => this.VoiRatingColor);
                }
            }
        }

        public string VoiRatingId
        {
            get => Entity?.VoiRatingId;
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingIdChanged();
                    }
                    base.RaisePropertyChanged(() => this.VoiRatingId);
                }
            }
        }

        public string VoiRatingImpact
        {
            get => Entity?.VoiRatingImpact;
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;
                        this.AddConditionalIsDirty();
                        this.OnVoiRatingImpactChanged();
                    }
                    base.RaisePropertyChanged(() => this.VoiRatingImpact);
                }
            }
        }

        public decimal RightShipValue
        {
            // Reads as 0 when no entity is wrapped, indistinguishable from a real zero value.
            get => Entity?.RightShipValue ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnRightShipValueChanging(ref value);
                    // Decimal equality ignores trailing zeros, so assigning 2.50m over a stored
                    // 2.5m is seen as unchanged and the entity keeps 2.5m with its original scale.
                    if (!object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        this.AddConditionalIsDirty();
                        this.OnRightShipValueChanged();
                    }
                    base.RaisePropertyChanged(() => this.RightShipValue);
                }
            }
        }

        /// <summary>
        /// The GHG rating and its two colour strings are stored independently; nothing here derives
        /// the colours from the rating or checks that they match.
        /// </summary>
        public string GHGRating
        {
            get => Entity?.GHGRating;
            set
            {
                if (Entity != null)
                {
                    this.OnGHGRatingChanging(ref value);
                    if (!object.Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        this.AddConditionalIsDirty();
                        this.OnGHGRatingChanged();
                    }
                    base.RaisePropertyChanged(() => this.GHGRating);
                }
            }
        }

        public string GHGRatingBackgroundColor
        {
            get => Entity?.GHGRatingBackgroundColor;
            set
            {
                if (Entity != null)
                {
                    this.OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;
                        this.AddConditionalIsDirty();
                        this.OnGHGRatingBackgroundColorChanged();
                    }
                    base.RaisePropertyChanged(() => this.GHGRatingBackgroundColor);
                }
            }
        }

        public string GHGRatingFontColor
        {
            get => Entity?.GHGRatingFontColor;
            set
            {
                if (Entity != null)
                {
                    this.OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        this.AddConditionalIsDirty();
                        this.OnGHGRatingFontColorChanged();
                    }
                    base.RaisePropertyChanged(() => this.GHGRatingFontColor);
                }
            }
        }

        public decimal CIIRatingValue
        {
            // Reads as 0 when no entity is wrapped.
            get => Entity?.CIIRatingValue ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnCIIRatingValueChanging(ref value);
                    // Same decimal rule as RightShipValue: values with equal numeric value, such
                    // as 0 and 0.00, never count as a change.
                    if (!object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIRatingValueChanged();
                    }
                    base.RaisePropertyChanged(() => this.CIIRatingValue);
                }
            }
        }

        /// <summary>
        /// The CII grade, colour, rating value and attained value are separate entity fields;
        /// setting one leaves the others as they are.
        /// </summary>
        public string CIIRatingGrade
        {
            get => Entity?.CIIRatingGrade;
            set
            {
                if (Entity != null)
                {
                    this.OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIRatingGradeChanged();
                    }
                    base.RaisePropertyChanged(() => this.CIIRatingGrade);
                }
            }
        }

        public string CIIRatingColor
        {
            get => Entity?.CIIRatingColor;
            set
            {
                if (Entity != null)
                {
                    this.OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIRatingColorChanged();
                    }
                    base.RaisePropertyChanged(() => this.CIIRatingColor);
                }
            }
        }

        public decimal CIIAttainedValue
        {
            // Reads as 0 when no entity is wrapped.
            get => Entity?.CIIAttainedValue ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        this.AddConditionalIsDirty();
                        this.OnCIIAttainedValueChanged();
                    }
                    base.RaisePropertyChanged(() => this.CIIAttainedValue);
                }
            }
        }

        public string PLKIDRecordType
        {
            get => Entity?.PLKIDRecordType;
            set
            {
                if (Entity != null)
                {
                    this.OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;
                        this.AddConditionalIsDirty();
                        this.OnPLKIDRecordTypeChanged();
                    }
                    base.RaisePropertyChanged(() => this.PLKIDRecordType);
                }
            }
        }

        /// <summary>
        /// Read by CreateLandingPageDetails for the PendingOfficeApproval entry, even though it is
        /// declared apart from the other counts.
        /// </summary>
        public int PendingOfficeApprovalCount
        {
            get => Entity?.PendingOfficeApprovalCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingOfficeApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.PendingOfficeApprovalCount, value))
                    {
                        Entity.PendingOfficeApprovalCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingOfficeApprovalCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingOfficeApprovalCount);
                }
            }
        }

        /// <summary>
        /// Read by CreateLandingPageDetails for the OpenJobsLowRisk entry; with no entity it
        /// supplies 0, so an entry is still built and shows 0.
        /// </summary>
        public int OpenJobsLowRiskCount
        {
            get => Entity?.OpenJobsLowRiskCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnOpenJobsLowRiskCountChanging(ref value);
                    if (!object.Equals(Entity.OpenJobsLowRiskCount, value))
                    {
                        Entity.OpenJobsLowRiskCount = value;
                        this.AddConditionalIsDirty();
                        this.OnOpenJobsLowRiskCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.OpenJobsLowRiskCount);
                }
            }
        }

        /// <summary>
        /// Feeds the OpenJobsMediumRisk entry, built with the dashboard type of the same name.
        /// </summary>
        public int OpenJobsMediumRiskCount
        {
            get => Entity?.OpenJobsMediumRiskCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnOpenJobsMediumRiskCountChanging(ref value);
                    if (!object.Equals(Entity.OpenJobsMediumRiskCount, value))
                    {
                        Entity.OpenJobsMediumRiskCount = value;
                        this.AddConditionalIsDirty();
                        this.OnOpenJobsMediumRiskCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.OpenJobsMediumRiskCount);
                }
            }
        }

        /// <summary>
        /// Feeds the OpenJobsHighRisk entry, built with the dashboard type of the same name.
        /// </summary>
        public int OpenJobsHighRiskCount
        {
            get => Entity?.OpenJobsHighRiskCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnOpenJobsHighRiskCountChanging(ref value);
                    if (!object.Equals(Entity.OpenJobsHighRiskCount, value))
                    {
                        Entity.OpenJobsHighRiskCount = value;
                        this.AddConditionalIsDirty();
                        this.OnOpenJobsHighRiskCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.OpenJobsHighRiskCount);
                }
            }
        }

        /// <summary>
        /// Feeds the PendingApproval entry; its value is captured only when the entries are built.
        /// </summary>
        public int PendingApprovalCount
        {
            get => Entity?.PendingApprovalCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.PendingApprovalCount, value))
                    {
                        Entity.PendingApprovalCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingApprovalCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingApprovalCount);
                }
            }
        }

        /// <summary>
        /// Feeds the PendingAreaAuthorityApproval entry, whose dashboard type member is spelled
        /// with a shorter first word.
        /// </summary>
        public int PendingAreaAuthorityApprovalCount
        {
            get => Entity?.PendingAreaAuthorityApprovalCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingAreaAuthorityApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.PendingAreaAuthorityApprovalCount, value))
                    {
                        Entity.PendingAreaAuthorityApprovalCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingAreaAuthorityApprovalCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingAreaAuthorityApprovalCount);
                }
            }
        }

        /// <summary>
        /// Feeds the PendingClosure entry, built with the dashboard type of the same name.
        /// </summary>
        public int PendingClosureCount
        {
            get => Entity?.PendingClosureCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingClosureCountChanging(ref value);
                    if (!object.Equals(Entity.PendingClosureCount, value))
                    {
                        Entity.PendingClosureCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingClosureCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingClosureCount);
                }
            }
        }

        /// <summary>
        /// CreateLandingPageDetails builds no landing-page entry from this count, so it is
        /// available only through binding to this property.
        /// </summary>
        public int PendingJsaApprovalCount
        {
            get => Entity?.PendingJsaApprovalCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingJsaApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.PendingJsaApprovalCount, value))
                    {
                        Entity.PendingJsaApprovalCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingJsaApprovalCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingJsaApprovalCount);
                }
            }
        }

        /// <summary>
        /// Feeds the PendingEpermitApproval entry, built with the dashboard type of the same name.
        /// </summary>
        public int PendingEpermitApprovalCount
        {
            get => Entity?.PendingEpermitApprovalCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingEpermitApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.PendingEpermitApprovalCount, value))
                    {
                        Entity.PendingEpermitApprovalCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingEpermitApprovalCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingEpermitApprovalCount);
                }
            }
        }

        /// <summary>
        /// Feeds the HsePending entry, whose dashboard type member is written HSEPending.
        /// </summary>
        public int HsePendingCount
        {
            get => Entity?.HsePendingCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnHsePendingCountChanging(ref value);
                    if (!object.Equals(Entity.HsePendingCount, value))
                    {
                        Entity.HsePendingCount = value;
                        this.AddConditionalIsDirty();
                        this.OnHsePendingCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.HsePendingCount);
                }
            }
        }

        /// <summary>
        /// Feeds the ReviewPending entry, built with the dashboard type of the same name.
        /// </summary>
        public int ReviewPendingCount
        {
            get => Entity?.ReviewPendingCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnReviewPendingCountChanging(ref value);
                    if (!object.Equals(Entity.ReviewPendingCount, value))
                    {
                        Entity.ReviewPendingCount = value;
                        this.AddConditionalIsDirty();
                        this.OnReviewPendingCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.ReviewPendingCount);
                }
            }
        }

        /// <summary>
        /// Feeds the WorkStopped entry, built with the dashboard type of the same name.
        /// </summary>
        public int WorkStoppedCount
        {
            get => Entity?.WorkStoppedCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnWorkStoppedCountChanging(ref value);
                    if (!object.Equals(Entity.WorkStoppedCount, value))
                    {
                        Entity.WorkStoppedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkStoppedCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.WorkStoppedCount);
                }
            }
        }

        /// <summary>
        /// Feeds the Rejected entry, built with the dashboard type of the same name.
        /// </summary>
        public int RejectedCount
        {
            get => Entity?.RejectedCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnRejectedCountChanging(ref value);
                    if (!object.Equals(Entity.RejectedCount, value))
                    {
                        Entity.RejectedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnRejectedCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.RejectedCount);
                }
            }
        }

        /// <summary>
        /// Feeds the PendingToolboxTalk entry, the last one CreateLandingPageDetails builds.
        /// </summary>
        public int PendingToolboxTalkCount
        {
            get => Entity?.PendingToolboxTalkCount ?? default;
            set
            {
                if (Entity != null)
                {
                    this.OnPendingToolboxTalkCountChanging(ref value);
                    if (!object.Equals(Entity.PendingToolboxTalkCount, value))
                    {
                        Entity.PendingToolboxTalkCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPendingToolboxTalkCountChanged();
                    }
                    base.RaisePropertyChanged(() => this.PendingToolboxTalkCount);
                }
            }
        }

        /// <summary>
        /// Set raises PropertyChanged only when the value actually changes, unlike the
        /// entity-backed properties above.
        /// </summary>
        public int VesselAge { get => _vesselAge; set => Set(() => VesselAge, ref _vesselAge, value); }
        /// <summary>
        /// Filled only by GetVesselMaster together with ChiefEnggName; both stay null until
        /// VesselMasterCommand runs and are reset to null when no officers come back.
        /// </summary>
        public string VesselMasterName { get => _vesselMasterName; set => Set(() => VesselMasterName, ref _vesselMasterName, value); }
        public string ChiefEnggName { get => _chiefEnggName; set => Set(() => ChiefEnggName, ref _chiefEnggName, value); }
        public SentinelDashboard.VesselSentinelScoreResponseViewModel VesselSentinelValue { get => _vesselSentinelValue; set => Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        /// <summary>
        /// The landing-page entries hold a reference to this dictionary; replacing it here does not
        /// update entries that were already created.
        /// </summary>
        public Dictionary<string, object> Parameters { get => _parameters; set => Set(() => Parameters, ref _parameters, value); }
        public bool IsSelected { get => _isSelected; set => Set(() => IsSelected, ref _isSelected, value); }
        /// <summary>
        /// Assigned when the background configuration lookup ends; because Set notifies only on
        /// change, a lookup that yields false leaves bindings without any notification.
        /// </summary>
        public bool PmsWorkOrdersCanUseRiskAssessment { get => _pmsWorkOrdersCanUseRiskAssessment; set => Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessment, value); }
        /// <summary>
        /// Commands are created lazily on first access and reused after that.
        /// </summary>
        public RelayCommand VesselMasterCommand => _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));

        /// <summary>
        /// Created with no can-execute predicate, so RelayCommand treats it as always executable,
        /// even when VesselId is null or blank.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand => _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));

        /// <summary>
        /// NavigateVoyageReport reads VesselId, VesselName and VesselBuiltDate when the command
        /// executes, not when the command object is created.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand => _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));

        /// <summary>
        /// The entry setters assign and notify without comparing, so reassigning the same instance
        /// still raises PropertyChanged, and each run of CreateLandingPageDetails raises one
        /// notification per entry.
        /// </summary>
        public LandingPageDetails OpenJobsLowRisk
        {
            get
            {
                return _openJobsLowRisk;
            }
            set
            {
                _openJobsLowRisk = value;
                RaisePropertyChanged(() => OpenJobsLowRisk);
            }
        }

        public LandingPageDetails OpenJobsMediumRisk
        {
            get
            {
                return _openJobsMediumRisk;
            }
            set
            {
                _openJobsMediumRisk = value;
                RaisePropertyChanged(() => OpenJobsMediumRisk);
            }
        }

        public LandingPageDetails OpenJobsHighRisk
        {
            get
            {
                return _openJobsHighRisk;
            }
            set
            {
                _openJobsHighRisk = value;
                RaisePropertyChanged(() => OpenJobsHighRisk);
            }
        }

        public LandingPageDetails PendingApproval
        {
            get
            {
                return _pendingApproval;
            }
            set
            {
                _pendingApproval = value;
                RaisePropertyChanged(() => PendingApproval);
            }
        }

        public LandingPageDetails PendingAreaAuthorityApproval
        {
            get
            {
                return _pendingAreaAuthorityApproval;
            }
            set
            {
                _pendingAreaAuthorityApproval = value;
                RaisePropertyChanged(() => PendingAreaAuthorityApproval);
            }
        }

        public LandingPageDetails PendingOfficeApproval
        {
            get
            {
                return _pendingOfficeApproval;
            }
            set
            {
                _pendingOfficeApproval = value;
                RaisePropertyChanged(() => PendingOfficeApproval);
            }
        }

        public LandingPageDetails PendingClosure
        {
            get
            {
                return _pendingClosure;
            }
            set
            {
                _pendingClosure = value;
                RaisePropertyChanged(() => PendingClosure);
            }
        }

        public LandingPageDetails PendingEpermitApproval
        {
            get
            {
                return _pendingEpermitApproval;
            }
            set
            {
                _pendingEpermitApproval = value;
                RaisePropertyChanged(() => PendingEpermitApproval);
            }
        }

        public LandingPageDetails HsePending
        {
            get
            {
                return _hsePending;
            }
            set
            {
                _hsePending = value;
                RaisePropertyChanged(() => HsePending);
            }
        }

        public LandingPageDetails ReviewPending
        {
            get
            {
                return _reviewPending;
            }
            set
            {
                _reviewPending = value;
                RaisePropertyChanged(() => ReviewPending);
            }
        }

        public LandingPageDetails WorkStopped
        {
            get
            {
                return _workStopped;
            }
            set
            {
                _workStopped = value;
                RaisePropertyChanged(() => WorkStopped);
            }
        }

        public LandingPageDetails Rejected
        {
            get
            {
                return _rejected;
            }
            set
            {
                _rejected = value;
                RaisePropertyChanged(() => Rejected);
            }
        }

        public LandingPageDetails PendingToolboxTalk
        {
            get
            {
                return _pendingToolboxTalk;
            }
            set
            {
                _pendingToolboxTalk = value;
                RaisePropertyChanged(() => PendingToolboxTalk);
            }
        }

        /// <summary>
        /// The wrapper always starts with a new empty response entity; the flag controls when dirty
        /// tracking begins.
        /// </summary>
        public WorkPlanningDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningDashboardResponse(),
            context, true, isStartMarkingDirty, true)
        {
            // OnCreated is called only on this path, where the view model made the entity itself,
            // and it runs before OnInitialised reads the entity's values; the constructor taking
            // an existing entity skips it.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps an entity supplied by the caller; its values at this moment drive VesselAge, the
        /// configuration lookup, Parameters and the landing-page counts.
        /// </summary>
        public WorkPlanningDashboardResponseViewModel(EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningDashboardResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Runs from the constructor, so it reads whatever the newly created entity holds at that
        /// moment; values assigned to the entity later are not reflected in VesselAge, the
        /// configuration lookup, Parameters or the landing-page entries built here.
        /// </summary>
        private void OnInitialised()
        {
            // VesselBuiltDate is read through the wrapper property, so a null entity would give
            // null here; how a null date turns into an age is decided by CalculateVesselAge.
            VesselAge = Model.SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // The task is discarded rather than awaited, so construction does not wait for the
            // lookup; PmsWorkOrdersCanUseRiskAssessment changes only when that task completes.
            _ = GetVesselConfigurationDetails(VesselId);
            // Dictionary.Add throws on a duplicate key, so these three entries must be added once
            // per dictionary; this method is called only from the constructor, which keeps that
            // true.
            Parameters ??= new Dictionary<string, object>();
            // Stores the current VesselId value, not a link to the property; a later change to
            // VesselId leaves this entry holding the old id.
            Parameters.Add("VesselId", VesselId);
            Parameters.Add("VesselName", VesselName);
            // The value is the boxed bool true, so readers of Parameters must cast it back from
            // object.
            Parameters.Add("IsVesselClickedKey", true);
            // Must come after Parameters is filled, because every landing-page entry is given this
            // same dictionary instance rather than a copy.
            CreateLandingPageDetails();
        }
        /// <summary>
        /// Forwards a clicked landing-page entry to whoever assigned ActionCommandMethod; when
        /// nothing has been assigned, a click does nothing.
        /// </summary>
        void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Packs one count for the dashboard: the number shown, the dashboard type it stands for,
        /// the shared Parameters, and ActionMethod as the callback raised when it is clicked.
        /// </summary>
        LandingPageDetails GetLandingPageDetails(int count, Enumerations.ControlOfWorkDashboardType cowDashboardType)
        {
            // A new LandingPageDetails is made per call, so entries never share an instance,
            // though they all share Parameters; ActionMethod is passed as a method group, so every
            // entry holds a delegate bound to this view model.
            return new LandingPageDetails
            {
                ValueData = count,
                CommandData = ActionMethod,
                Type = cowDashboardType,
                ParametersData = Parameters
            };

        }

        /// <summary>
        /// Each count captured here is a snapshot; if a count property changes afterwards, the
        /// matching landing-page entry keeps the old ValueData until this method is run again.
        /// </summary>
        void CreateLandingPageDetails()
        {
            // Entries are assigned through their properties, so each assignment raises
            // PropertyChanged; the order of these lines only sets the order of those
            // notifications.
            OpenJobsLowRisk = GetLandingPageDetails(OpenJobsLowRiskCount, Enumerations.ControlOfWorkDashboardType.OpenJobsLowRisk);

            OpenJobsMediumRisk = GetLandingPageDetails(OpenJobsMediumRiskCount, Enumerations.ControlOfWorkDashboardType.OpenJobsMediumRisk);

            OpenJobsHighRisk = GetLandingPageDetails(OpenJobsHighRiskCount, Enumerations.ControlOfWorkDashboardType.OpenJobsHighRisk);

            PendingApproval = GetLandingPageDetails(PendingApprovalCount, Enumerations.ControlOfWorkDashboardType.PendingApproval);

            // The enum member name is spelled differently from the property name; both must stay
            // as they are to match the enum.
            PendingAreaAuthorityApproval = GetLandingPageDetails(PendingAreaAuthorityApprovalCount, Enumerations.ControlOfWorkDashboardType.PendingAreAuthorityApproval);

            PendingOfficeApproval = GetLandingPageDetails(PendingOfficeApprovalCount, Enumerations.ControlOfWorkDashboardType.PendingOfficeApproval);

            PendingClosure = GetLandingPageDetails(PendingClosureCount, Enumerations.ControlOfWorkDashboardType.PendingClosure);

            PendingEpermitApproval = GetLandingPageDetails(PendingEpermitApprovalCount, Enumerations.ControlOfWorkDashboardType.PendingEpermitApproval);

            // The dashboard type member here is HSEPending, in different capitals from the
            // HsePending property.
            HsePending = GetLandingPageDetails(HsePendingCount, Enumerations.ControlOfWorkDashboardType.HSEPending);

            ReviewPending = GetLandingPageDetails(ReviewPendingCount, Enumerations.ControlOfWorkDashboardType.ReviewPending);

            WorkStopped = GetLandingPageDetails(WorkStoppedCount, Enumerations.ControlOfWorkDashboardType.WorkStopped);

            Rejected = GetLandingPageDetails(RejectedCount, Enumerations.ControlOfWorkDashboardType.Rejected);

            // The PendingJsaApprovalCount and TotalWorkOrdersCount values get no entry, so
            // thirteen entries are built in all.
            PendingToolboxTalk = GetLandingPageDetails(PendingToolboxTalkCount, Enumerations.ControlOfWorkDashboardType.PendingToolboxTalk);
        }

        /// <summary>
        /// async void because it is bound to a RelayCommand; exceptions other than cancellation are
        /// not caught here.
        /// </summary>
        private async void GetVesselMaster()
        {
            // AddIsBusy is called before the try and the matching RemoveIsBusy sits in finally, so
            // each call raises and lowers the busy state once even when the request throws.
            AddIsBusy();
            // Releasing the previous token before creating a new one lets a second click supersede
            // an earlier request still in flight.
            ReleaseCurrentCancelationToken();
            // The new token is kept in a local, so a later token swap by another click does not
            // change which token this request passes to the service.
            var cancelToken = CreateCurrentCancelationToken();
            // Stays null when VesselId is blank or the request is cancelled, which leads to both
            // names being cleared below.
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A blank id, whether null, empty or whitespace, skips the request entirely; the
                // busy state is still raised and removed, and both names are cleared below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Handles both a null result and an empty list the same way, by clearing both names.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // FirstOrDefault yields null when no officer has the Master rank; if several do,
                // the first in list order is used.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.FullName).FirstOrDefault();
                // Same rule as the master: null when no Chief Engineer rank is present, first
                // match otherwise.
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                // Clearing happens for a blank id, an empty result and a request cancelled by an
                // OperationCanceledException alike; a click superseded by a second click can clear
                // both names before the second request fills them.
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }
        /// <summary>
        /// Looks up the vessel's configuration and derives the risk-assessment flag from it; with a
        /// blank id no call is made and the flag ends up false.
        /// </summary>
        private async Task GetVesselConfigurationDetails(string vesId)
        {
            // Starts null so that each path that skips or cancels the request leads to the false
            // result below.
            VesselConfigurationDetails vesselConfiguration = null;
            // Runs before the first await, so when called from OnInitialised the busy state is
            // raised during construction and lowered only when the lookup ends.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    // Uses the current cancellation token instead of creating its own, so it
                    // shares that token with whatever else owns it at the time.
                    vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // False whenever the configuration could not be obtained, so risk assessment is
            // treated as disabled unless the vessel explicitly enables it.
            PmsWorkOrdersCanUseRiskAssessment = vesselConfiguration != null && vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;

        }

        /// <summary>
        /// Opens the operational index details dialog for this vessel only; the vessel id is the
        /// sole parameter passed.
        /// </summary>
        private void ViewVOIDetails()
        {
            // VesselId is read at click time and may be null; it is passed as is to the dialog
            // navigation.
            CommonViewNavigationParameter param = new CommonViewNavigationParameter()
            {
                VesselId = VesselId
            };
            // Passes this view model's NavigationContext along with the parameter, unlike the
            // voyage navigation below, which takes no context.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Opens the voyage list filtered to a two-month window centred on the current local time,
        /// one month either side.
        /// </summary>
        private void NavigateVoyageReport()
        {
            // DateTime.Now is read twice, once per bound; AddMonths clamps to the last valid day,
            // so starting on day 31 of a month, the end bound lands on day 30 when the next month
            // has only 30 days.
            VoyageListParameter param = new VoyageListParameter()
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview
                {
                    Id = VesselId,
                    Name = VesselName,
                    VesselBuiltDate = VesselBuiltDate
                }
            };
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(param);
        }
        /// <summary>
        /// Hooks for the entity-backed setters: each Changing hook receives the incoming value by
        /// ref before the comparison, and each Changed hook runs only after a real change; a
        /// partial void method with no body in any part of the class has no effect, and its call's
        /// arguments are not evaluated.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnTotalWorkOrdersCountChanging(ref int value);
        partial void OnTotalWorkOrdersCountChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnPendingOfficeApprovalCountChanging(ref int value);
        partial void OnPendingOfficeApprovalCountChanged();
        partial void OnOpenJobsLowRiskCountChanging(ref int value);
        partial void OnOpenJobsLowRiskCountChanged();
        partial void OnOpenJobsMediumRiskCountChanging(ref int value);
        partial void OnOpenJobsMediumRiskCountChanged();
        partial void OnOpenJobsHighRiskCountChanging(ref int value);
        partial void OnOpenJobsHighRiskCountChanged();
        partial void OnPendingApprovalCountChanging(ref int value);
        partial void OnPendingApprovalCountChanged();
        partial void OnPendingAreaAuthorityApprovalCountChanging(ref int value);
        partial void OnPendingAreaAuthorityApprovalCountChanged();
        partial void OnPendingClosureCountChanging(ref int value);
        partial void OnPendingClosureCountChanged();
        partial void OnPendingJsaApprovalCountChanging(ref int value);
        partial void OnPendingJsaApprovalCountChanged();
        partial void OnPendingEpermitApprovalCountChanging(ref int value);
        partial void OnPendingEpermitApprovalCountChanged();
        partial void OnHsePendingCountChanging(ref int value);
        partial void OnHsePendingCountChanged();
        partial void OnReviewPendingCountChanging(ref int value);
        partial void OnReviewPendingCountChanged();
        partial void OnWorkStoppedCountChanging(ref int value);
        partial void OnWorkStoppedCountChanged();
        partial void OnRejectedCountChanging(ref int value);
        partial void OnRejectedCountChanged();
        partial void OnPendingToolboxTalkCountChanging(ref int value);
        partial void OnPendingToolboxTalkCountChanged();
    }
}
