/*
 * Wraps a CrewPoolPlanningResult entity as a bindable view model for one planning row that pairs
 * an onboard crew member with a reliever on a berth. Most properties read straight from Entity
 * and, when set, write back to it, call AddConditionalIsDirty if the value changed, and raise a
 * change notification. Both constructors then run OnInitialised, which reads those entity values
 * once and fills a second group of display-only properties held in private fields: names, status
 * codes and descriptions, icons, colours, TBA slot text and lock flags. These display values are
 * not recomputed when an entity-backed property is set later. Only SetStatusShortCode and
 * SetPlanningSearchTypeBackground are public, so only their part can be refreshed by calling them
 * again.
 */
#region namespace

using System;

using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.ContextMenu;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
#endregion namespace

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPoolPlanningResultViewModel : BaseEntityWrapper<CrewPoolPlanningResult>, IContextMenuTarget
    {
        /// <summary>
        /// Backing fields for the display-only properties further down. They live on the view
        /// model, not on Entity. Their setters only store and notify, so changing them never calls
        /// AddConditionalIsDirty. Most are assigned once, by OnInitialised or one of its helper
        /// methods.
        /// </summary>
        private string _planningRestrictedStatusDescription;
        private string _crewFullName;
        private string _relieverCrewFullName;
        private string _contractDuration;
        private string _relieverPlanningStatusDescription;
        private string _relieverPlanningStatusShortCode;
        private string _requirementStatus;
        private string _crewPlanningStatusDescription;
        private string _crewPlanningStatusShortCode;
        private string _bertType;
        private string _berthTypeDescription;
        /// <summary>
        /// Assigned only for the InOffice and Internet search types, so for Onboard or an unmatched
        /// type it keeps whatever value it already holds.
        /// </summary>
        private KPI _planningSearchTypeBackground;
        private string _planningSearchTypeShortCode;
        private string _planningSearchTypeDescription;
        /// <summary>
        /// Stays false until SetPlanningSearchTypeBackground finds a PlanningSearchType value, even
        /// one that matches none of the three known types.
        /// </summary>
        private bool _isPlanningSearchTypeShortCodeVisible;
        /// <summary>
        /// Null when the entity has no OnBoardSignOff; otherwise the signed whole-day count from
        /// today to that date.
        /// </summary>
        private int? _daysLeft;
        private KPI _daysForegroundColor;
        private bool _isTBARecord;
        /// <summary>
        /// Filled only when the reliever planning status is ToBeAvailable; otherwise it stays null.
        /// </summary>
        private string _tbaSlotName;
        private bool _isOnboardTBA;
        private string _onboardTBASlotName;
        private string _overlapBerthType;
        private string _overlapBerthTypeDescription;
        /// <summary>
        /// OnInitialised only ever sets this to true, and only when IsOverLappedRecord is true;
        /// every other row keeps false.
        /// </summary>
        private bool _isOverLapRecord;
        private int _serialNumber;
        private string _relieverLineupDetailsDesc;
        /// <summary>
        /// Stays null when LOIStatus matches none of the four statuses handled in
        /// SetResponseStatusDescription.
        /// </summary>
        private string _responseStatusDescription;
        /// <summary>
        /// Null when EmploymentType matches none of the three employment types handled in
        /// SetEmploymentInfo.
        /// </summary>
        private string _employementIcon;
        private KPI _employmentIconColor;
        private string _employementIconDescription;
        private string _notToBeReEmployedIcon;
        /// <summary>
        /// Computed once from CrewActiveStatusId. OnboardCrewStatus reads it to choose between the
        /// berth type description and the planning status description.
        /// </summary>
        private bool _isCurrentOnboard;
        private string _relieverContract;
        private string _onboardCrewEmployementIcon;
        private string _relieverEmployementIcon;
        private KPI _onboardCrewEmploymentIconColor;
        private KPI _relieverEmploymentIconColor;
        private string _onboardCrewEmployementIconDescription;
        private string _relieverEmployementIconDescription;

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Crew Id.
        /// </summary>
        public string CrewId
        {
            // The null-conditional read makes the getter return null when no entity is wrapped, so
            // bindings can read it safely before an entity exists.
            get { return this.Entity?.CrewId; }
            set
            {
                // When there is no entity the setter does nothing: the value is dropped and no
                // notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares by value and treats two nulls as equal, so assigning
                    // the same id again does not reach AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        // OnInitialised reads CrewId to decide whether BerthType is filled, and
                        // OnboardCrewStatus and SetLockVisiblility test it for blank. Assigning it
                        // later updates the entity but does not rerun OnInitialised or
                        // SetLockVisiblility.
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised on every assignment while an entity exists, even when the value was
                    // unchanged, so the bound view re-reads it either way.
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Crew ForeName.
        /// </summary>
        public string CrewForeName
        {
            // Read with CrewSurName in OnInitialised to build CrewFullName. A later assignment
            // changes the entity but leaves CrewFullName as it was.
            get { return this.Entity?.CrewForeName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewForeName, value))
                    {
                        this.Entity.CrewForeName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewForeName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Crew SurName.
        /// </summary>
        public string CrewSurName
        {
            // CrewFullName needs both names to be non-blank. A surname S with a whitespace-only
            // forename gives an empty string, not "S, ".
            get { return this.Entity?.CrewSurName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewSurName, value))
                    {
                        this.Entity.CrewSurName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewSurName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Crew PersonalRank.
        /// </summary>
        public string CrewPersonalRank
        {
            // OnInitialised does not read this, so it feeds no derived display value; it is a
            // straight pass-through to the entity.
            get { return this.Entity?.CrewPersonalRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPersonalRank, value))
                    {
                        this.Entity.CrewPersonalRank = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewPersonalRank);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Personal CompanyNumber.
        /// </summary>
        public string PersonalCompanyNumber
        {
            // A plain string pass-through; a change from null to an empty string counts as a
            // change, because object.Equals treats them as different.
            get { return this.Entity?.PersonalCompanyNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PersonalCompanyNumber, value))
                    {
                        this.Entity.PersonalCompanyNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Crew Pool Description.
        /// </summary>
        public string CrewPoolDescription
        {
            get { return this.Entity?.CrewPoolDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPoolDescription, value))
                    {
                        this.Entity.CrewPoolDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewPoolDescription);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Crew Pool ManagerDisplayName.
        /// </summary>
        public string CrewPoolManagerDisplayName
        {
            get { return this.Entity?.CrewPoolManagerDisplayName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPoolManagerDisplayName, value))
                    {
                        this.Entity.CrewPoolManagerDisplayName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewPoolManagerDisplayName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PlanningRestrictedStatusId.
        /// </summary>
        public int? PlanningRestrictedStatusId
        {
            // Read once in OnInitialised. Null selects the ActiveSetRule description; a number is
            // turned into text (3 becomes "3") and looked up as a key of
            // VesselConfigurationRuleType. A later assignment does not refresh
            // PlanningRestrictedStatusDescription.
            get { return this.Entity?.PlanningRestrictedStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are nullable ints boxed for object.Equals: null to null is no
                    // change, while 0 to null is a change and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.PlanningRestrictedStatusId, value))
                    {
                        this.Entity.PlanningRestrictedStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlanningRestrictedStatusId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult LastVesselName.
        /// </summary>
        public string LastVesselName
        {
            get { return this.Entity?.LastVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastVesselName, value))
                    {
                        this.Entity.LastVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastVesselName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult LastVesselType.
        /// </summary>
        public string LastVesselType
        {
            get { return this.Entity?.LastVesselType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastVesselType, value))
                    {
                        this.Entity.LastVesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastVesselType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RankExperience.
        /// </summary>
        public int? RankExperience
        {
            // Nullable like PlanningRestrictedStatusId, so an unknown experience stays null rather
            // than 0 and the view can tell the two apart.
            get { return this.Entity?.RankExperience; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankExperience, value))
                    {
                        this.Entity.RankExperience = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankExperience);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult AvailableFrom.
        /// </summary>
        public DateTime? AvailableFrom
        {
            // DateTime equality compares ticks only, so assigning the same instant with a
            // different DateTimeKind counts as unchanged and does not call AddConditionalIsDirty.
            get { return this.Entity?.AvailableFrom; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AvailableFrom, value))
                    {
                        this.Entity.AvailableFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AvailableFrom);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BudgetedRank.
        /// </summary>
        public string BudgetedRank
        {
            get { return this.Entity?.BudgetedRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetedRank, value))
                    {
                        this.Entity.BudgetedRank = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetedRank);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PlannedVesselName.
        /// </summary>
        public string PlannedVesselName
        {
            // OnInitialised does not read this; it only passes through to the entity for display.
            get { return this.Entity?.PlannedVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlannedVesselName, value))
                    {
                        this.Entity.PlannedVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlannedVesselName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PlannedVesselType.
        /// </summary>
        public string PlannedVesselType
        {
            get { return this.Entity?.PlannedVesselType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlannedVesselType, value))
                    {
                        this.Entity.PlannedVesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlannedVesselType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PlanToJoin.
        /// </summary>
        public DateTime? PlanToJoin
        {
            // When the reliever status is ToBeAvailable, OnInitialised formats this as the start
            // date inside TBASlotName; a null value leaves that part of the text empty.
            get { return this.Entity?.PlanToJoin; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanToJoin, value))
                    {
                        this.Entity.PlanToJoin = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlanToJoin);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardServiceId.
        /// </summary>
        public string OnBoardServiceId
        {
            // A pass-through id that OnInitialised does not use; only its own notification fires
            // when it is set.
            get { return this.Entity?.OnBoardServiceId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardServiceId, value))
                    {
                        this.Entity.OnBoardServiceId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardServiceId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ReliverServiceId.
        /// </summary>
        public string ReliverServiceId
        {
            get { return this.Entity?.ReliverServiceId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliverServiceId, value))
                    {
                        this.Entity.ReliverServiceId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReliverServiceId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverCrewId.
        /// </summary>
        public string RelieverCrewId
        {
            // SetLockVisiblility tests this for blank. An empty reliever id hides the reliever
            // lock for a TPA user, whatever IsRelieverTPA says.
            get { return this.Entity?.RelieverCrewId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverCrewId, value))
                    {
                        this.Entity.RelieverCrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverCrewId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ReliverCrewForeName.
        /// </summary>
        public string ReliverCrewForeName
        {
            // Read with ReliverCrewSurName to build RelieverCrewFullName using the same
            // both-names-required rule as CrewFullName.
            get { return this.Entity?.ReliverCrewForeName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliverCrewForeName, value))
                    {
                        this.Entity.ReliverCrewForeName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReliverCrewForeName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ReliverCrewSurName.
        /// </summary>
        public string ReliverCrewSurName
        {
            // A blank reliever surname makes RelieverCrewFullName an empty string even when a
            // forename exists.
            get { return this.Entity?.ReliverCrewSurName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliverCrewSurName, value))
                    {
                        this.Entity.ReliverCrewSurName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReliverCrewSurName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ReliverNationalityId.
        /// </summary>
        public string ReliverNationalityId
        {
            get { return this.Entity?.ReliverNationalityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliverNationalityId, value))
                    {
                        this.Entity.ReliverNationalityId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReliverNationalityId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ReliverPlanningStatus.
        /// </summary>
        public string ReliverPlanningStatus
        {
            // A key value. SetStatusShortCode compares it against CrewPlanningStatus key values,
            // and OnInitialised compares it with ToBeAvailable to set IsTBARecord. A later
            // assignment reruns neither; calling the public SetStatusShortCode refreshes only the
            // short code and description.
            get { return this.Entity?.ReliverPlanningStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliverPlanningStatus, value))
                    {
                        this.Entity.ReliverPlanningStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReliverPlanningStatus);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ReliverPlanningStatusUpdateOnDate.
        /// </summary>
        public DateTime? ReliverPlanningStatusUpdateOnDate
        {
            // A nullable date with the same tick-only equality as the other DateTime? properties.
            // It takes no part in the derived values.
            get { return this.Entity?.ReliverPlanningStatusUpdateOnDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliverPlanningStatusUpdateOnDate, value))
                    {
                        this.Entity.ReliverPlanningStatusUpdateOnDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReliverPlanningStatusUpdateOnDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardSignOn.
        /// </summary>
        public DateTime? OnBoardSignOn
        {
            // When the onboard crew planning status is ToBeAvailable, this date becomes the start
            // of OnboardTBASlotName.
            get { return this.Entity?.OnBoardSignOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardSignOn, value))
                    {
                        this.Entity.OnBoardSignOn = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardSignOn);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardSignOff.
        /// </summary>
        public DateTime? OnBoardSignOff
        {
            // Drives DaysLeft and its colour, and when the onboard status is ToBeAvailable it ends
            // OnboardTBASlotName. Assigning it later does not recompute either.
            get { return this.Entity?.OnBoardSignOff; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardSignOff, value))
                    {
                        this.Entity.OnBoardSignOff = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardSignOff);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardNationalityId.
        /// </summary>
        public string OnBoardNationalityId
        {
            get { return this.Entity?.OnBoardNationalityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardNationalityId, value))
                    {
                        this.Entity.OnBoardNationalityId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardNationalityId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult DepartmentName.
        /// </summary>
        public string DepartmentName
        {
            get { return this.Entity?.DepartmentName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BerthId.
        /// </summary>
        public string BerthId
        {
            // A straight pass-through; BerthType is derived from BerthStatusId, not from this id.
            get { return this.Entity?.BerthId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BerthId, value))
                    {
                        this.Entity.BerthId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RankSequenceNumber.
        /// </summary>
        public string RankSequenceNumber
        {
            // A text rank sequence kept alongside the long? RankSeqNumber. The two are independent
            // entity fields and neither setter updates the other.
            get { return this.Entity?.RankSequenceNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankSequenceNumber, value))
                    {
                        this.Entity.RankSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult MobilisationCell.
        /// </summary>
        public string MobilisationCell
        {
            get { return this.Entity?.MobilisationCell; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MobilisationCell, value))
                    {
                        this.Entity.MobilisationCell = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MobilisationCell);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult VesselGenTypeExperience.
        /// </summary>
        public int? VesselGenTypeExperience
        {
            // Nullable experience figure passed through unchanged; OnInitialised does no
            // calculation on it.
            get { return this.Entity?.VesselGenTypeExperience; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselGenTypeExperience, value))
                    {
                        this.Entity.VesselGenTypeExperience = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselGenTypeExperience);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult EvraToExperience.
        /// </summary>
        public int? EvraToExperience
        {
            get { return this.Entity?.EvraToExperience; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EvraToExperience, value))
                    {
                        this.Entity.EvraToExperience = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EvraToExperience);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult LastVessel.
        /// </summary>
        public string LastVessel
        {
            get { return this.Entity?.LastVessel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastVessel, value))
                    {
                        this.Entity.LastVessel = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastVessel);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardServiceNotes.
        /// </summary>
        public string OnBoardServiceNotes
        {
            get { return this.Entity?.OnBoardServiceNotes; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardServiceNotes, value))
                    {
                        this.Entity.OnBoardServiceNotes = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardServiceNotes);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverServiceNotes.
        /// </summary>
        public string RelieverServiceNotes
        {
            get { return this.Entity?.RelieverServiceNotes; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverServiceNotes, value))
                    {
                        this.Entity.RelieverServiceNotes = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverServiceNotes);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ContractLength.
        /// </summary>
        public int ContractLength
        {
            // The coalesce returns 0 when there is no entity. OnInitialised treats 0 like any
            // non-positive length and sets ContractDuration to null.
            get { return this.Entity?.ContractLength ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractLength, value))
                    {
                        this.Entity.ContractLength = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ContractUnit.
        /// </summary>
        public string ContractUnit
        {
            // Appended after a space to ContractLength: length 6 with unit "Months" gives "6
            // Months", while a null unit gives "6 " because string concatenation treats null as
            // empty.
            get { return this.Entity?.ContractUnit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractUnit, value))
                    {
                        this.Entity.ContractUnit = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ContractUnit);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CategoryDescription.
        /// </summary>
        public string CategoryDescription
        {
            get { return this.Entity?.CategoryDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CategoryDescription, value))
                    {
                        this.Entity.CategoryDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CategoryDescription);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewStatus.
        /// </summary>
        public string CrewStatus
        {
            // This string property shares its name with the CrewStatus enumeration. That is why
            // the code refers to the enumeration by its full namespace: the short name inside this
            // class resolves to this property.
            get { return this.Entity?.CrewStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewStatus, value))
                    {
                        this.Entity.CrewStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewStatus);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverEstReadinessDate.
        /// </summary>
        public DateTime? RelieverEstReadinessDate
        {
            get { return this.Entity?.RelieverEstReadinessDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverEstReadinessDate, value))
                    {
                        this.Entity.RelieverEstReadinessDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverEstReadinessDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverCrewCoorinatorName.
        /// </summary>
        public string RelieverCrewCoorinatorName
        {
            get { return this.Entity?.RelieverCrewCoorinatorName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverCrewCoorinatorName, value))
                    {
                        this.Entity.RelieverCrewCoorinatorName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverCrewCoorinatorName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverLineupId.
        /// </summary>
        public string RelieverLineupId
        {
            get { return this.Entity?.RelieverLineupId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverLineupId, value))
                    {
                        this.Entity.RelieverLineupId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverLineupId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverLineupName.
        /// </summary>
        public string RelieverLineupName
        {
            get { return this.Entity?.RelieverLineupName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverLineupName, value))
                    {
                        this.Entity.RelieverLineupName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverLineupName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewRequirementId.
        /// </summary>
        public string CrewRequirementId
        {
            // A pass-through id; RequirementStatus is derived from CrewRequirementStatus, not from
            // this value.
            get { return this.Entity?.CrewRequirementId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRequirementId, value))
                    {
                        this.Entity.CrewRequirementId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewRequirementId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewRequirementStatus.
        /// </summary>
        public int? CrewRequirementStatus
        {
            // OnInitialised turns this into text and compares it with three RecruitmentStatus key
            // values to fill RequirementStatus. A null status becomes empty text and maps to null
            // unless a key happens to match it.
            get { return this.Entity?.CrewRequirementStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRequirementStatus, value))
                    {
                        this.Entity.CrewRequirementStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewRequirementStatus);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsRequirementCritical.
        /// </summary>
        public bool IsRequirementCritical
        {
            // Coalesces to default, which is false for bool, so a view model without an entity
            // reports the requirement as not critical.
            get { return this.Entity?.IsRequirementCritical ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRequirementCritical, value))
                    {
                        this.Entity.IsRequirementCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRequirementCritical);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsEstimated.
        /// </summary>
        public bool IsEstimated
        {
            get { return this.Entity?.IsEstimated ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsEstimated, value))
                    {
                        this.Entity.IsEstimated = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsEstimated);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewPlanningStatusId.
        /// </summary>
        public string CrewPlanningStatusId
        {
            // A key value. SetStatusShortCode maps it to CrewPlanningStatusShortCode and
            // CrewPlanningStatusDescription, and OnInitialised compares it with ToBeAvailable to
            // set IsOnboardTBA.
            get { return this.Entity?.CrewPlanningStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPlanningStatusId, value))
                    {
                        this.Entity.CrewPlanningStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewPlanningStatusId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewActiveStatusId.
        /// </summary>
        public int CrewActiveStatusId
        {
            // Reads 0 when there is no entity. OnInitialised sets IsCurrentOnboard only when this
            // equals 1, so 0 or any other value gives false.
            get { return this.Entity?.CrewActiveStatusId ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewActiveStatusId, value))
                    {
                        this.Entity.CrewActiveStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewActiveStatusId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BerthStatusId.
        /// </summary>
        public string BerthStatusId
        {
            // OnInitialised copies this into BerthType when CrewId is present and resolves it
            // against the CrewStatus enumeration for BerthTypeDescription.
            get { return this.Entity?.BerthStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BerthStatusId, value))
                    {
                        this.Entity.BerthStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthStatusId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsRelieverNotRequired.
        /// </summary>
        public bool IsRelieverNotRequired
        {
            // Coalesces to false without an entity, like the other non-nullable bool wrappers.
            get { return this.Entity?.IsRelieverNotRequired ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRelieverNotRequired, value))
                    {
                        this.Entity.IsRelieverNotRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRelieverNotRequired);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PlanningSearchType.
        /// </summary>
        public int? PlanningSearchType
        {
            // SetPlanningSearchTypeBackground reads Entity.PlanningSearchType directly rather than
            // this property; both give the same value while an entity exists. As with CrewStatus,
            // the enumeration of the same name has to be written with its full namespace inside
            // this class.
            get { return this.Entity?.PlanningSearchType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningSearchType, value))
                    {
                        this.Entity.PlanningSearchType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlanningSearchType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverEndDate.
        /// </summary>
        public DateTime? RelieverEndDate
        {
            // The end date of TBASlotName when the reliever is ToBeAvailable. If it is null, the
            // text ends with " - ) ".
            get { return this.Entity?.RelieverEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverEndDate, value))
                    {
                        this.Entity.RelieverEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverEndDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RankSeqNumber.
        /// </summary>
        public long? RankSeqNumber
        {
            // A nullable long compared through object.Equals: equal numbers count as unchanged,
            // and null to a number counts as a change.
            get { return this.Entity?.RankSeqNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankSeqNumber, value))
                    {
                        this.Entity.RankSeqNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankSeqNumber);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult VesselType.
        /// </summary>
        public string VesselType
        {
            get { return this.Entity?.VesselType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult VesselTypeDescription.
        /// </summary>
        public string VesselTypeDescription
        {
            get { return this.Entity?.VesselTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselTypeDescription, value))
                    {
                        this.Entity.VesselTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselTypeDescription);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardVesselId.
        /// </summary>
        public string OnBoardVesselId
        {
            get { return this.Entity?.OnBoardVesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardVesselId, value))
                    {
                        this.Entity.OnBoardVesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardVesselId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverLineupPort.
        /// </summary>
        public string RelieverLineupPort
        {
            // Used in RelieverLineupDetailsDesc only when RelieverLineupId is not blank; a blank
            // port leaves out the " - port" suffix.
            get { return this.Entity?.RelieverLineupPort; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverLineupPort, value))
                    {
                        this.Entity.RelieverLineupPort = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverLineupPort);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverLineupArrivaDate.
        /// </summary>
        public DateTime? RelieverLineupArrivaDate
        {
            // The first part of RelieverLineupDetailsDesc, formatted with
            // Constants.ApplicationDateFormat; a null date leaves only the port text.
            get { return this.Entity?.RelieverLineupArrivaDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverLineupArrivaDate, value))
                    {
                        this.Entity.RelieverLineupArrivaDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverLineupArrivaDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult LOIStatus.
        /// </summary>
        public string LOIStatus
        {
            // Compared with four CrewLOIStatus key values in SetResponseStatusDescription. Any
            // other value, null included, leaves ResponseStatusDescription null.
            get { return this.Entity?.LOIStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LOIStatus, value))
                    {
                        this.Entity.LOIStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LOIStatus);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult AssignmentNotificationId.
        /// </summary>
        public string AssignmentNotificationId
        {
            get { return this.Entity?.AssignmentNotificationId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AssignmentNotificationId, value))
                    {
                        this.Entity.AssignmentNotificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AssignmentNotificationId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsNANProcessRequired.
        /// </summary>
        public bool? IsNANProcessRequired
        {
            // Tri-state value: null, true and false are all distinct, so changing null to false
            // counts as a change and calls AddConditionalIsDirty.
            get { return this.Entity?.IsNANProcessRequired; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNANProcessRequired, value))
                    {
                        this.Entity.IsNANProcessRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsNANProcessRequired);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsRestrictNAN.
        /// </summary>
        public bool? IsRestrictNAN
        {
            get { return this.Entity?.IsRestrictNAN; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRestrictNAN, value))
                    {
                        this.Entity.IsRestrictNAN = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRestrictNAN);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CMP CellDesc.
        /// </summary>
        public string CmpCellDesc
        {
            get { return this.Entity?.CmpCellDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpCellDesc, value))
                    {
                        this.Entity.CmpCellDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CmpCellDesc);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult Fleet Desc.
        /// </summary>
        public string FleetDesc
        {
            get { return this.Entity?.FleetDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FleetDesc, value))
                    {
                        this.Entity.FleetDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FleetDesc);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsBerthExpired.
        /// </summary>
        public bool IsBerthExpired
        {
            // Without an entity the getter returns false; OnInitialised does not read this flag.
            get { return this.Entity?.IsBerthExpired ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsBerthExpired, value))
                    {
                        this.Entity.IsBerthExpired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsBerthExpired);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult HasVesselEditPermission.
        /// </summary>
        public bool HasVesselEditPermission
        {
            get { return this.Entity?.HasVesselEditPermission ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasVesselEditPermission, value))
                    {
                        this.Entity.HasVesselEditPermission = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.HasVesselEditPermission);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BudgetedRankDescription.
        /// </summary>
        public string BudgetedRankDescription
        {
            get { return this.Entity?.BudgetedRankDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetedRankDescription, value))
                    {
                        this.Entity.BudgetedRankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetedRankDescription);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BudgetedRankId.
        /// </summary>
        public string BudgetedRankId
        {
            get { return this.Entity?.BudgetedRankId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetedRankId, value))
                    {
                        this.Entity.BudgetedRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetedRankId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsOnboardCrewTPA.
        /// </summary>
        public bool IsOnboardCrewTPA
        {
            // For a TPA user with a non-blank CrewId, true hides the onboard crew lock; it has no
            // effect when the user is not TPA.
            get { return this.Entity?.IsOnboardCrewTPA ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOnboardCrewTPA, value))
                    {
                        this.Entity.IsOnboardCrewTPA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOnboardCrewTPA);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsOnboardCrewTPACrew.
        /// </summary>
        public bool IsOnboardCrewTPACrew
        {
            get { return this.Entity?.IsOnboardCrewTPACrew ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOnboardCrewTPACrew, value))
                    {
                        this.Entity.IsOnboardCrewTPACrew = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOnboardCrewTPACrew);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsRelieverTPA.
        /// </summary>
        public bool IsRelieverTPA
        {
            // For a TPA user this hides the reliever lock, but only when RelieverCrewId is present
            // and BerthPlannedCount is at most 1; otherwise the earlier branch already hid it.
            get { return this.Entity?.IsRelieverTPA ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRelieverTPA, value))
                    {
                        this.Entity.IsRelieverTPA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRelieverTPA);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsRelieverCrewTPACrew.
        /// </summary>
        public bool IsRelieverCrewTPACrew
        {
            get { return this.Entity?.IsRelieverCrewTPACrew ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRelieverCrewTPACrew, value))
                    {
                        this.Entity.IsRelieverCrewTPACrew = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRelieverCrewTPACrew);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewWagesContractId.
        /// </summary>
        public string CrewWagesContractId
        {
            get { return this.Entity?.CrewWagesContractId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewWagesContractId, value))
                    {
                        this.Entity.CrewWagesContractId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewWagesContractId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult CrewContractDetailId.
        /// </summary>
        public string CrewContractDetailId
        {
            get { return this.Entity?.CrewContractDetailId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewContractDetailId, value))
                    {
                        this.Entity.CrewContractDetailId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewContractDetailId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the WageScaleRequiredType.
        /// </summary>
        public int? WageScaleRequiredType
        {
            get { return this.Entity?.WageScaleRequiredType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WageScaleRequiredType, value))
                    {
                        this.Entity.WageScaleRequiredType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WageScaleRequiredType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the IsWageScaleSettingRequired.
        /// </summary>
        public bool? IsWageScaleSettingRequired
        {
            get { return this.Entity?.IsWageScaleSettingRequired; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsWageScaleSettingRequired, value))
                    {
                        this.Entity.IsWageScaleSettingRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsWageScaleSettingRequired);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsUserTPA.
        /// </summary>
        public bool IsUserTPA
        {
            // The top-level switch in SetLockVisiblility: when false, both lock flags are forced
            // to false whatever the other TPA flags say.
            get { return this.Entity?.IsUserTPA ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsUserTPA, value))
                    {
                        this.Entity.IsUserTPA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsUserTPA);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult HasAccessForPlanOnBerth.
        /// </summary>
        public bool HasAccessForPlanOnBerth
        {
            get { return this.Entity?.HasAccessForPlanOnBerth ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasAccessForPlanOnBerth, value))
                    {
                        this.Entity.HasAccessForPlanOnBerth = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.HasAccessForPlanOnBerth);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BerthPlannedCount.
        /// </summary>
        public int BerthPlannedCount
        {
            // Coalesces to 0 without an entity. SetLockVisiblility hides the reliever lock for a
            // TPA user whenever this exceeds 1; for example a count of 2 hides it even when the
            // reliever is not TPA.
            get { return this.Entity?.BerthPlannedCount ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BerthPlannedCount, value))
                    {
                        this.Entity.BerthPlannedCount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthPlannedCount);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsFowardPlanningApplicable.
        /// </summary>
        public bool IsFowardPlanningApplicable
        {
            get { return this.Entity?.IsFowardPlanningApplicable ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsFowardPlanningApplicable, value))
                    {
                        this.Entity.IsFowardPlanningApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsFowardPlanningApplicable);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PlanningCellManagerName.
        /// </summary>
        public string PlanningCellManagerName
        {
            get { return this.Entity?.PlanningCellManagerName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningCellManagerName, value))
                    {
                        this.Entity.PlanningCellManagerName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlanningCellManagerName);
                }
            }
        }
        /// <summary>
        /// Same entity-backed pattern as the properties above: a no-op without an entity,
        /// AddConditionalIsDirty only on a real change, and a notification on every assignment.
        /// </summary>
        public string RelieverMobilisationCellId
        {
            get { return this.Entity?.RelieverMobilisationCellId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverMobilisationCellId, value))
                    {
                        this.Entity.RelieverMobilisationCellId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverMobilisationCellId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverRankId.
        /// </summary>
        public string RelieverRankId
        {
            get { return this.Entity?.RelieverRankId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverRankId, value))
                    {
                        this.Entity.RelieverRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverRankId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BerthDuration.
        /// </summary>
        public int? BerthDuration
        {
            get { return this.Entity?.BerthDuration; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BerthDuration, value))
                    {
                        this.Entity.BerthDuration = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthDuration);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BerthDurationUnit.
        /// </summary>
        public string BerthDurationUnit
        {
            get { return this.Entity?.BerthDurationUnit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BerthDurationUnit, value))
                    {
                        this.Entity.BerthDurationUnit = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthDurationUnit);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult EmploymentType.
        /// </summary>
        public string EmploymentType
        {
            // SetEmploymentInfo maps this to EmployementIcon, EmployementIconDescription and
            // EmploymentIconColor. A value that matches none of the three employment types leaves
            // all three untouched.
            get { return this.Entity?.EmploymentType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EmploymentType, value))
                    {
                        this.Entity.EmploymentType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EmploymentType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult NTBRStatusId.
        /// </summary>
        public string NTBRStatusId
        {
            // Compared with the MustNotLose key value to choose NotToBeReEmployedIcon; every other
            // value, null included, gets the other geometry name.
            get { return this.Entity?.NTBRStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NTBRStatusId, value))
                    {
                        this.Entity.NTBRStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRStatusId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult NTBRStatusShortCode.
        /// </summary>
        public string NTBRShortCode
        {
            get { return this.Entity?.NTBRShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NTBRShortCode, value))
                    {
                        this.Entity.NTBRShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRShortCode);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult NTBRStatusDesc.
        /// </summary>
        public string NTBRStatusDesc
        {
            get { return this.Entity?.NTBRStatusDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NTBRStatusDesc, value))
                    {
                        this.Entity.NTBRStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRStatusDesc);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult NTBRColorCode.
        /// </summary>
        public string NTBRColorCode
        {
            get { return this.Entity?.NTBRColorCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NTBRColorCode, value))
                    {
                        this.Entity.NTBRColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRColorCode);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsOverLappedRecord.
        /// </summary>
        public bool? IsOverLappedRecord
        {
            // Nullable flag: only an explicit true makes OnInitialised set IsOverLapRecord and the
            // reliever overlap berth type; null and false behave the same.
            get { return this.Entity?.IsOverLappedRecord; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOverLappedRecord, value))
                    {
                        this.Entity.IsOverLappedRecord = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOverLappedRecord);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnBoardCrewPcn.
        /// </summary>
        public string OnBoardCrewPcn
        {
            get { return this.Entity?.OnBoardCrewPcn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnBoardCrewPcn, value))
                    {
                        this.Entity.OnBoardCrewPcn = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnBoardCrewPcn);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverPcn.
        /// </summary>
        public string RelieverPcn
        {
            get { return this.Entity?.RelieverPcn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverPcn, value))
                    {
                        this.Entity.RelieverPcn = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverPcn);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsPlanningApplicable.
        /// </summary>
        public bool IsPlanningApplicable
        {
            // Coalesces to false without an entity; not read by OnInitialised.
            get { return this.Entity?.IsPlanningApplicable ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsPlanningApplicable, value))
                    {
                        this.Entity.IsPlanningApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsPlanningApplicable);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsRelieverWagesApplicable.
        /// </summary>
        public bool IsRelieverWagesApplicable
        {
            get { return this.Entity?.IsRelieverWagesApplicable ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRelieverWagesApplicable, value))
                    {
                        this.Entity.IsRelieverWagesApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRelieverWagesApplicable);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsCrewChangeForOffice.
        /// </summary>
        public bool? IsCrewChangeForOffice
        {
            get { return this.Entity?.IsCrewChangeForOffice; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCrewChangeForOffice, value))
                    {
                        this.Entity.IsCrewChangeForOffice = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCrewChangeForOffice);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult IsBerthDeleted.
        /// </summary>
        public bool IsBerthDeleted
        {
            get { return this.Entity?.IsBerthDeleted ?? default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsBerthDeleted, value))
                    {
                        this.Entity.IsBerthDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsBerthDeleted);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverActiveStatus.
        /// </summary>
        public string RelieverActiveStatus
        {
            get { return this.Entity?.RelieverActiveStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverActiveStatus, value))
                    {
                        this.Entity.RelieverActiveStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverActiveStatus);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverActiveSetStartDate.
        /// </summary>
        public DateTime? RelieverActiveSetStartDate
        {
            get { return this.Entity?.RelieverActiveSetStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverActiveSetStartDate, value))
                    {
                        this.Entity.RelieverActiveSetStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverActiveSetStartDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverActiveSetEndDate.
        /// </summary>
        public DateTime? RelieverActiveSetEndDate
        {
            get { return this.Entity?.RelieverActiveSetEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverActiveSetEndDate, value))
                    {
                        this.Entity.RelieverActiveSetEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverActiveSetEndDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverPlanningStatusUpdatedBy.
        /// </summary>
        public string RelieverPlanningStatusUpdatedBy
        {
            get { return this.Entity?.RelieverPlanningStatusUpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverPlanningStatusUpdatedBy, value))
                    {
                        this.Entity.RelieverPlanningStatusUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverPlanningStatusUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult BookingStatus.
        /// </summary>
        public string BookingStatus
        {
            get { return this.Entity?.BookingStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BookingStatus, value))
                    {
                        this.Entity.BookingStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BookingStatus);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverTravelCost.
        /// </summary>
        public decimal? RelieverTravelCost
        {
            // Decimal equality is by value, so assigning 1.00 where 1.0 is stored counts as
            // unchanged and skips AddConditionalIsDirty. The new scale is then not written to the
            // entity, although the notification is still raised.
            get { return this.Entity?.RelieverTravelCost; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelCost, value))
                    {
                        this.Entity.RelieverTravelCost = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverTravelCost);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverTravelCostCurrency.
        /// </summary>
        public string RelieverTravelCostCurrency
        {
            get { return this.Entity?.RelieverTravelCostCurrency; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverTravelCostCurrency, value))
                    {
                        this.Entity.RelieverTravelCostCurrency = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverTravelCostCurrency);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverAvailableFrom.
        /// </summary>
        public DateTime? RelieverAvailableFrom
        {
            get { return this.Entity?.RelieverAvailableFrom; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverAvailableFrom, value))
                    {
                        this.Entity.RelieverAvailableFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverAvailableFrom);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverPreferredOnboard.
        /// </summary>
        public DateTime? RelieverPreferredOnboard
        {
            get { return this.Entity?.RelieverPreferredOnboard; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverPreferredOnboard, value))
                    {
                        this.Entity.RelieverPreferredOnboard = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverPreferredOnboard);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverLengthOfContract.
        /// </summary>
        public int? RelieverLengthOfContract
        {
            // Formatted with RelieverLengthOfContractUnit into RelieverContract: 6 and "Months"
            // give "6 Months". string.Format writes null arguments as empty text, so two nulls
            // give a single space.
            get { return this.Entity?.RelieverLengthOfContract; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverLengthOfContract, value))
                    {
                        this.Entity.RelieverLengthOfContract = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverLengthOfContract);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverLengthOfContractUnit.
        /// </summary>
        public string RelieverLengthOfContractUnit
        {
            get { return this.Entity?.RelieverLengthOfContractUnit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverLengthOfContractUnit, value))
                    {
                        this.Entity.RelieverLengthOfContractUnit = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverLengthOfContractUnit);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverCanIsEstimated.
        /// </summary>
        public bool? RelieverCanIsEstimated
        {
            get { return this.Entity?.RelieverCanIsEstimated; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverCanIsEstimated, value))
                    {
                        this.Entity.RelieverCanIsEstimated = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverCanIsEstimated);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverCrewAvailabilityNotificationId.
        /// </summary>
        public string RelieverCrewAvailabilityNotificationId
        {
            get { return this.Entity?.RelieverCrewAvailabilityNotificationId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverCrewAvailabilityNotificationId, value))
                    {
                        this.Entity.RelieverCrewAvailabilityNotificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverCrewAvailabilityNotificationId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult OnboardCrewEmploymentType.
        /// </summary>
        public string OnboardCrewEmploymentType
        {
            // SetCrewEmploymentEntityDetails reads the entity field directly and maps it to the
            // onboard crew icon, description and colour.
            get { return this.Entity?.OnboardCrewEmploymentType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardCrewEmploymentType, value))
                    {
                        this.Entity.OnboardCrewEmploymentType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OnboardCrewEmploymentType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RelieverCrewEmploymentType.
        /// </summary>
        public string RelieverCrewEmploymentType
        {
            // Mapped the same way as the onboard employment type, but into the three reliever icon
            // properties.
            get { return this.Entity?.RelieverCrewEmploymentType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RelieverCrewEmploymentType, value))
                    {
                        this.Entity.RelieverCrewEmploymentType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverCrewEmploymentType);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ServiceStartDate.
        /// </summary>
        public DateTime? ServiceStartDate
        {
            get { return this.Entity?.ServiceStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceStartDate, value))
                    {
                        this.Entity.ServiceStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceStartDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult ServiceEndDate.
        /// </summary>
        public DateTime? ServiceEndDate
        {
            get { return this.Entity?.ServiceEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceEndDate, value))
                    {
                        this.Entity.ServiceEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceEndDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult PreVesselSignOffDate.
        /// </summary>
        public DateTime? PreVesselSignOffDate
        {
            // PreVesselSignOffDays is computed from this on every read, yet this setter raises a
            // notification only for PreVesselSignOffDate, so the day count shown is not
            // re-announced when the date changes.
            get { return this.Entity?.PreVesselSignOffDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PreVesselSignOffDate, value))
                    {
                        this.Entity.PreVesselSignOffDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PreVesselSignOffDate);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CrewPoolPlanningResult RankCategoryId.
        /// </summary>
        public string RankCategoryId
        {
            get { return this.Entity?.RankCategoryId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankCategoryId, value))
                    {
                        this.Entity.RankCategoryId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankCategoryId);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CurrentVesselName.
        /// </summary>
        public string CurrentVesselName
        {
            get { return this.Entity?.CurrentVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrentVesselName, value))
                    {
                        this.Entity.CurrentVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CurrentVesselName);
                }
            }
        }

        /// <summary>
        /// Caliburn UI property.
        /// Gets or sets the CurrentVesselType.
        /// </summary>
        public string CurrentVesselType
        {
            get { return this.Entity?.CurrentVesselType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrentVesselType, value))
                    {
                        this.Entity.CurrentVesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CurrentVesselType);
                }
            }
        }

        /// <summary>
        /// Backing flag for IsCrewOnboardLockVisible.
        /// </summary>
        private bool _isCrewOnboardLockVisible = true;

        /// <summary>
        /// Backing flag for IsCrewRelieverLockVisible.
        /// </summary>
        private bool _isCrewRelieverLockVisible = true;
        /// <summary>
        /// Backing fields for the six plain display properties that follow; like the other display
        /// fields they never touch Entity.
        /// </summary>
        private string _berthType;
        private string _onboardCrewEmploymentIcon;
        private string _onboardCrewEmploymentIconDescription;
        private string _relieverEmploymentIcon;
        private string _relieverEmploymentIconDescription;

        /// <summary>
        /// Display-only: the setter stores the value and raises a notification even when it is
        /// unchanged, and never writes to Entity or calls AddConditionalIsDirty.
        /// </summary>
        public string TBASlotName
        {
            get
            {
                return _tbaSlotName;
            }
            set
            {
                _tbaSlotName = value;
                RaisePropertyChanged(() => TBASlotName);
            }
        }

        /// <summary>
        /// OnInitialised copies BerthStatusId here only when CrewId is non-blank; otherwise it
        /// stays null and BerthTypeDescription is not filled either.
        /// </summary>
        public string BerthType
        {
            get
            {
                return _berthType;
            }
            set
            {
                _berthType = value;
                RaisePropertyChanged(() => BerthType);
            }
        }

        /// <summary>
        /// Set by SetCrewEmploymentEntityDetails to the key value of an EmploymentIcons member; it
        /// stays null for an unmatched onboard employment type.
        /// </summary>
        public string OnboardCrewEmploymentIcon
        {
            get
            {
                return _onboardCrewEmploymentIcon;
            }
            set
            {
                _onboardCrewEmploymentIcon = value;
                RaisePropertyChanged(() => OnboardCrewEmploymentIcon);
            }
        }

        /// <summary>
        /// Paired with OnboardCrewEmploymentIcon: always assigned in the same branch, from the
        /// description of the same EmploymentIcons member.
        /// </summary>
        public string OnboardCrewEmploymentIconDescription
        {
            get
            {
                return _onboardCrewEmploymentIconDescription;
            }
            set
            {
                _onboardCrewEmploymentIconDescription = value;
                RaisePropertyChanged(() => OnboardCrewEmploymentIconDescription);
            }
        }

        /// <summary>
        /// The reliever counterpart of OnboardCrewEmploymentIcon, chosen from
        /// RelieverCrewEmploymentType.
        /// </summary>
        public string RelieverEmploymentIcon
        {
            get
            {
                return _relieverEmploymentIcon;
            }
            set
            {
                _relieverEmploymentIcon = value;
                RaisePropertyChanged(() => RelieverEmploymentIcon);
            }
        }

        /// <summary>
        /// Assigned together with RelieverEmploymentIcon from the same EmploymentIcons member; null
        /// when no branch matches.
        /// </summary>
        public string RelieverEmploymentIconDescription
        {
            get
            {
                return _relieverEmploymentIconDescription;
            }
            set
            {
                _relieverEmploymentIconDescription = value;
                RaisePropertyChanged(() => RelieverEmploymentIconDescription);
            }
        }

        /// <summary>
        /// Wraps an existing entity. The base constructor receives it together with false and the
        /// caller's isStartMarkingDirty, and afterwards every derived display value is computed
        /// from the entity as supplied.
        /// </summary>
        public CrewPoolPlanningResultViewModel(CrewPoolPlanningResult entity, INavigationContext context, bool isStartMarkingDirty)
          : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must run after the base constructor has stored the entity, because OnInitialised
            // reads everything through the Entity-backed getters.
            this.OnInitialised();
        }

        /// <summary>
        /// Starts from a freshly constructed CrewPoolPlanningResult and passes true where the other
        /// constructor passes false; otherwise it runs the same initialisation.
        /// </summary>
        public CrewPoolPlanningResultViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CrewPoolPlanningResult(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Computes every display-only property from the current entity values in one pass. The
        /// order matters only where a later step reads an earlier result: the status short codes,
        /// IsCurrentOnboard, BerthTypeDescription and IsOnboardTBA must all be set before
        /// OnboardCrewStatus or RelieverCrewStatus are read. Nothing here writes back to the
        /// entity.
        /// </summary>
        private void OnInitialised()
        {
            // No restricted status id falls back to the ActiveSetRule description instead of
            // leaving the description empty.
            if (!this.PlanningRestrictedStatusId.HasValue)
            {
                this.PlanningRestrictedStatusDescription = EnumsHelper.GetDescription(VesselConfigurationRuleType.ActiveSetRule);
            }
            else
            {
                // The nullable id is turned into text before the lookup; for example a value of 4
                // is looked up by the key "4" in VesselConfigurationRuleType.
                this.PlanningRestrictedStatusDescription = EnumsHelper.GetEnumNameFromKeyValue(typeof(VesselConfigurationRuleType), this.PlanningRestrictedStatusId.ToString());
            }

            // Builds "surname, forename" only when both parts are non-blank. Surname S and
            // forename F give "S, F"; if either is missing or whitespace the result is an empty
            // string.
            this.CrewFullName = !(String.IsNullOrWhiteSpace(this.CrewSurName) || String.IsNullOrWhiteSpace(this.CrewForeName)) ? this.CrewSurName + ", " + this.CrewForeName : "";
            // Same rule for the reliever, using the ReliverCrew name properties; a blank part
            // gives an empty string.
            this.RelieverCrewFullName = !(String.IsNullOrWhiteSpace(this.ReliverCrewSurName) || String.IsNullOrWhiteSpace(this.ReliverCrewForeName)) ? this.ReliverCrewSurName + ", " + this.ReliverCrewForeName : "";
            // A positive length gives the number followed by a space and the unit, such as "12
            // Weeks"; a length of 0 or less gives null, so the view shows nothing rather than "0
            // Weeks".
            this.ContractDuration = this.ContractLength > 0 ? this.ContractLength.ToString() + " " + this.ContractUnit : null;
            // Only the value 1 marks the crew as currently onboard; every other active status id,
            // including 0 when there is no entity, gives false.
            this.IsCurrentOnboard = this.CrewActiveStatusId == 1;

            // Runs before the computed status properties are read, because RelieverCrewStatus and
            // OnboardCrewStatus return the descriptions this call fills.
            this.SetStatusShortCode();

            // The status is turned into text and compared with the key values of Draft,
            // SendToRecruitment and InProgress in that order. The first match selects the
            // description of the RecruitmentStatusDescription member with the same name, and any
            // other value gives null.
            this.RequirementStatus =
                this.CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue(RecruitmentStatus.Draft) ? EnumsHelper.GetDescription(RecruitmentStatusDescription.Draft) :
                this.CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue(RecruitmentStatus.SendToRecruitment) ? EnumsHelper.GetDescription(RecruitmentStatusDescription.SendToRecruitment) :
                this.CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue(RecruitmentStatus.InProgress) ? EnumsHelper.GetDescription(RecruitmentStatusDescription.InProgress) :
                null;

            // BerthType and its description are filled only for a row that has an onboard crew id;
            // for an empty berth both stay null.
            if (!string.IsNullOrWhiteSpace(this.CrewId))
            {
                this.BerthType = this.BerthStatusId;
                // If the berth status id names a valid CrewStatus member, its description is
                // shown; otherwise the raw id text is shown, so an unknown id still appears
                // instead of being blanked.
                this.BerthTypeDescription = EnumsHelper.HasValidEnumById<EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus>(this.BerthType) ? EnumsHelper.GetDescription(EnumsHelper.GetEnumById<EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus>(this.BerthType)) : this.BerthType;
            }

            // These three helpers read only entity values, so their relative order does not
            // matter; each fills its own display properties.
            this.SetPlanningSearchTypeBackground();
            this.SetDaysLeft();
            this.SetEmploymentInfo();

            // Chooses between two geometry resource names: the first only when NTBRStatusId equals
            // the MustNotLose key value, the second for every other value, null included.
            this.NotToBeReEmployedIcon = this.NTBRStatusId == EnumsHelper.GetKeyValue(CrewNTBRStatus.MustNotLose) ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";

            // object.Equals on two strings compares their text, and a null status simply gives
            // false.
            this.IsTBARecord = object.Equals(this.ReliverPlanningStatus, EnumsHelper.GetKeyValue(CrewPlanningStatus.ToBeAvailable));

            // The reliever TBA slot label joins the ToBeAvailable description with the PlanToJoin
            // and RelieverEndDate dates. For example, with both dates set it reads "<description>
            // (<from> - <to>) ", including the trailing space.
            if (this.IsTBARecord)
            {
                string fromDate = null;
                string toDate = null;
                if (this.PlanToJoin.HasValue)
                {
                    // Formatted with Constants.ApplicationDateFormat so it matches the other dates
                    // shown on the row.
                    fromDate = this.PlanToJoin.Value.ToString(Constants.ApplicationDateFormat);
                }

                if (this.RelieverEndDate.HasValue)
                {
                    toDate = this.RelieverEndDate.Value.ToString(Constants.ApplicationDateFormat);
                }

                // Missing dates stay null and concatenate as empty text, so with only a start date
                // the label ends with "- ) ".
                this.TBASlotName = EnumsHelper.GetDescription(CrewPlanningStatus.ToBeAvailable) + " (" + fromDate + " - " + toDate + ") ";
            }

            // Same test as IsTBARecord, applied to the onboard crew's planning status instead of
            // the reliever's.
            this.IsOnboardTBA = object.Equals(this.CrewPlanningStatusId, EnumsHelper.GetKeyValue(CrewPlanningStatus.ToBeAvailable));

            // The onboard slot label uses the sign-on and sign-off dates in place of the
            // plan-to-join and reliever end dates, with the same layout and trailing space.
            if (this.IsOnboardTBA)
            {
                string fromDate = null;
                string toDate = null;
                if (this.OnBoardSignOn.HasValue)
                {
                    fromDate = this.OnBoardSignOn.Value.ToString(Constants.ApplicationDateFormat);
                }

                if (this.OnBoardSignOff.HasValue)
                {
                    toDate = this.OnBoardSignOff.Value.ToString(Constants.ApplicationDateFormat);
                }

                // As with TBASlotName, a missing sign-on or sign-off date leaves an empty gap
                // between the brackets rather than skipping the label.
                this.OnboardTBASlotName = EnumsHelper.GetDescription(CrewPlanningStatus.ToBeAvailable) + " (" + fromDate + " - " + toDate + ") ";
            }

            // A line-up description is built only when a line-up id exists; otherwise
            // RelieverLineupDetailsDesc stays null.
            if (!string.IsNullOrWhiteSpace(this.RelieverLineupId))
            {
                // Date and port are joined with " - ". A date with port P gives "<date> - P", only
                // the port gives " - P", only the date gives "<date>", and neither gives an empty
                // string.
                this.RelieverLineupDetailsDesc = (this.RelieverLineupArrivaDate.HasValue ? this.RelieverLineupArrivaDate.Value.ToString(Constants.ApplicationDateFormat) : string.Empty) + (!string.IsNullOrWhiteSpace(this.RelieverLineupPort) ? " - " + this.RelieverLineupPort : string.Empty);
            }

            // These three helpers are independent of each other and of the line-up and TBA steps
            // above, so their order is free.
            this.SetResponseStatusDescription();
            // Lock flags start true from their field initialisers, and this call only ever sets
            // them to false.
            this.SetLockVisiblility();
            this.SetCrewEmploymentEntityDetails();
            // Only an explicit true marks the row as overlapped; null and false leave
            // IsOverLapRecord false and the overlap berth values null.
            if (this.IsOverLappedRecord.HasValue && this.IsOverLappedRecord.Value)
            {
                this.IsOverLapRecord = true;
                // An overlapped row shows the reliever berth type: the CrewStatus.Reliever key
                // value here, and its description in OverlpaBerthTypeDescription.
                this.OverlapBerthType = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Reliever);
                this.OverlpaBerthTypeDescription = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Reliever);
            }
            // Runs unconditionally. Length 6 and unit "Months" give "6 Months", while two null
            // values give a single space.
            this.RelieverContract = string.Format("{0} {1}", this.RelieverLengthOfContract, this.RelieverLengthOfContractUnit);
            // PreVesselSignOffDays has no setter to raise its own notification, so it is announced
            // here once its source date is available.
            this.RaisePropertyChanged(() => this.PreVesselSignOffDays);
        }

        /// <summary>
        /// Computed on every read from values OnInitialised sets. With an onboard crew id it shows
        /// BerthTypeDescription when the crew is currently onboard, otherwise
        /// CrewPlanningStatusDescription. Without a crew id it shows "TBA" for a ToBeAvailable
        /// onboard status, and an empty string otherwise.
        /// </summary>
        public string OnboardCrewStatus
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.CrewId) ? this.IsCurrentOnboard ? this.BerthTypeDescription : this.CrewPlanningStatusDescription :
                       this.IsOnboardTBA ? "TBA" : "";
            }
        }

        /// <summary>
        /// "TBA" when the reliever status is ToBeAvailable; otherwise the description from
        /// SetStatusShortCode, which is null for an unmatched status.
        /// </summary>
        public string RelieverCrewStatus
        {
            get
            {
                return this.IsTBARecord ? "TBA" : this.RelieverPlanningStatusDescription;
            }
        }

        /// <summary>
        /// Computed on each read, so the count moves with the calendar without any notification.
        /// </summary>
        public int? PreVesselSignOffDays
        {
            get
            {
                // Counts whole days from the sign-off date to today using dates only. A sign-off
                // ten days ago gives 10, today gives 0, a future date gives a negative number, and
                // no date gives null.
                return this.PreVesselSignOffDate == null ? null : (DateTime.Today - this.PreVesselSignOffDate.Value.Date).Days;
            }
        }
        /// <summary>
        /// Maps the onboard and reliever employment types separately to an icon key, description
        /// and colour. The two if-chains are independent, so one side can match while the other
        /// stays unset. It reads this.Entity directly, not through the null-guarded wrappers, so it
        /// expects an entity to be present.
        /// </summary>
        private void SetCrewEmploymentEntityDetails()
        {
            // Each branch compares the entity text with a CrewEmploymentType key value; the first
            // match wins, and a value matching none leaves the three onboard properties untouched.
            if (this.Entity.OnboardCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.ThirdPartyAgent))
            {
                this.OnboardCrewEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                this.OnboardCrewEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                this.OnboardCrewEmploymentIconColor = KPI.Gray;

            }
            else if (this.Entity.OnboardCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Employee))
            {
                // The Employee employment type is shown with the Owner icon, unlike the other two
                // branches, where the icon shares the name of the employment type.
                this.OnboardCrewEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                this.OnboardCrewEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                this.OnboardCrewEmploymentIconColor = KPI.Gray;
            }
            else if (this.Entity.OnboardCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Direct))
            {
                this.OnboardCrewEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                this.OnboardCrewEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                this.OnboardCrewEmploymentIconColor = KPI.Gray;
            }

            // The reliever chain repeats the onboard mapping on RelieverCrewEmploymentType, so the
            // same employment type always gets the same icon on both sides.
            if (this.Entity.RelieverCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.ThirdPartyAgent))
            {
                this.RelieverEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                this.RelieverEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                this.RelieverEmploymentIconColor = KPI.Gray;
            }
            else if (this.Entity.RelieverCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Employee))
            {
                this.RelieverEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                this.RelieverEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                this.RelieverEmploymentIconColor = KPI.Gray;
            }
            else if (this.Entity.RelieverCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Direct))
            {
                this.RelieverEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                this.RelieverEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                this.RelieverEmploymentIconColor = KPI.Gray;
            }
        }

        /// <summary>
        /// Turns the two lock flags off according to the user's and the crew's TPA status; it never
        /// turns them on, so their initial true is the only way they stay visible. Both stay
        /// visible only for a TPA user on a row whose onboard and reliever crew exist, are not TPA,
        /// and whose berth has at most one planned entry.
        /// </summary>
        private void SetLockVisiblility()
        {
            // A user who is not TPA gets both locks hidden by the else branch, whatever the row
            // contains.
            if (this.IsUserTPA)
            {
                // With no onboard crew there is nothing to lock, so the onboard lock is hidden.
                if (string.IsNullOrWhiteSpace(this.CrewId))
                {
                    this.IsCrewOnboardLockVisible = false;

                }
                else
                {
                    // An onboard crew member who is TPA does not get the lock; a non-TPA crew
                    // member keeps it visible.
                    if (this.IsOnboardCrewTPA)
                    {
                        this.IsCrewOnboardLockVisible = false;

                    }
                }

                // A missing reliever or more than one planned entry on the berth hides the
                // reliever lock before the reliever's own TPA flag is checked; for example a
                // BerthPlannedCount of 3 hides it outright.
                if (string.IsNullOrWhiteSpace(this.RelieverCrewId) || this.BerthPlannedCount > 1)
                {
                    this.IsCrewRelieverLockVisible = false;

                }
                else
                {
                    // Reached only with a reliever present and at most one planned entry; here a
                    // TPA reliever hides the lock and a non-TPA reliever keeps it.
                    if (this.IsRelieverTPA)
                    {
                        this.IsCrewRelieverLockVisible = false;
                    }
                }
            }
            else
            {
                // Both locks are hidden for a non-TPA user; the row's TPA flags are not consulted.
                this.IsCrewOnboardLockVisible = false;
                this.IsCrewRelieverLockVisible = false;
            }
        }

        /// <summary>
        /// Maps LOIStatus to a fixed English NAN response text. The chain checks PendingResponse,
        /// Seen, Accepted and Rejected in turn, and any other value leaves
        /// ResponseStatusDescription unchanged.
        /// </summary>
        private void SetResponseStatusDescription()
        {
            // Plain string equality against the key value, so letter case and spacing must match
            // exactly for a text to be chosen.
            if (this.LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.PendingResponse))
            {
                this.ResponseStatusDescription = "NAN Awaiting Response";
            }
            else if (this.LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.Seen))
            {
                this.ResponseStatusDescription = "NAN Read By Seafarer";
            }
            else if (this.LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.Accepted))
            {
                this.ResponseStatusDescription = "NAN Accepted";
            }
            else if (this.LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.Rejected))
            {
                this.ResponseStatusDescription = "NAN Rejected";
            }
        }

        /// <summary>
        /// Public, so it can be called again after ReliverPlanningStatus or CrewPlanningStatusId
        /// changes. Two independent blocks map the reliever and the onboard crew statuses. In each
        /// block the short code takes the description of the CrewPlanningStatus member and the
        /// description takes the member's name. An unmatched or null status leaves both earlier
        /// values in place.
        /// </summary>
        public void SetStatusShortCode()
        {
            // A null reliever status skips the whole chain, so the reliever short code and
            // description keep their previous values.
            if (this.ReliverPlanningStatus != null)
            {
                // The first matching key value wins; the ten members are tested in the order
                // written.
                if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Occupied))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Occupied);
                    // Enum ToString returns the member name, so an Occupied status gives the
                    // description "Occupied" while the short code holds the text that
                    // GetDescription returns.
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Occupied.ToString();

                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Reserved))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Reserved);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Reserved.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Available))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Available);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Available.ToString();
                }
                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotToBeOnboarded1))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotToBeOnboarded1);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.NotToBeOnboarded1.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotToBeOnboarded2))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotToBeOnboarded2);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.NotToBeOnboarded2.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ineligible))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Ineligible);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Ineligible.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ignored1))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Ignored1);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Ignored1.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ignored2))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Ignored2);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Ignored2.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.Assigned))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Assigned);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.Assigned.ToString();
                }

                else if (this.ReliverPlanningStatus == EnumsHelper.GetKeyValue(CrewPlanningStatus.PendingConfirmation))
                {
                    this.RelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PendingConfirmation);
                    this.RelieverPlanningStatusDescription = CrewPlanningStatus.PendingConfirmation.ToString();
                }
            }

            // The onboard block does not depend on the reliever block above; it runs even when the
            // reliever status was null or unmatched.
            if (this.CrewPlanningStatusId != null)
            {

                // Tests the same ten members in the same order as the reliever block, writing to
                // the onboard crew short code and description.
                if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Occupied))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Occupied);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Occupied.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Reserved))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Reserved);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Reserved.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Available))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Available);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Available.ToString();
                }
                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotToBeOnboarded1))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotToBeOnboarded1);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.NotToBeOnboarded1.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotToBeOnboarded2))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotToBeOnboarded2);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.NotToBeOnboarded2.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ineligible))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Ineligible);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Ineligible.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ignored1))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Ignored1);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Ignored1.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ignored2))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Ignored2);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Ignored2.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Assigned))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Assigned);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.Assigned.ToString();
                }

                else if (this.CrewPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.PendingConfirmation))
                {
                    this.CrewPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PendingConfirmation);
                    this.CrewPlanningStatusDescription = CrewPlanningStatus.PendingConfirmation.ToString();
                }
            }
        }
        /// <summary>
        /// Public, so it can be rerun after PlanningSearchType changes. It sets a one-letter code,
        /// a description and, for two of the three types, a background colour. With no entity or no
        /// search type it changes nothing.
        /// </summary>
        public void SetPlanningSearchTypeBackground()
        {
            if (this.Entity != null)
            {
                // The code becomes visible as soon as any search type is present, even one that
                // matches none of the three branches. In that case the code and description keep
                // their previous values.
                if (this.Entity.PlanningSearchType.HasValue)
                {
                    this.IsPlanningSearchTypeShortCodeVisible = true;
                    // The key values are text, so Convert.ToInt32 parses each one before it is
                    // compared with the stored int.
                    if (this.Entity.PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType.InOffice)))
                    {
                        // InOffice shows "M" on a purple background.
                        this.PlanningSearchTypeShortCode = "M";
                        this.PlanningSearchTypeDescription = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType.InOffice);
                        this.PlanningSearchTypeBackground = KPI.Purple;
                    }
                    else if (this.Entity.PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType.Onboard)))
                    {
                        // Onboard shows "O" but assigns no background, so
                        // PlanningSearchTypeBackground keeps the value it already had.
                        this.PlanningSearchTypeShortCode = "O";
                        this.PlanningSearchTypeDescription = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType.Onboard);
                    }
                    else if (this.Entity.PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType.Internet)))
                    {
                        // Internet shows "S" on a blue background.
                        this.PlanningSearchTypeShortCode = "S";
                        this.PlanningSearchTypeDescription = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType.Internet);
                        this.PlanningSearchTypeBackground = KPI.Blue;
                    }
                }
            }
        }

        /// <summary>
        /// Counts whole days from today to the onboard sign-off and picks the text colour from that
        /// count.
        /// </summary>
        private void SetDaysLeft()
        {
            // Compares dates only, so the time of day is ignored. A sign-off three days ahead
            // gives 3, today gives 0, yesterday gives -1, and no sign-off gives null.
            DaysLeft = this.OnBoardSignOff == null ? null : (this.OnBoardSignOff.Value.Date - DateTime.Today.Date).Days;
            // A negative count, meaning the sign-off date has passed, is shown in gray. Zero,
            // positive and null counts are shown in purple, since a null compared with 0 gives
            // false.
            DaysForegroundColor = DaysLeft < 0 ? KPI.Gray : KPI.Purple;
        }
        /// <summary>
        /// Same mapping as the onboard side of SetCrewEmploymentEntityDetails, but it reads the
        /// EmploymentType wrapper and fills the Employement-named properties. An unmatched type
        /// leaves them null.
        /// </summary>
        private void SetEmploymentInfo()
        {
            // Compared by plain string equality with each CrewEmploymentType key value in turn;
            // only the first match is applied.
            if (this.EmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.ThirdPartyAgent))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                EmploymentIconColor = KPI.Gray;

            }
            else if (this.EmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Employee))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                EmploymentIconColor = KPI.Gray;
            }
            else if (this.EmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Direct))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                EmploymentIconColor = KPI.Gray;
            }
        }

        /// <summary>
        /// Filled once by OnInitialised from PlanningRestrictedStatusId, and never null there,
        /// because a missing id falls back to the ActiveSetRule description.
        /// </summary>
        public string PlanningRestrictedStatusDescription
        {
            get { return _planningRestrictedStatusDescription; }
            set
            {
                _planningRestrictedStatusDescription = value;
                RaisePropertyChanged(() => PlanningRestrictedStatusDescription);
            }
        }

        /// <summary>
        /// Holds "surname, forename" or an empty string. It is computed once, so later name changes
        /// through the entity wrappers are not reflected.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// The reliever name in the same "surname, forename" form; an empty string when either part
        /// is blank.
        /// </summary>
        public string RelieverCrewFullName
        {
            get { return _relieverCrewFullName; }
            set
            {
                _relieverCrewFullName = value;
                RaisePropertyChanged(() => RelieverCrewFullName);
            }
        }

        /// <summary>
        /// Null when the contract length is zero or less; otherwise the length and unit joined by a
        /// space.
        /// </summary>
        public string ContractDuration
        {
            get { return _contractDuration; }
            set
            {
                _contractDuration = value;
                RaisePropertyChanged(() => ContractDuration);
            }
        }

        /// <summary>
        /// The CrewPlanningStatus member name for the reliever status, set by SetStatusShortCode.
        /// RelieverCrewStatus shows it when the row is not a TBA record.
        /// </summary>
        public string RelieverPlanningStatusDescription
        {
            get { return _relieverPlanningStatusDescription; }
            set
            {
                _relieverPlanningStatusDescription = value;
                RaisePropertyChanged(() => RelieverPlanningStatusDescription);
            }
        }

        /// <summary>
        /// Holds the description text of the matched CrewPlanningStatus member for the reliever;
        /// null until a status matches.
        /// </summary>
        public string RelieverPlanningStatusShortCode
        {
            get { return _relieverPlanningStatusShortCode; }
            set
            {
                _relieverPlanningStatusShortCode = value;
                RaisePropertyChanged(() => RelieverPlanningStatusShortCode);
            }
        }

        /// <summary>
        /// One of three recruitment descriptions, or null for any other requirement status.
        /// </summary>
        public string RequirementStatus
        {
            get { return _requirementStatus; }
            set
            {
                _requirementStatus = value;
                RaisePropertyChanged(() => RequirementStatus);
            }
        }

        /// <summary>
        /// The member name of the onboard crew's planning status. OnboardCrewStatus shows it when a
        /// crew id exists but the crew is not currently onboard.
        /// </summary>
        public string CrewPlanningStatusDescription
        {
            get { return _crewPlanningStatusDescription; }
            set
            {
                _crewPlanningStatusDescription = value;
                RaisePropertyChanged(() => CrewPlanningStatusDescription);
            }
        }

        /// <summary>
        /// The onboard counterpart of RelieverPlanningStatusShortCode, filled by the second block
        /// of SetStatusShortCode.
        /// </summary>
        public string CrewPlanningStatusShortCode
        {
            get { return _crewPlanningStatusShortCode; }
            set
            {
                _crewPlanningStatusShortCode = value;
                RaisePropertyChanged(() => CrewPlanningStatusShortCode);
            }
        }

        /// <summary>
        /// Uses the _overlapBerthTypeDescription field. It is set, together with OverlapBerthType,
        /// to the Reliever description only for overlapped rows.
        /// </summary>
        public string OverlpaBerthTypeDescription
        {
            get { return _overlapBerthTypeDescription; }
            set
            {
                _overlapBerthTypeDescription = value;
                RaisePropertyChanged(() => OverlpaBerthTypeDescription);
            }
        }

        /// <summary>
        /// The CrewStatus description for BerthType, or the raw BerthType text when that is not a
        /// valid CrewStatus id. Null when the row has no onboard crew id.
        /// </summary>
        public string BerthTypeDescription
        {
            get { return _berthTypeDescription; }
            set
            {
                _berthTypeDescription = value;
                RaisePropertyChanged(() => BerthTypeDescription);
            }
        }

        /// <summary>
        /// Purple for InOffice, blue for Internet; no other search type assigns it.
        /// </summary>
        public KPI PlanningSearchTypeBackground
        {
            get { return _planningSearchTypeBackground; }
            set
            {
                _planningSearchTypeBackground = value;
                RaisePropertyChanged(() => PlanningSearchTypeBackground);
            }
        }

        /// <summary>
        /// One of "M", "O" or "S"; null until a matching search type is processed.
        /// </summary>
        public string PlanningSearchTypeShortCode
        {
            get { return _planningSearchTypeShortCode; }
            set
            {
                _planningSearchTypeShortCode = value;
                RaisePropertyChanged(() => PlanningSearchTypeShortCode);
            }
        }

        /// <summary>
        /// The description of the matched PlanningSearchType member, assigned in the same branch as
        /// the short code.
        /// </summary>
        public string PlanningSearchTypeDescription
        {
            get { return _planningSearchTypeDescription; }
            set
            {
                _planningSearchTypeDescription = value;
                RaisePropertyChanged(() => PlanningSearchTypeDescription);
            }
        }

        /// <summary>
        /// Becomes true as soon as the entity carries any search type value and is never set back
        /// to false here.
        /// </summary>
        public bool IsPlanningSearchTypeShortCodeVisible
        {
            get { return _isPlanningSearchTypeShortCodeVisible; }
            set
            {
                _isPlanningSearchTypeShortCodeVisible = value;
                RaisePropertyChanged(() => IsPlanningSearchTypeShortCodeVisible);
            }
        }

        /// <summary>
        /// A signed count of days until onboard sign-off, computed once at initialisation, so it
        /// does not advance as days pass.
        /// </summary>
        public int? DaysLeft
        {
            get { return _daysLeft; }
            set
            {
                _daysLeft = value;
                RaisePropertyChanged(() => DaysLeft);
            }
        }

        /// <summary>
        /// Gray when DaysLeft is negative, purple in every other case, null included.
        /// </summary>
        public KPI DaysForegroundColor
        {
            get { return _daysForegroundColor; }
            set
            {
                _daysForegroundColor = value;
                RaisePropertyChanged(() => DaysForegroundColor);
            }
        }

        /// <summary>
        /// True only when the reliever planning status equals the ToBeAvailable key value. It
        /// selects "TBA" in RelieverCrewStatus and controls whether TBASlotName is built.
        /// </summary>
        public bool IsTBARecord
        {
            get { return _isTBARecord; }
            set
            {
                _isTBARecord = value;
                RaisePropertyChanged(() => IsTBARecord);
            }
        }

        /// <summary>
        /// True when the onboard crew planning status is ToBeAvailable. OnboardCrewStatus uses it
        /// only when there is no onboard crew id.
        /// </summary>
        public bool IsOnboardTBA
        {
            get { return _isOnboardTBA; }
            set
            {
                _isOnboardTBA = value;
                RaisePropertyChanged(() => IsOnboardTBA);
            }
        }

        /// <summary>
        /// Built only for an onboard TBA row from the sign-on and sign-off dates; null otherwise.
        /// </summary>
        public string OnboardTBASlotName
        {
            get { return _onboardTBASlotName; }
            set
            {
                _onboardTBASlotName = value;
                RaisePropertyChanged(() => OnboardTBASlotName);
            }
        }

        /// <summary>
        /// The CrewStatus.Reliever key value on overlapped rows; null on all others.
        /// </summary>
        public string OverlapBerthType
        {
            get { return _overlapBerthType; }
            set
            {
                _overlapBerthType = value;
                RaisePropertyChanged(() => OverlapBerthType);
            }
        }

        /// <summary>
        /// Non-nullable mirror of the entity's IsOverLappedRecord: true only for an explicit true,
        /// and false for both null and false.
        /// </summary>
        public bool IsOverLapRecord
        {
            get { return _isOverLapRecord; }
            set
            {
                _isOverLapRecord = value;
                RaisePropertyChanged(() => IsOverLapRecord);
            }
        }

        /// <summary>
        /// The line-up date and port text; null when there is no line-up id, empty when both date
        /// and port are missing.
        /// </summary>
        public string RelieverLineupDetailsDesc
        {
            get { return _relieverLineupDetailsDesc; }
            set
            {
                _relieverLineupDetailsDesc = value;
                RaisePropertyChanged(() => RelieverLineupDetailsDesc);
            }
        }

        /// <summary>
        /// A fixed NAN response text chosen from LOIStatus; null for statuses outside the four
        /// handled.
        /// </summary>
        public string ResponseStatusDescription
        {
            get { return _responseStatusDescription; }
            set
            {
                _responseStatusDescription = value;
                RaisePropertyChanged(() => ResponseStatusDescription);
            }
        }

        /// <summary>
        /// The EmploymentIcons key value chosen from EmploymentType; null when no type matched.
        /// </summary>
        public string EmployementIcon
        {
            get { return _employementIcon; }
            set
            {
                _employementIcon = value;
                RaisePropertyChanged(() => EmployementIcon);
            }
        }

        /// <summary>
        /// Gray for each of the three matched employment types; otherwise it keeps its initial
        /// value.
        /// </summary>
        public KPI EmploymentIconColor
        {
            get { return _employmentIconColor; }
            set
            {
                _employmentIconColor = value;
                RaisePropertyChanged(() => EmploymentIconColor);
            }
        }

        /// <summary>
        /// The description of the same EmploymentIcons member as EmployementIcon, assigned in the
        /// same branch.
        /// </summary>
        public string EmployementIconDescription
        {
            get { return _employementIconDescription; }
            set
            {
                _employementIconDescription = value;
                RaisePropertyChanged(() => EmployementIconDescription);
            }
        }

        /// <summary>
        /// Holds one of the two geometry names chosen from NTBRStatusId and is never null after
        /// initialisation.
        /// </summary>
        public string NotToBeReEmployedIcon
        {
            get { return _notToBeReEmployedIcon; }
            set
            {
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }

        /// <summary>
        /// True only for a CrewActiveStatusId of 1. It decides which description OnboardCrewStatus
        /// shows for a row with a crew id.
        /// </summary>
        public bool IsCurrentOnboard
        {
            get { return _isCurrentOnboard; }
            set
            {
                _isCurrentOnboard = value;
                RaisePropertyChanged(() => IsCurrentOnboard);
            }
        }

        /// <summary>
        /// The reliever contract length and unit joined by a space; a single space when both are
        /// null.
        /// </summary>
        public string RelieverContract
        {
            get { return _relieverContract; }
            set
            {
                _relieverContract = value;
                RaisePropertyChanged(() => RelieverContract);
            }
        }

        /// <summary>
        /// Gray whenever an onboard employment type matched; otherwise it keeps its initial value.
        /// </summary>
        public KPI OnboardCrewEmploymentIconColor
        {
            get { return _onboardCrewEmploymentIconColor; }
            set
            {
                _onboardCrewEmploymentIconColor = value;
                RaisePropertyChanged(() => OnboardCrewEmploymentIconColor);
            }
        }

        /// <summary>
        /// Gray whenever a reliever employment type matched; otherwise it keeps its initial value.
        /// </summary>
        public KPI RelieverEmploymentIconColor
        {
            get { return _relieverEmploymentIconColor; }
            set
            {
                _relieverEmploymentIconColor = value;
                RaisePropertyChanged(() => RelieverEmploymentIconColor);
            }
        }

        /// <summary>
        /// Starts true from its field initialiser and is only switched off by SetLockVisiblility,
        /// for non-TPA users, rows with no onboard crew, or a TPA onboard crew member.
        /// </summary>
        public bool IsCrewOnboardLockVisible
        {
            get { return _isCrewOnboardLockVisible; }
            set
            {
                _isCrewOnboardLockVisible = value;
                RaisePropertyChanged(() => IsCrewOnboardLockVisible);
            }
        }

        /// <summary>
        /// Starts true and is switched off for non-TPA users, rows without a reliever, berths with
        /// more than one planned entry, or a TPA reliever.
        /// </summary>
        public bool IsCrewRelieverLockVisible
        {
            get { return _isCrewRelieverLockVisible; }
            set
            {
                _isCrewRelieverLockVisible = value;
                RaisePropertyChanged(() => IsCrewRelieverLockVisible);
            }
        }
    }
}
