/*
 * Wraps one vessel's HazoccDashboardResponse for a dashboard card, and its entity-backed
 * properties write straight through to the response. OnInitialised turns the counts and
 * classification lists into LandingPageDetails tiles that share the vessel parameters and send
 * clicks through ActionMethod to the owner's ActionCommandMethod. SetArrowsPointers,
 * CollapseAllArrowPointers and HideAllArrows track which tile group shows its pop-out arrow.
 * SetGraphPlotting sizes the monthly chart axis from the three incident summaries. The commands
 * load the senior officers once, open the operational-index dialog and start voyage reporting, and
 * Cleanup releases the tiles and cached data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using HazoccDashboardResponse = EvraTo.Framework.Common.Model.Marine.HazOcc.HazoccDashboardResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazoccDashboardResponseViewModel : BaseEntityWrapper<HazoccDashboardResponse>
    {
        #region public/internal properties

        /// <summary>
        /// Several parts of this class identify the vessel by this id: the tile parameter
        /// dictionaries, the senior-officer lookup, the operational-index dialog and the
        /// voyage-reporting navigation.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        this.AddConditionalIsDirty();
                    }

                    // The change notification fires even when the value is unchanged, as long as
                    // an entity exists. The dirty flag is set only on a real change. Without an
                    // entity the setter does nothing.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Stored under the "VesselName" key of every tile's parameters, and passed as the preview
        /// name in NavigateVoyageReport.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Plain pass-through. It reads null without an entity, and setting it then has no effect.
        /// </summary>
        public string VesselDescription
        {
            get { return Entity?.VesselDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        public DateTime? VesselBuiltDate
        {
            // Feeds VesselAge in OnInitialised. NavigateVoyageReport reads the current value each
            // time it runs and puts it in the VesselPreview.
            get { return Entity == null ? default(DateTime?) : Entity.VesselBuiltDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        public bool IsNextPositionAvailable
        {
            // With no entity this reads false and the setter below is ignored.
            get { return Entity != null ? Entity.IsNextPositionAvailable : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        public decimal LtifCount
        {
            // A missing entity reads as zero for the count and decimal properties.
            get { return Entity?.LtifCount ?? default(decimal); }

            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed decimals by value. Setting 1.00 while 1.0 is
                    // stored counts as no change and leaves the dirty flag alone.
                    if (!Equals(Entity.LtifCount, value))
                    {
                        Entity.LtifCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LtifCount);
                }
            }
        }

        public decimal TrcfCount
        {
            get { return Entity?.TrcfCount ?? default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrcfCount, value))
                    {
                        Entity.TrcfCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrcfCount);
                }
            }
        }

        /// <summary>
        /// OnInitialised converts this to double once and places it in MexpHrsDetails.DecimalValue.
        /// </summary>
        public decimal MexpHrs
        {
            get { return Entity?.MexpHrs ?? default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MexpHrs, value))
                    {
                        Entity.MexpHrs = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MexpHrs);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this into NearMissDetails.ValueData. A later set updates the entity
        /// and raises a notification, but the tile keeps the old number.
        /// </summary>
        public int NearMissCount
        {
            get { return Entity?.NearMissCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NearMissCount, value))
                    {
                        Entity.NearMissCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NearMissCount);
                }
            }
        }

        /// <summary>
        /// Copied once into UnsafeActDetails by OnInitialised.
        /// </summary>
        public int UnsafeActCount
        {
            get { return Entity?.UnsafeActCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsafeActCount, value))
                    {
                        Entity.UnsafeActCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnsafeActCount);
                }
            }
        }

        /// <summary>
        /// Copied once into SafeConditionDetails, the tile labelled Safe Acts.
        /// </summary>
        public int SafeActConditionCount
        {
            get { return Entity?.SafeActConditionCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafeActConditionCount, value))
                    {
                        Entity.SafeActConditionCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SafeActConditionCount);
                }
            }
        }

        /// <summary>
        /// Copied once into MyReviewsObj, the Office Reviews tile.
        /// </summary>
        public int MyReviewsCount
        {
            get { return Entity?.MyReviewsCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MyReviewsCount, value))
                    {
                        Entity.MyReviewsCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MyReviewsCount);
                }
            }
        }

        /// <summary>
        /// One of the three month series scanned by SetGraphPlotting. A null summary, or one with a
        /// null month list, is skipped there.
        /// </summary>
        public IncidentMonthSummary NearMissSummary
        {
            get { return Entity?.NearMissSummary; }
            set
            {
                if (Entity != null)
                {
                    // Assigning the same summary instance again is never a change, because the
                    // static Equals first checks for the same reference.
                    if (!Equals(Entity.NearMissSummary, value))
                    {
                        Entity.NearMissSummary = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NearMissSummary);
                }
            }
        }

        /// <summary>
        /// Scanned second by SetGraphPlotting, after SafeSummary and before NearMissSummary.
        /// </summary>
        public IncidentMonthSummary UnSafeSummary
        {
            get { return Entity?.UnSafeSummary; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnSafeSummary, value))
                    {
                        Entity.UnSafeSummary = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnSafeSummary);
                }
            }
        }

        /// <summary>
        /// Scanned first by SetGraphPlotting. Since each series replaces the running peak only when
        /// it exceeds it, the scan order does not change the final axis.
        /// </summary>
        public IncidentMonthSummary SafeSummary
        {
            get { return Entity?.SafeSummary; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafeSummary, value))
                    {
                        Entity.SafeSummary = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SafeSummary);
                }
            }
        }

        /// <summary>
        /// The LTI tile built in OnInitialised takes its number from the matching accident row's
        /// TotalCount, not from this count.
        /// </summary>
        public int LtiCount
        {
            get { return Entity?.LtiCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LtiCount, value))
                    {
                        Entity.LtiCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LtiCount);
                }
            }
        }

        /// <summary>
        /// The TRC tile is likewise filled from an accident row's TotalCount, not from this count.
        /// </summary>
        public int TrcCount
        {
            get { return Entity?.TrcCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrcCount, value))
                    {
                        Entity.TrcCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrcCount);
                }
            }
        }

        /// <summary>
        /// Copied once into UnsafeConditionDetails, which shares the second classification arrow
        /// with Near Miss.
        /// </summary>
        public int UnSafeCondtionCount
        {
            get { return Entity?.UnSafeCondtionCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnSafeCondtionCount, value))
                    {
                        Entity.UnSafeCondtionCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnSafeCondtionCount);
                }
            }
        }

        /// <summary>
        /// Copied once into the OpenItems tile.
        /// </summary>
        public int OpenItemsCount
        {
            get { return Entity?.OpenItemsCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenItemsCount, value))
                    {
                        Entity.OpenItemsCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OpenItemsCount);
                }
            }
        }

        /// <summary>
        /// Copied once into the CrewMedicalFatality tile.
        /// </summary>
        public int CrewFatalityMedicalCount
        {
            get { return Entity?.CrewFatalityMedicalCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFatalityMedicalCount, value))
                    {
                        Entity.CrewFatalityMedicalCount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFatalityMedicalCount);
                }
            }
        }

        public string WelnerenId
        {
            get { return Entity?.WelnerenId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through. It reads null without an entity, as does ManagementEndDate.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ManagementStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        public DateTime? ManagementEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ManagementEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        public bool HasVesselLeftManagement
        {
            // Reads false when there is no entity.
            get { return Entity != null ? Entity.HasVesselLeftManagement : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasVesselLeftManagement, value))
                    {
                        Entity.HasVesselLeftManagement = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasVesselLeftManagement);
                }
            }
        }
        public int? VoiRatingValue
        {
            get { return Entity == null ? default(int?) : Entity.VoiRatingValue; }
            set
            {
                if (Entity != null)
                {
                    // The partial Changing hook may rewrite the value before it is compared. The
                    // Changed hook runs only when the stored value actually changes.
                    OnVoiRatingValueChanging(ref value);

                    if (!Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;

                        this.AddConditionalIsDirty();

                        OnVoiRatingValueChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }
        /// <summary>
        /// Declared without a body. Under C# partial-method rules, if no part of the class supplies
        /// one, the call in the setter does nothing and the value is compared as given.
        /// </summary>
        partial void OnVoiRatingValueChanging(ref int? value);

        partial void OnVoiRatingValueChanged();
        /// <summary>
        /// Follows the same order as VoiRatingValue: Changing hook, comparison, dirty flag, Changed
        /// hook, then the notification.
        /// </summary>
        public string VoiRatingColor
        {
            get { return Entity?.VoiRatingColor; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);

                    if (!Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;

                        this.AddConditionalIsDirty();

                        OnVoiRatingColorChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }
        partial void OnVoiRatingColorChanging(ref string value);

        partial void OnVoiRatingColorChanged();
        /// <summary>
        /// Same hook pattern. With no entity this reads null and the setter does nothing, hooks
        /// included.
        /// </summary>
        public string VoiRatingId
        {
            get { return Entity?.VoiRatingId; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);

                    if (!Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;

                        this.AddConditionalIsDirty();

                        OnVoiRatingIdChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }
        partial void OnVoiRatingIdChanging(ref string value);

        partial void OnVoiRatingIdChanged();
        public string VoiRatingImpact
        {
            get { return Entity?.VoiRatingImpact; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);

                    if (!Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;

                        this.AddConditionalIsDirty();

                        OnVoiRatingImpactChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingImpact);
                }
            }
        }
        partial void OnVoiRatingImpactChanging(ref string value);

        partial void OnVoiRatingImpactChanged();
        public decimal? RightShipValue
        {
            // With no entity this returns 0 rather than null, unlike the string and date
            // properties, which return null.
            get { return Entity != null ? Entity.RightShipValue : 0; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison. If it replaces the value with the one
                    // already stored, the set counts as no change, and neither the dirty flag nor
                    // the Changed hook fires.
                    OnRightShipValueChanging(ref value);

                    if (!Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;

                        this.AddConditionalIsDirty();

                        OnRightShipValueChanged();
                    }

                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }
        partial void OnRightShipValueChanging(ref decimal? value);

        partial void OnRightShipValueChanged();
        /// <summary>
        /// The rating text and its two colour strings are stored and returned as given. This class
        /// does not turn them into brushes.
        /// </summary>
        public string GHGRating
        {
            get { return Entity?.GHGRating; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingChanging(ref value);

                    if (!Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;

                        this.AddConditionalIsDirty();

                        OnGHGRatingChanged();
                    }

                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }
        partial void OnGHGRatingChanging(ref string value);

        partial void OnGHGRatingChanged();
        public string GHGRatingBackgroundColor
        {
            get { return Entity?.GHGRatingBackgroundColor; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);

                    if (!Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;

                        this.AddConditionalIsDirty();

                        OnGHGRatingBackgroundColorChanged();
                    }

                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }
        partial void OnGHGRatingBackgroundColorChanging(ref string value);

        partial void OnGHGRatingBackgroundColorChanged();
        public string GHGRatingFontColor
        {
            get { return Entity?.GHGRatingFontColor; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);

                    if (!Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;

                        this.AddConditionalIsDirty();

                        OnGHGRatingFontColorChanged();
                    }

                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }
        partial void OnGHGRatingFontColorChanging(ref string value);

        partial void OnGHGRatingFontColorChanged();
        public decimal? CIIRatingValue
        {
            // Returns 0, not null, when there is no entity.
            get { return Entity != null ? Entity.CIIRatingValue : 0; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);

                    if (!Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;

                        this.AddConditionalIsDirty();

                        OnCIIRatingValueChanged();
                    }

                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }
        partial void OnCIIRatingValueChanging(ref decimal? value);

        partial void OnCIIRatingValueChanged();
        /// <summary>
        /// Same hook pattern as CIIRatingValue. With no entity this reads null rather than 0.
        /// </summary>
        public string CIIRatingGrade
        {
            get { return Entity?.CIIRatingGrade; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);

                    if (!Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;

                        this.AddConditionalIsDirty();

                        OnCIIRatingGradeChanged();
                    }

                    RaisePropertyChanged(() => CIIRatingGrade);
                }
            }
        }
        partial void OnCIIRatingGradeChanging(ref string value);

        partial void OnCIIRatingGradeChanged();
        public string CIIRatingColor
        {
            get { return Entity?.CIIRatingColor; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);

                    if (!Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;

                        this.AddConditionalIsDirty();

                        OnCIIRatingColorChanged();
                    }

                    RaisePropertyChanged(() => CIIRatingColor);
                }
            }
        }
        partial void OnCIIRatingColorChanging(ref string value);

        partial void OnCIIRatingColorChanged();
        public decimal? CIIAttainedValue
        {
            // Returns 0, not null, when there is no entity.
            get { return Entity != null ? Entity.CIIAttainedValue : 0; }
            set
            {
                if (Entity != null)
                {
                    OnCIIAttainedValueChanging(ref value);

                    if (!Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;

                        this.AddConditionalIsDirty();

                        OnCIIAttainedValueChanged();
                    }

                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }
        partial void OnCIIAttainedValueChanging(ref decimal? value);

        partial void OnCIIAttainedValueChanged();
        /// <summary>
        /// Pass-through with Changing and Changed hooks. It reads null without an entity.
        /// </summary>
        public string PLKIDRecordType
        {
            get { return Entity?.PLKIDRecordType; }
            set
            {
                if (Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);

                    if (!Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;

                        this.AddConditionalIsDirty();

                        OnPLKIDRecordTypeChanged();
                    }

                    RaisePropertyChanged(() => PLKIDRecordType);
                }
            }
        }
        partial void OnPLKIDRecordTypeChanging(ref string value);

        partial void OnPLKIDRecordTypeChanged();
        /// <summary>
        /// Copied once into the OpenActions tile, labelled Pending Actions, whose arrow is
        /// IsPendingActionsOpened.
        /// </summary>
        public int PendingActionsCount
        {
            get { return Entity?.PendingActionsCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    // Unlike the earlier counts, this count goes through Changing and Changed
                    // hooks around the write.
                    OnPendingActionsCountChanging(ref value);

                    if (!Equals(Entity.PendingActionsCount, value))
                    {
                        Entity.PendingActionsCount = value;

                        this.AddConditionalIsDirty();

                        OnPendingActionsCountChanged();
                    }

                    RaisePropertyChanged(() => PendingActionsCount);
                }
            }
        }
        partial void OnPendingActionsCountChanging(ref int value);

        partial void OnPendingActionsCountChanged();
        /// <summary>
        /// Has no setter or backing field. The result is worked out again from the entity's list on
        /// every read.
        /// </summary>
        public bool IsThirdPartyVisible
        {
            // Visible only when at least one third-party accident classification has a positive
            // count. Rows that exist but are all zero keep the section hidden.
            get { return Entity != null && Entity.ThirdPartyAccidentList != null && Entity.ThirdPartyAccidentList.Any(x => x.TotalCount > 0); }
        }
        /// <summary>
        /// Same rule as third-party: at least one passenger classification must have a count above
        /// zero.
        /// </summary>
        public bool IsPassengerVisible
        {
            get { return Entity != null && Entity.PassengerAccidentList != null && Entity.PassengerAccidentList.Any(x => x.TotalCount > 0); }
        }
        #endregion

        #region  Data Elements
        /// <summary>
        /// Set by the owner to receive tile clicks. Cleanup clears it.
        /// </summary>
        public System.Action<LandingPageDetails> ActionCommandMethod;
        private int _maxValue;
        /// <summary>
        /// Created on first read and cached, so every binding shares one command until Cleanup
        /// drops the cache.
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand
        {
            get
            {
                return _showSeniorOfficerDetailCommand
                       ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail));
            }
        }

        /// <summary>
        /// Also created on first read and cached. Cleanup does not reset this one or the
        /// voyage-reporting command.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                return _viewVOIDetailsCommand
                       ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }

        /// <summary>
        /// Created on first read like the other two commands. Each run builds a fresh navigation
        /// parameter.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                return _navigateVoyageReportingCommand
                       ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }
        /// <summary>
        /// Axis step and the arrow-group flags. Each is exposed through a property whose setter
        /// raises a notification on every assignment.
        /// </summary>
        private int _majorStep;
        private bool _isIncidentTypeOpened;
        private bool _isAccidentTypeOpened;
        private bool _isThirdPartyTypeOpened;
        private bool _isPassengerTypeOpened;
        private bool _isClassificationsTypeOpened;
        private bool _isSecondClassificationTypeOpened;
        private bool _isOpenItemsOpened;
        private bool _isPendingActionsOpened;
        private bool _isStatisticsArrowOpened;
        private bool _isStatisticsSecondArrowOpened;
        /// <summary>
        /// Emptied and set back to null by Cleanup, so the next senior-officer command loads again.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;
        private string _vesselMasterName;
		private string _chiefEnggName;
        private Dictionary<string, object> _paramters;
        private bool _isSelected;
        private int _vesselAge;
        private bool _isChecked;
        private bool _isMedicalFatalityOpened;
        private bool _isIllnessOpened;
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;

        /// <summary>
        /// The five tile collections are created fresh in OnInitialised with this view model's
        /// NavigationContext, replacing any earlier instances.
        /// </summary>
        private SpecialisedObservableCollection<LandingPageDetails> _openIncidentLandingDetails;
        private SpecialisedObservableCollection<LandingPageDetails> _openAccidentLandingDetails;
        private SpecialisedObservableCollection<LandingPageDetails> _thirdPartyAccidentLandingDetails;
        private SpecialisedObservableCollection<LandingPageDetails> _passengerAccidentLandingDetails;
        /// <summary>
        /// Single tiles. OnInitialised assigns all of them except LTI and TRC, which depend on
        /// matching accident rows.
        /// </summary>
        private LandingPageDetails _safeConditionDetails;
        private LandingPageDetails _unsafeActDetails;
        private LandingPageDetails _unsafeConditionDetails;
        private LandingPageDetails _openItems;
        private LandingPageDetails _openActions;
        private LandingPageDetails _nearMissDetails;
        private LandingPageDetails _tRCDetails;
        private LandingPageDetails _ltiDetails;
        private LandingPageDetails _mexpHrsDetails;
        private LandingPageDetails _myReviewsObj;
        private LandingPageDetails _crewMedicalFatality;
        private SpecialisedObservableCollection<LandingPageDetails> _illnessClassifications;
        /// <summary>
        /// Command caches, filled on the first read of the matching command property.
        /// </summary>
        private RelayCommand _showSeniorOfficerDetailCommand;
        private RelayCommand _viewVOIDetailsCommand;
        private RelayCommand _navigateVoyageReportingCommand;

        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// Loads the onboard master and chief engineer names once. Later calls do nothing, because
        /// the result list is cached, including an empty list.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            // Only a null cache starts a load. The cache is still null while a load is awaiting,
            // so a second click during that time starts another load.
            if (_onBoardSeniorOfficer == null)
            {
                // Each AddIsBusy is paired with the RemoveIsBusy at the end when the load finishes
                // normally or is cancelled.
                this.AddIsBusy();

                // Any earlier in-flight load is cancelled before a new token is created, so only
                // the newest request can finish.
                this.ReleaseCurrentCancelationToken();

                var token = this.CreateCurrentCancelationToken();

                try
                {
                    // If the call returns null, the cache stays null and the next command tries
                    // again. A cancelled call also leaves the cache null.
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);

	                // An empty list skips the name lookups, so VesselMasterName and ChiefEnggName
	                // keep their earlier values while the empty list is still cached.
	                if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
	                {
		                // The name is the surname, a space, then the forename of the first officer
		                // with that rank. If there is no master, the result is a single space,
		                // since concatenating nulls gives empty strings.
		                VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.MASTER.GetKeyValue())
			                .Select(x => x.SurName).FirstOrDefault()
			                + " " + _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.MASTER.GetKeyValue())
				                .Select(x => x.ForeName).FirstOrDefault();

		                // Built the same way as the master's name. A missing chief engineer gives
		                // a single space.
		                ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.CHIEF_ENGINEER.GetKeyValue())
			                .Select(x => x.SurName).FirstOrDefault()
			                + " " + _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.CHIEF_ENGINEER.GetKeyValue())
				                .Select(x => x.ForeName).FirstOrDefault();
	                }
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }

                // Busy is released after a normal finish or a cancellation. Any other exception
                // escapes the async void method before this line runs.
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Every arrow property is assigned on each call, so a previously open group is closed when
        /// a different tile is passed in.
        /// </summary>
        public void SetArrowsPointers(LandingPageDetails details)
        {
            // Exactly one arrow group opens, chosen by the tile's Type, and only when that tile's
            // ArrowFlag is set. A null details closes every group.
            IsIncidentTypeOpened = details != null && details.Type != null && details.Type.Equals(HazoccType.OpenIncidents) && details.ArrowFlag;
            // Example: a NearMiss tile with ArrowFlag set leaves this and every other group false
            // except IsSecondClassificationTypeOpened. The same tile with ArrowFlag cleared closes
            // every group.
            IsAccidentTypeOpened = details != null && details.Type != null && details.Type.Equals(HazoccType.OpenAccidents) && details.ArrowFlag;
            // MExpHs and LTI share the first statistics arrow. TRC has its own second arrow.
            IsStatisticsArrowOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.MExpHs) || details.Type.Equals(HazoccType.LTI));
            IsStatisticsSecondArrowOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(HazoccType.TRC);
            // Safe and unsafe acts share one arrow. Near miss and unsafe conditions share the
            // second classification arrow.
            IsClassificationsTypeOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.UnSafetyActs) || details.Type.Equals(HazoccType.SafetyActs));
            IsSecondClassificationTypeOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.NearMiss) || details.Type.Equals(HazoccType.UnSafetyConditions));
            // A tile with a null Type opens the open-items, pending-actions, third-party and
            // passenger arrows at the same time. All other groups require a non-null Type.
            IsOpenItemsOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.OpenItems));
            IsPendingActionsOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.OpenActions));
            // Crew medical fatality and illness each have an arrow of their own. Unlike open items
            // and pending actions, they stay closed for a tile with a null Type.
            IsMedicalFatalityOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(HazoccType.CrewMedicalFatality);
            IsThirdPartyTypeOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.ThirdPartyAccidents));
            IsPassengerTypeOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.PassengerAccidents));
            IsIllnessOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(HazoccType.Illness);
        }
        /// <summary>
        /// Clears only the group-level arrow properties. Tile ArrowFlag values are left unchanged.
        /// </summary>
        private void CollapseAllArrowPointers()
        {
            // Each assignment raises its own change notification, even for a group that was
            // already closed.
            IsIncidentTypeOpened = false;
            IsAccidentTypeOpened = false;
            IsClassificationsTypeOpened = false;
            IsSecondClassificationTypeOpened = false;
            IsStatisticsArrowOpened = false;
            IsStatisticsSecondArrowOpened = false;
            IsOpenItemsOpened = false;
            IsPendingActionsOpened = false;
            IsMedicalFatalityOpened = false;
            IsPassengerTypeOpened = false;
            IsThirdPartyTypeOpened = false;
            IsIllnessOpened = false;
        }
        /// <summary>
        /// Closes every group and clears ArrowFlag on each tile. It relies on OnInitialised having
        /// set the single tiles: any of them still null throws here, except LTIDetails and TRCDetails,
        /// which are skipped when no matching accident row arrived.
        /// </summary>
        public void HideAllArrows()
        {
            CollapseAllArrowPointers();
            NearMissDetails.ArrowFlag = false;
            SafeConditionDetails.ArrowFlag = false;
            UnsafeConditionDetails.ArrowFlag = false;
            UnsafeActDetails.ArrowFlag = false;
            MexpHrsDetails.ArrowFlag = false;
            if (LTIDetails != null)
                LTIDetails.ArrowFlag = false;
            if (TRCDetails != null)
                TRCDetails.ArrowFlag = false;
            OpenItems.ArrowFlag = false;
            OpenActions.ArrowFlag = false;
            MyReviewsObj.ArrowFlag = false;
            CrewMedicalFatality.ArrowFlag = false;
            // Collections can be empty after initialisation, or null after Cleanup, so they are
            // checked before use.
            if (OpenAccidentLandingDetails != null && OpenAccidentLandingDetails.Any())
            {
                // ToList takes a snapshot so the flags are set on a copy of the sequence rather
                // than while enumerating the live collection.
                OpenAccidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            // The incident, third-party, passenger and illness collections follow the same
            // check-then-clear pattern as the accident collection.
            if (OpenIncidentLandingDetails != null && OpenIncidentLandingDetails.Any())
            {
                OpenIncidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            if (ThirdPartyAccidentLandingDetails != null && ThirdPartyAccidentLandingDetails.Any())
            {
                ThirdPartyAccidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            if (PassengerAccidentLandingDetails != null && PassengerAccidentLandingDetails.Any())
            {
                PassengerAccidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            if (IllnessClassifications != null && IllnessClassifications.Any())
            {
                IllnessClassifications.ToList().ForEach(y => y.ArrowFlag = false);
            }
        }
        /// <summary>
        /// Toggles one tile's arrow. A null tile is ignored.
        /// </summary>
        private void ChangeArrowFlag(LandingPageDetails details)
        {
            // Two calls on the same tile restore its original flag.
            if (details != null)
                details.ArrowFlag = !details.ArrowFlag;
        }
        /// <summary>
        /// Forwards a tile click to whoever set ActionCommandMethod. Nothing happens when no
        /// handler is set or after Cleanup has cleared it.
        /// </summary>
        private void RaiseActionCommandMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }
        /// <summary>
        /// Declared here and given its body just below in this class.
        /// </summary>
        partial void OnInitialised();
        /// <summary>
        /// Builds the clickable tiles from the entity's counts and lists. Every tile routes its
        /// click through ActionMethod, with the vessel parameters attached.
        /// </summary>
        partial void OnInitialised()
        {
            // Age is worked out once at initialisation. Changing VesselBuiltDate later does not
            // update VesselAge.
            this.VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            #region PopUps data entry
            // This single dictionary is shared by reference with almost every tile created below.
            // Changing it changes the parameters passed by all of them.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Add throws if the key already exists. If OnInitialised runs a second time on the
            // same instance with Paramters already filled, it fails here.
            Paramters.Add("VesselId", VesselId);
            // The values are copied when the dictionary is filled, so a later change to VesselId
            // or VesselName does not reach the tiles' parameters.
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // Each single tile copies the current count into ValueData once, and does not follow
            // later changes to the count property. CommandData is the ActionMethod method group,
            // so a click comes back through this view model.
            NearMissDetails = new LandingPageDetails()
            {
                ValueData = NearMissCount,
                CommandData = ActionMethod,
                Description = "Near Miss",
                ToolTip = "Near Miss",
                Type = HazoccType.NearMiss,
                ParametersData = Paramters
            };
            // Built from SafeActConditionCount with Type SafetyActs, which puts it under the
            // classifications arrow it shares with Unsafe Acts.
            SafeConditionDetails = new LandingPageDetails()
            {
                ValueData = SafeActConditionCount,
                CommandData = ActionMethod,
                Description = "Safe Acts",
                ToolTip = "Safe Acts",
                Type = HazoccType.SafetyActs,
                ParametersData = Paramters
            };
            UnsafeActDetails = new LandingPageDetails()
            {
                ValueData = UnsafeActCount,
                CommandData = ActionMethod,
                Type = HazoccType.UnSafetyActs,
                Description = "Unsafe Acts",
                ToolTip = "Unsafe Acts",
                ParametersData = Paramters
            };
            // Type UnSafetyConditions places this tile under the second classification arrow,
            // together with Near Miss.
            UnsafeConditionDetails = new LandingPageDetails()
            {
                ValueData = UnSafeCondtionCount,
                CommandData = ActionMethod,
                Type = HazoccType.UnSafetyConditions,
                Description = "Unsafe Conditions",
                ToolTip = "Unsafe Conditions",
                ParametersData = Paramters
            };
            OpenItems = new LandingPageDetails()
            {
                ValueData = OpenItemsCount,
                CommandData = ActionMethod,
                Type = HazoccType.OpenItems,
                Description = "Open Items",
                ToolTip = "Open Items",
                ParametersData = Paramters
            };
            // The count comes from PendingActionsCount, while the Type is OpenActions.
            // SetArrowsPointers maps that Type to IsPendingActionsOpened.
            OpenActions = new LandingPageDetails()
            {
                ValueData = PendingActionsCount,
                CommandData = ActionMethod,
                Type = HazoccType.OpenActions,
                Description = "Pending Actions",
                ToolTip = "Pending Actions",
                ParametersData = Paramters
            };
            // The tile shows the short label "Crew", and its tooltip carries the full name.
            CrewMedicalFatality = new LandingPageDetails()
            {
                ValueData = CrewFatalityMedicalCount,
                CommandData = ActionMethod,
                Description = "Crew",
                ToolTip = "Crew Medical Fatality",
                Type = HazoccType.CrewMedicalFatality,
                ParametersData = Paramters
            };
            // MExpHs is a decimal, so it goes into DecimalValue as a double instead of the integer
            // ValueData.
            MexpHrsDetails = new LandingPageDetails()
            {
                DecimalValue = Convert.ToDouble(MexpHrs),
                CommandData = ActionMethod,
                Description = "MExpHs",
                ToolTip = "MExpHs",
                Type = HazoccType.MExpHs,
                ParametersData = Paramters
            };
            // Every collection is recreated even when the entity has no rows for it. That way
            // bindings and HideAllArrows see an empty list rather than a stale one.
            OpenAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            // Only a non-empty list is walked. With no rows the collection stays empty, and
            // LTIDetails and TRCDetails are not assigned here.
            if (Entity != null && Entity.OpenAccidentDetails != null && Entity.OpenAccidentDetails.Any())
            {
                // Tiles are shown in the server's SortOrder, not in arrival order.
                foreach (var item in Entity.OpenAccidentDetails.OrderBy(x => x.SortOrder))
                {
                    // TotalCount goes through Convert.ToInt32, which throws OverflowException for
                    // a value outside the int range. The lists below use the same conversion.
                    LandingPageDetails details = new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = ActionMethod,
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        Id = item.ImcId,
                        ToolTip = item.Classification
                    };
                    // Accident rows with an ImcId become per-classification tiles. Rows without
                    // one are matched by short code to the LTI or TRC statistics tiles. Any other
                    // row without an ImcId is dropped.
                    if (!string.IsNullOrWhiteSpace(item.ImcId))
                    {
                        details.Type = HazoccType.OpenAccidents;
                        OpenAccidentLandingDetails.Add(details);
                    }
                    else
                    {
                        // The comparison ignores case and surrounding spaces. A row whose
                        // ClassificationShortCode is null throws here, because Trim is called on
                        // it directly.
                        if (item.ClassificationShortCode.Trim().ToLower() == EnumsHelper.GetKeyValue(HazoccType.LTI).Trim().ToLower())
                        {
                            details.Type = HazoccType.LTI;
                            // If several rows match LTI (or TRC), the last one in SortOrder wins.
                            // If none match, LTIDetails and TRCDetails keep their earlier value,
                            // which may be null.
                            LTIDetails = details;
                        }
                        else if (item.ClassificationShortCode.Trim().ToLower() == EnumsHelper.GetKeyValue(HazoccType.TRC).Trim().ToLower())
                        {
                            details.Type = HazoccType.TRC;
                            TRCDetails = details;
                        }
                    }
                }
            }

            // Incident tiles are labelled by severity and use SeverityId as Id. Every incident row
            // becomes an OpenIncidents tile, with no filtering.
            OpenIncidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            if (Entity != null && Entity.OpenIncidentDetails != null && Entity.OpenIncidentDetails.Any())
            {
                // OrderBy is a stable sort, so rows with equal SortOrder keep the order in which
                // they arrived.
                foreach (var item in Entity.OpenIncidentDetails.OrderBy(x => x.SortOrder))
                {
                    OpenIncidentLandingDetails.Add(new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = ActionMethod,
                        Type = HazoccType.OpenIncidents,
                        ParametersData = Paramters,
                        Description = item.Severity,
                        ToolTip = item.Severity,
                        Id = item.SeverityId
                    });
                }
            }
            // Third-party tiles take ClassificationIds as Id. Unlike accident rows, every row is
            // kept whether or not an id is present.
            ThirdPartyAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            if (Entity != null && Entity.ThirdPartyAccidentList != null && Entity.ThirdPartyAccidentList.Any())
            {
                foreach (var item in Entity.ThirdPartyAccidentList.OrderBy(x => x.SortOrder))
                {
                    ThirdPartyAccidentLandingDetails.Add(new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = ActionMethod,
                        Type = HazoccType.ThirdPartyAccidents,
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        ToolTip = item.Classification,
                        Id = item.ClassificationIds
                    });
                }
            }
            // Built the same way as the third-party tiles, but with Type PassengerAccidents.
            PassengerAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            if (Entity != null && Entity.PassengerAccidentList != null && Entity.PassengerAccidentList.Any())
            {
                foreach (var item in Entity.PassengerAccidentList.OrderBy(x => x.SortOrder))
                {
                    PassengerAccidentLandingDetails.Add(new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = ActionMethod,
                        Type = HazoccType.PassengerAccidents,
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        ToolTip = item.Classification,
                        Id = item.ClassificationIds
                    });
                }
            }
            // Illness tiles take their Id from ImcId like accident tiles, but every row is kept,
            // whether or not it has one.
            IllnessClassifications = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            if (Entity != null && Entity.IllnessClassificationDetail != null && Entity.IllnessClassificationDetail.Any())
            {
                foreach (var item in Entity.IllnessClassificationDetail.OrderBy(x => x.SortOrder))
                {
                    // Short code and classification are trimmed here, so a null value on an
                    // illness row throws during initialisation.
                    var details = new LandingPageDetails()
                    {
                        Type = HazoccType.Illness,
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = ActionMethod,
                        Description = item.ClassificationShortCode.Trim(),
                        Id = item.ImcId,
                        ToolTip = item.Classification.Trim(),
                    };
                    // Illness tiles get their own dictionary instead of the shared Paramters. This
                    // lets ReportId be added per tile without leaking into every other tile that
                    // shares Paramters.
                    details.ParametersData = new Dictionary<string, object>
                                             {
                                                 { "VesselId", VesselId},
                                                 {"VesselName",VesselName},
                                                 {"IsVesselClickedKey",true}
                                             };
                    // ReportId is added only when the row has a non-blank ReportTypeId. Consumers
                    // must treat the key as optional.
                    if (!string.IsNullOrWhiteSpace(item.ReportTypeId) && details.ParametersData != null)
                    {
                        // Each illness tile has its own fresh dictionary, so this Add cannot hit
                        // an existing ReportId key.
                        details.ParametersData.Add("ReportId", item.ReportTypeId);
                    }
                    IllnessClassifications.Add(details);
                }
            }
            // Office Reviews has no Type, so SetArrowsPointers treats it like the null-type case.
            // That opens the open-items, pending-actions, third-party and passenger arrows
            // together.
            MyReviewsObj = new LandingPageDetails()
            {
                Description = "Office Reviews",
                ToolTip = "Office Reviews",
                ValueData = MyReviewsCount,
                CommandData = ActionMethod,
                ParametersData = Paramters
            };

            #endregion
        }
        /// <summary>
        /// Sets the monthly chart's vertical axis: its maximum and the major step between
        /// gridlines. The step is at least 5, and the maximum is always four steps.
        /// </summary>
        public void SetGraphPlotting()
        {
            // Every call starts from the default 20-by-5 scale, so a later call with smaller peaks
            // shrinks the axis back.
            MajorStep = 5;
            MaxValue = 20;
            // Run the scan on a local copy so MaxValue is written at most twice and always ends on
            // a multiple of MajorStep.
            var tempMaxValue = MaxValue;
            // Each summary only replaces the running peak if it has a month above it. That keeps
            // the largest value across the safe, unsafe and near-miss series. A null summary or a
            // null month list is skipped.
            if (SafeSummary != null && SafeSummary.MonthTotal != null && SafeSummary.MonthTotal.Any(x => x.Count > tempMaxValue))
            {
                // Max scans the whole month list again to get this series' own peak, which is
                // known to be above the previous running peak.
                tempMaxValue = SafeSummary.MonthTotal.Max(x => x.Count);
            }
            if (UnSafeSummary != null && UnSafeSummary.MonthTotal != null && UnSafeSummary.MonthTotal.Any(x => x.Count > tempMaxValue))
            {
                tempMaxValue = UnSafeSummary.MonthTotal.Max(x => x.Count);
            }
            if (NearMissSummary != null && NearMissSummary.MonthTotal != null && NearMissSummary.MonthTotal.Any(x => x.Count > tempMaxValue))
            {
                tempMaxValue = NearMissSummary.MonthTotal.Max(x => x.Count);
            }
            // The default scale of 0 to 20 in steps of 5 is kept unless some month's count is
            // above 20. A peak of exactly 20 or less leaves the axis unchanged.
            if (tempMaxValue > MaxValue)
            {
                // This first write publishes the raw peak, and the rounded value set below
                // replaces it straight away.
                MaxValue = tempMaxValue;
                int rem;
                // Worked example: peak 23 divides by 4 to give 5 remainder 3, so the step becomes
                // 6 and the maximum 24. Peak 21 gives remainder 1, step 6, maximum 24. Peak 28
                // gives remainder 0, step 7, maximum 28. Because the peak is above 20 here, the
                // step is at least 6.
                Math.DivRem(tempMaxValue, 4, out rem);
                // Round the peak up to a multiple of 4 so the axis always has exactly four major
                // steps. Example: peak 23 gives remainder 3, step 5 (23 / 4 + 1), axis maximum 20;
                // peak 24 gives remainder 0, step 6, axis maximum 24.
                MajorStep = rem > 0 ? (tempMaxValue / 4) + 1 : tempMaxValue / 4;
                // Set the axis maximum from the rounded step rather than the raw peak, so the top
                // gridline lands on a step boundary. Peak 23 becomes a maximum of 24.
                MaxValue = MajorStep * 4;
            }
        }

        private void ViewVOIDetails()
        {
            // Only the vessel id is passed to the dialog.
            var param = new CommonViewNavigationParameter
            {
                VesselId = VesselId
            };

            // Opens the operational-index dialog for this vessel in the current navigation
            // context.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, param);
        }

        private void NavigateVoyageReport()
        {
            // The voyage list opens filtered to one month either side of the current local time,
            // with the vessel's id, name and built date as its preview. AddMonths keeps the day of
            // the month where it can and otherwise uses the target month's last day, so a 31st
            // becomes a 30th in a 30-day month.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter()
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview
                {
                    Id = VesselId,
                    Name = VesselName,
                    VesselBuiltDate = VesselBuiltDate,
                }
            });
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases the tiles, the officer cache and the incident and accident collections, then
        /// calls the base cleanup. After this the tiles are null, so HideAllArrows must not be
        /// called.
        /// </summary>
        public override void Cleanup()
        {
            // The cached command is dropped, so a later read of ShowSeniorOfficerDetailCommand
            // builds a new one.
            _showSeniorOfficerDetailCommand = null;
            // With the handler gone, ActionMethod still accepts tile clicks but forwards them
            // nowhere.
            ActionCommandMethod = null;

            // Each tile is cleaned up before its field is nulled. The null checks pass over LTI
            // and TRC when no matching row arrived, and over any field an earlier Cleanup already
            // released.
            if (_safeConditionDetails != null)
            {
                _safeConditionDetails.Cleanup();
                _safeConditionDetails = null;
            }

            if (_openItems != null)
            {
                _openItems.Cleanup();
                _openItems = null;
            }

            if (_unsafeConditionDetails != null)
            {
                _unsafeConditionDetails.Cleanup();
                _unsafeConditionDetails = null;
            }

            if (_ltiDetails != null)
            {
                _ltiDetails.Cleanup();
                _ltiDetails = null;
            }

            if (_tRCDetails != null)
            {
                _tRCDetails.Cleanup();
                _tRCDetails = null;
            }

            if (_unsafeActDetails != null)
            {
                _unsafeActDetails.Cleanup();
                _unsafeActDetails = null;
            }

            if (_nearMissDetails != null)
            {
                _nearMissDetails.Cleanup();
                _nearMissDetails = null;
            }

            if (_crewMedicalFatality != null)
            {
                _crewMedicalFatality.Cleanup();
                _crewMedicalFatality = null;
            }

            if (_mexpHrsDetails != null)
            {
                _mexpHrsDetails.Cleanup();
                _mexpHrsDetails = null;
            }

            if (_myReviewsObj != null)
            {
                _myReviewsObj.Cleanup();
                _myReviewsObj = null;
            }

            if (_onBoardSeniorOfficer != null)
            {
                // Clear empties the list object itself before the field lets go of it. With the
                // field null, the next senior-officer command loads again.
                _onBoardSeniorOfficer.Clear();
                _onBoardSeniorOfficer = null;
            }
            if (_openIncidentLandingDetails != null)
            {
                if (_openIncidentLandingDetails.Any())
                {
                    // Each tile is cleaned up before the collection is cleared. The snapshot
                    // avoids enumerating the collection while it is being changed.
                    _openIncidentLandingDetails.ToList().ForEach(item => item.Cleanup());
                }
                _openIncidentLandingDetails.Clear();

                _openIncidentLandingDetails = null;
            }

            if (_openAccidentLandingDetails != null)
            {
                if (_openAccidentLandingDetails.Any())
                {
                    _openAccidentLandingDetails.ToList().ForEach(item => item.Cleanup());
                }
                _openAccidentLandingDetails.Clear();


                _openAccidentLandingDetails = null;
            }

            // The base cleanup runs only after every tile and collection handled here has been
            // released.
            base.Cleanup();
        }

        #endregion


        /// <summary>
        /// Like the other plain properties below, this setter raises a notification on every
        /// assignment, even for the same value.
        /// </summary>
        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                RaisePropertyChanged(() => MaxValue);
            }
        }

        /// <summary>
        /// Set by SetGraphPlotting together with MaxValue, which that method leaves at four of
        /// these steps.
        /// </summary>
        public int MajorStep
        {
            get { return _majorStep; }
            set
            {
                _majorStep = value;
                RaisePropertyChanged(() => MajorStep);
            }
        }

        /// <summary>
        /// Written by SetArrowsPointers and CollapseAllArrowPointers. It is open only for an
        /// OpenIncidents tile whose flag is set.
        /// </summary>
        public bool IsIncidentTypeOpened
        {
            get { return _isIncidentTypeOpened; }
            set
            {
                _isIncidentTypeOpened = value;
                RaisePropertyChanged(() => IsIncidentTypeOpened);
            }
        }

        /// <summary>
        /// Open only for an OpenAccidents tile whose flag is set.
        /// </summary>
        public bool IsAccidentTypeOpened
        {
            get { return _isAccidentTypeOpened; }
            set
            {
                _isAccidentTypeOpened = value;
                RaisePropertyChanged(() => IsAccidentTypeOpened);
            }
        }

        /// <summary>
        /// Also opened by a tile with a null Type, such as the Office Reviews tile.
        /// </summary>
        public bool IsThirdPartyTypeOpened
        {
            get { return _isThirdPartyTypeOpened; }
            set
            {
                _isThirdPartyTypeOpened = value;
                RaisePropertyChanged(() => IsThirdPartyTypeOpened);
            }
        }

        /// <summary>
        /// Like the third-party arrow, this opens for its own Type and for a null-typed tile.
        /// </summary>
        public bool IsPassengerTypeOpened
        {
            get { return _isPassengerTypeOpened; }
            set
            {
                _isPassengerTypeOpened = value;
                RaisePropertyChanged(() => IsPassengerTypeOpened);
            }
        }

        /// <summary>
        /// Shared by the Safe Acts and Unsafe Acts tiles.
        /// </summary>
        public bool IsClassificationsTypeOpened
        {
            get { return _isClassificationsTypeOpened; }
            set
            {
                _isClassificationsTypeOpened = value;
                RaisePropertyChanged(() => IsClassificationsTypeOpened);
            }
        }

        /// <summary>
        /// Shared by the Near Miss and Unsafe Conditions tiles.
        /// </summary>
        public bool IsSecondClassificationTypeOpened
        {
            get { return _isSecondClassificationTypeOpened; }
            set
            {
                _isSecondClassificationTypeOpened = value;
                RaisePropertyChanged(() => IsSecondClassificationTypeOpened);
            }
        }

        /// <summary>
        /// Opens for an Open Items tile and for a null-typed tile.
        /// </summary>
        public bool IsOpenItemsOpened
        {
            get { return _isOpenItemsOpened; }
            set
            {
                _isOpenItemsOpened = value;
                RaisePropertyChanged(() => IsOpenItemsOpened);
            }
        }

        /// <summary>
        /// Opened by the OpenActions tile, labelled Pending Actions, and by a null-typed tile.
        /// </summary>
        public bool IsPendingActionsOpened
        {
            get { return _isPendingActionsOpened; }
            set
            {
                _isPendingActionsOpened = value;
                RaisePropertyChanged(() => IsPendingActionsOpened);
            }
        }

        /// <summary>
        /// Shared by the MExpHs and LTI tiles. The TRC tile uses IsStatisticsSecondArrowOpened
        /// instead.
        /// </summary>
        public bool IsStatisticsArrowOpened
        {
            get { return _isStatisticsArrowOpened; }
            set
            {
                _isStatisticsArrowOpened = value;
                RaisePropertyChanged(() => IsStatisticsArrowOpened);
            }
        }

        public bool IsStatisticsSecondArrowOpened
        {
            get { return _isStatisticsSecondArrowOpened; }
            set
            {
                _isStatisticsSecondArrowOpened = value;
                RaisePropertyChanged(() => IsStatisticsSecondArrowOpened);
            }
        }

        /// <summary>
        /// Stays null until ShowSeniorOfficerDetail loads a non-empty officer list.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        /// <summary>
        /// Filled by ShowSeniorOfficerDetail at the same time as VesselMasterName, for the chief
        /// engineer.
        /// </summary>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Replacing this dictionary does not change the tiles, which keep the dictionary they were
        /// given in OnInitialised.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        /// <summary>
        /// Set once in OnInitialised, from VesselBuiltDate through
        /// SharedFunctions.CalculateVesselAge.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// Opened only by the CrewMedicalFatality tile.
        /// </summary>
        public bool IsMedicalFatalityOpened
        {
            get { return _isMedicalFatalityOpened; }
            set
            {
                _isMedicalFatalityOpened = value;
                RaisePropertyChanged(() => IsMedicalFatalityOpened);
            }
        }

        /// <summary>
        /// Opened only by illness classification tiles.
        /// </summary>
        public bool IsIllnessOpened
        {
            get { return _isIllnessOpened; }
            set
            {
                _isIllnessOpened = value;
                RaisePropertyChanged(() => IsIllnessOpened);
            }
        }

        /// <summary>
        /// OnInitialised assigns a new collection through this setter, so bindings are told to
        /// switch to the fresh list.
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> OpenIncidentLandingDetails
        {
            get { return _openIncidentLandingDetails; }
            set
            {
                _openIncidentLandingDetails = value;
                RaisePropertyChanged(() => OpenIncidentLandingDetails);
            }
        }

        public SpecialisedObservableCollection<LandingPageDetails> OpenAccidentLandingDetails
        {
            get { return _openAccidentLandingDetails; }
            set
            {
                _openAccidentLandingDetails = value;
                RaisePropertyChanged(() => OpenAccidentLandingDetails);
            }
        }

        public SpecialisedObservableCollection<LandingPageDetails> ThirdPartyAccidentLandingDetails
        {
            get { return _thirdPartyAccidentLandingDetails; }
            set
            {
                _thirdPartyAccidentLandingDetails = value;
                RaisePropertyChanged(() => ThirdPartyAccidentLandingDetails);
            }
        }

        public SpecialisedObservableCollection<LandingPageDetails> PassengerAccidentLandingDetails
        {
            get { return _passengerAccidentLandingDetails; }
            set
            {
                _passengerAccidentLandingDetails = value;
                RaisePropertyChanged(() => PassengerAccidentLandingDetails);
            }
        }

        /// <summary>
        /// Null before OnInitialised and after Cleanup.
        /// </summary>
        public LandingPageDetails SafeConditionDetails
        {
            get { return _safeConditionDetails; }
            set
            {
                _safeConditionDetails = value;
                RaisePropertyChanged(() => SafeConditionDetails);
            }
        }

        public LandingPageDetails UnsafeActDetails
        {
            get { return _unsafeActDetails; }
            set
            {
                _unsafeActDetails = value;
                RaisePropertyChanged(() => UnsafeActDetails);
            }
        }

        public LandingPageDetails UnsafeConditionDetails
        {
            get { return _unsafeConditionDetails; }
            set
            {
                _unsafeConditionDetails = value;
                RaisePropertyChanged(() => UnsafeConditionDetails);
            }
        }

        public LandingPageDetails OpenItems
        {
            get { return _openItems; }
            set
            {
                _openItems = value;
                RaisePropertyChanged(() => OpenItems);
            }
        }

        public LandingPageDetails OpenActions
        {
            get { return _openActions; }
            set
            {
                _openActions = value;
                RaisePropertyChanged(() => OpenActions);
            }
        }

        public LandingPageDetails NearMissDetails
        {
            get { return _nearMissDetails; }
            set
            {
                _nearMissDetails = value;
                RaisePropertyChanged(() => NearMissDetails);
            }
        }

        /// <summary>
        /// Null unless an accident row without ImcId matched TRC's short code. HideAllArrows checks
        /// it for null for this reason.
        /// </summary>
        public LandingPageDetails TRCDetails
        {
            get { return _tRCDetails; }
            set
            {
                _tRCDetails = value;
                RaisePropertyChanged(() => TRCDetails);
            }
        }

        public LandingPageDetails MexpHrsDetails
        {
            get { return _mexpHrsDetails; }
            set
            {
                _mexpHrsDetails = value;
                RaisePropertyChanged(() => MexpHrsDetails);
            }
        }

        public LandingPageDetails MyReviewsObj
        {
            get { return _myReviewsObj; }
            set
            {
                _myReviewsObj = value;
                RaisePropertyChanged(() => MyReviewsObj);
            }
        }

        public LandingPageDetails CrewMedicalFatality
        {
            get { return _crewMedicalFatality; }
            set
            {
                _crewMedicalFatality = value;
                RaisePropertyChanged(() => CrewMedicalFatality);
            }
        }

        public SpecialisedObservableCollection<LandingPageDetails> IllnessClassifications
        {
            get { return _illnessClassifications; }
            set
            {
                _illnessClassifications = value;
                RaisePropertyChanged(() => IllnessClassifications);
            }
        }

        /// <summary>
        /// Same rule as TRCDetails, for a row matching LTI's short code.
        /// </summary>
        public LandingPageDetails LTIDetails
        {
            get { return _ltiDetails; }
            set
            {
                _ltiDetails = value;
                RaisePropertyChanged(() => LTIDetails);
            }
        }

        /// <summary>
        /// Every tile routes its click here; it goes on to the owner's handler.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // The tile itself is passed on, so the handler can read its Type, Id and
            // ParametersData.
            RaiseActionCommandMethod(details);
        }
    }
}
