/*
 * Wraps an office management-of-change landing response so a view can bind to its fields. Every
 * entity-backed property reads through to Entity and yields null, 0 or false when no entity is
 * set. Setters write only when an entity exists, mark the wrapper dirty only on a real change, and
 * raise a property-changed notification whenever an entity exists, even if the value is unchanged.
 * Two view-only colours, StatusColor and RiskColor, live in private fields and are computed by
 * OnInitialised from StatusId and RiskFactor. None of the setters recompute them, so changing
 * StatusId or RiskFactor leaves the colours stale until OnInitialised runs again.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel.PMS;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using MOCStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCLandingDetailResponseViewModel : BaseEntityWrapper<OfficeMOCLandingDetailResponse>
    {
        /// <summary>
        /// Every entity-backed property below follows this setter pattern. Object.Equals treats two
        /// nulls as equal and a null against a value as different, so clearing a field still counts
        /// as a change. With no entity the assigned value is silently dropped and no notification
        /// is raised.
        /// </summary>
        public string ModId
        {
            get { return Entity?.ModId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        // Dirty marking sits inside the equality check, so assigning the same
                        // ModId again does not mark the wrapper dirty.
                        AddConditionalIsDirty();
                    }
                    // This notification is outside the equality check, so bindings are told to
                    // refresh even when nothing changed.
                    RaisePropertyChanged(() => ModId);
                }
            }
        }
        public string UpdatedSite
        {
            get { return Entity?.UpdatedSite; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }
        /// <summary>
        /// The nullable int is boxed for Object.Equals, so null compared with null is equal, while
        /// null compared with 5 is a change and marks the wrapper dirty.
        /// </summary>
        public int? ReferenceNumber
        {
            get { return Entity?.ReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        public string Objective
        {
            get { return Entity?.Objective; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Objective, value))
                    {
                        Entity.Objective = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Objective);
                }
            }
        }
        public string DetailOfChange
        {
            get { return Entity?.DetailOfChange; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DetailOfChange, value))
                    {
                        Entity.DetailOfChange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailOfChange);
                }
            }
        }
        public string ReasonOfChange
        {
            get { return Entity?.ReasonOfChange; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReasonOfChange, value))
                    {
                        Entity.ReasonOfChange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonOfChange);
                }
            }
        }
        /// <summary>
        /// No ordering between StartDate and EndDate is enforced here, so an end before the start
        /// is stored as given.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        
        /// <summary>
        /// OnInitialised reads this value to pick RiskColor, but assigning it here does not update
        /// RiskColor.
        /// </summary>
        public int? RiskFactor
        {
            get { return Entity?.RiskFactor; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        /// <summary>
        /// This text is stored independently of RiskFactor, and nothing in this class keeps the two
        /// in step.
        /// </summary>
        public string RiskFactorDescripton
        {
            get { return Entity?.RiskFactorDescripton; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskFactorDescripton, value))
                    {
                        Entity.RiskFactorDescripton = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactorDescripton);
                }
            }
        }

        /// <summary>
        /// SetStatusColor compares this string with the status keys using C# string equality, which
        /// is ordinal and case-sensitive, so a key differing only in case matches no colour.
        /// </summary>
        public string StatusId 
        {
            get { return Entity?.StatusId; } 
            set {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            } }

        public string StatusShortCode { 
            get { return Entity?.StatusShortCode; } 
            set {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            } }

        public string StatusDescription {
            get { return Entity?.StatusDescription; } 
            set {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            } 
        }

        /// <summary>
        /// With no entity the getter yields 0, so a missing response and a real count of zero read
        /// the same to a binding.
        /// </summary>
        public int PendingTaskCount
        {
            get { return Entity?.PendingTaskCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PendingTaskCount, value))
                    {
                        Entity.PendingTaskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingTaskCount);
                }
            }
        }

        /// <summary>
        /// As with PendingTaskCount, the getter falls back to 0 when no entity is set.
        /// </summary>
        public int OpenOrdersCount
        {
            get { return Entity?.OpenOrdersCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OpenOrdersCount, value))
                    {
                        Entity.OpenOrdersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenOrdersCount);
                }
            }
        }

        /// <summary>
        /// As with PendingTaskCount, the getter falls back to 0 when no entity is set.
        /// </summary>
        public int ExpiredPermitCount
        {
            get { return Entity?.ExpiredPermitCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpiredPermitCount, value))
                    {
                        Entity.ExpiredPermitCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiredPermitCount);
                }
            }
        }

        /// <summary>
        /// The getter reports false when no entity is set, so an absent response looks the same as
        /// one that is not escalated.
        /// </summary>
        public bool IsEscalated { 
            get { return Entity?.IsEscalated ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsEscalated, value))
                    {
                        Entity.IsEscalated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEscalated);
                }
            }
        }

        /// <summary>
        /// The first and last names are held as separate fields, and nothing here joins them, so
        /// any full name must be built by whoever displays them.
        /// </summary>
        public string ReviewerFirstName
        {
            get { return Entity?.ReviewerFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReviewerFirstName, value))
                    {
                        Entity.ReviewerFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewerFirstName);
                }
            }
        }

        public string RoleName
        {
            get { return Entity?.RoleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// This is a free string, unlike StatusId, and no colour or rule in this class depends on
        /// it.
        /// </summary>
        public string MOCType
        {
            get { return Entity?.MOCType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MOCType, value))
                    {
                        Entity.MOCType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MOCType);
                }
            }
        }

        public string ReviewerLastName
        {
            get { return Entity?.ReviewerLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReviewerLastName, value))
                    {
                        Entity.ReviewerLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewerLastName);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #region Review SPs and Properties

        /// <summary>
        /// These back the two colour properties. They hold the type's default until OnInitialised
        /// assigns them, and they are never written to the entity.
        /// </summary>
        private KPI _statusColor;
        private KPI _riskColor;

        /// <summary>
        /// Sets the status colour first, then the risk colour. RiskColor is assigned only when
        /// RiskFactor is positive, so null, 0 or a negative value leaves it at whatever it held
        /// before. For example, RiskFactor 4 gives Amber, while RiskFactor 0 skips the switch
        /// entirely.
        /// </summary>
        private void OnInitialised()
        {
            SetStatusColor();

            if (RiskFactor != null && RiskFactor > 0)
            {
                // The values are bucketed in pairs: 1–2 Green, 3–4 Amber and 5–6 Red.
                switch (RiskFactor)
                {
                    case 1:
                    case 2:
                        RiskColor = KPI.Green;
                        break;
                    case 3:
                    case 4:
                        RiskColor = KPI.Amber;
                        break;
                    case 5:
                    case 6:
                        RiskColor = KPI.Red;
                        break;
                    // Values above 6 fall back to Green. For example, RiskFactor 7 gives Green
                    // rather than Red.
                    default:
                        RiskColor = KPI.Green;
                        break;
                }
            }
        }

        /// <summary>
        /// Tests StatusId against each status key in turn, and the first match wins. Draft and
        /// Submitted give Green, InProgress gives Amber, RejectedByFleet gives Red, and the other
        /// listed statuses give Blue. A null or unrecognised StatusId matches no branch and leaves
        /// StatusColor unchanged. Each branch calls GetKeyValue afresh, so a StatusId matching only
        /// RejectedByFleet costs ten lookups. An InProgress key matches on the third comparison and
        /// sets Amber.
        /// </summary>
        private void SetStatusColor()
        {
                   // Approved, AwaitingApproval, ManagementReview, MOCCancelled, Closed and
                   // ExtendedVerbally all share Blue. Reordering these branches changes nothing
                   // unless two statuses return the same key.
                   if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Approved))
            {
                StatusColor = KPI.Blue;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.AwaitingApproval))
            {
                StatusColor = KPI.Blue;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.InProgress))
            {
                StatusColor = KPI.Amber;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Draft))
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.ManagementReview))
            {
                StatusColor = KPI.Blue;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.MOCCancelled))
            {
                StatusColor = KPI.Blue;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Closed))
            {
                StatusColor = KPI.Blue;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.ExtendedVerbally))
            {
                StatusColor = KPI.Blue;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Submitted))
            {
                // Submitted shares Green with Draft and is tested after all the Blue statuses.
                StatusColor = KPI.Green;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.RejectedByFleet))
            {
                StatusColor = KPI.Red;
            }
        }
        #endregion

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check and does not mark
        /// the wrapper dirty. Every assignment notifies the view, and the colour is not saved to
        /// the entity.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// Behaves like StatusColor: it always notifies, never marks dirty, and is written only by
        /// OnInitialised within this class.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }
    }
}
