/*
 * Wraps a `MOCLandingDetailResponse` entity as a bindable view model whose properties read from
 * and write to that entity. When there is no entity, getters return null, 0 or false and setters
 * do nothing. `OnInitialised` works out two display colours: `SetStatusColor` sets `StatusColor`
 * from `StatusId`, and the risk switch sets `RiskColor` from `RiskFactor`. Both colours live only
 * in local fields and never mark the wrapper dirty. The shown `StatusId` and `RiskFactor` setters
 * do not recompute them, so later edits leave the colours as they were.
 */
using System;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class MOCLandingDetailResponseViewModel : BaseEntityWrapper<MOCLandingDetailResponse>
	{	
		/// <summary>
		/// Every forwarding property in this class follows one pattern. It writes to the entity and
		/// adds the dirty mark only when `object.Equals` finds a different value. It raises
		/// `PropertyChanged` even when the value is unchanged, so bindings refresh on any
		/// assignment while an entity exists.
		/// </summary>
		public string ModId
		{
			get => Entity?.ModId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ModId, value))
					{
						Entity.ModId = value;
						// The dirty mark is added only on a real change, so assigning the value
						// the entity already holds never calls `AddConditionalIsDirty`.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ModId);
				}
			}
		}

		public string UpdatedSite
		{
			get => Entity?.UpdatedSite;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UpdatedSite, value))
					{
						Entity.UpdatedSite = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedSite);
				}
			}
		}

        public string StatusColorCode
        {
            get => Entity?.StatusColorCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusColorCode, value))
                    {
                        Entity.StatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusColorCode);
                }
            }
        }

        /// <summary>
        /// Nullable values are boxed for `Equals`, so null replacing null counts as equal and adds
        /// no dirty mark, while 5 replacing null does.
        /// </summary>
        public int? ReferenceNumber
		{
			get => Entity?.ReferenceNumber;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReferenceNumber, value))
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
			get => Entity?.Objective;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Objective, value))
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
			get => Entity?.DetailOfChange;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DetailOfChange, value))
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
			get => Entity?.ReasonOfChange;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReasonOfChange, value))
					{
						Entity.ReasonOfChange = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReasonOfChange);
				}
			}
		}

		/// <summary>
		/// `DateTime` equality compares ticks only, so a new value with the same ticks but a
		/// different `Kind` counts as unchanged and is not written.
		/// </summary>
		public DateTime? StartDate
		{
			get => Entity?.StartDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StartDate, value))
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
			get => Entity?.EndDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EndDate, value))
					{
						Entity.EndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndDate);
				}
			}
		}

		/// <summary>
		/// `RiskFactor` is read only once, in `OnInitialised`, to pick `RiskColor`; assigning it
		/// here does not change the colour.
		/// </summary>
		public int? RiskFactor
		{
			get => Entity?.RiskFactor;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RiskFactor, value))
					{
						Entity.RiskFactor = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RiskFactor);
				}
			}
		}

		public string RiskFactorDescripton
		{
			get => Entity?.RiskFactorDescripton;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RiskFactorDescripton, value))
					{
						Entity.RiskFactorDescripton = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RiskFactorDescripton);
				}
			}
		}

		/// <summary>
		/// `SetStatusColor` matches this value with ordinal string equality against each
		/// `MOCStatus` key. A value that differs in case or spacing from a key matches no branch.
		/// </summary>
		public string StatusId
		{
			get => Entity?.StatusId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		public string StatusShortCode
		{
			get => Entity?.StatusShortCode;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StatusShortCode, value))
					{
						Entity.StatusShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusShortCode);
				}
			}
		}

		public string StatusDescription
		{
			get => Entity?.StatusDescription;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StatusDescription, value))
					{
						Entity.StatusDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusDescription);
				}
			}
		}

		/// <summary>
		/// With no entity the getter returns 0, so a zero count cannot be told apart from a missing
		/// entity.
		/// </summary>
		public int PendingTaskCount
		{
			get => Entity?.PendingTaskCount ?? 0;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PendingTaskCount, value))
					{
						Entity.PendingTaskCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PendingTaskCount);
				}
			}
		}
        public int OpenOrdersCount
        {
            get => Entity?.OpenOrdersCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenOrdersCount, value))
                    {
                        Entity.OpenOrdersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenOrdersCount);
                }
            }
        }

        public int ExpiredPermitCount
        {
            get => Entity?.ExpiredPermitCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiredPermitCount, value))
                    {
                        Entity.ExpiredPermitCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiredPermitCount);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entity, the same as an entity that is not escalated.
        /// </summary>
        public bool IsEscalated
		{
			get => Entity?.IsEscalated ?? false;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsEscalated, value))
					{
						Entity.IsEscalated = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsEscalated);
				}
			}
		}

		public string ReviewerFirstName
		{
			get => Entity?.ReviewerFirstName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReviewerFirstName, value))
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
			get => Entity?.RoleName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RoleName, value))
					{
						Entity.RoleName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RoleName);
				}
			}
		}

		public string MOCType
		{
			get => Entity?.MOCType;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MOCType, value))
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
			get => Entity?.ReviewerLastName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReviewerLastName, value))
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
			get => Entity?.VesselId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

        /// <summary>
        /// Tests `StatusId` against each `MOCStatus` key in turn, calling `GetKeyValue` once per
        /// branch, and the first match wins. Rejected gives Orange, Approved and
        /// CompleteRequestCancelled give Green, Cancelled gives Maroon, and the other listed
        /// statuses give Grey. A null or unmatched `StatusId` leaves `StatusColor` as it was. Each
        /// match goes through the `StatusColor` setter and so raises a change notification.
        /// </summary>
        private void SetStatusColor()
        {
            if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.New))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Active))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Scheduled))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Rejected))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Orange;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Approved))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Green;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Completed))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.InReview))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.CompleteRequest))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.CompleteRequestApproved))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.CompleteRequestRejected))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Grey;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.CompleteRequestCancelled))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Green;
            }
            else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Cancelled))
            {
                StatusColor = EvraTo.Framework.Common.Model.KPI.Maroon;
            }
        }

        /// <summary>
        /// These fields start at `default(KPI)` and are not stored in the entity, so they are not
        /// saved with it and do not affect dirty tracking.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _statusColor;
        private EvraTo.Framework.Common.Model.KPI _riskColor;

        private void OnInitialised()
		{
            // The status colour is set first and does not depend on the risk factor; the two
            // colours are worked out independently.
            SetStatusColor();

            // A null, zero or negative `RiskFactor` skips the switch, so `RiskColor` keeps its
            // current value, `default(KPI)` unless something set it before.
            if (RiskFactor != null && RiskFactor > 0)
            {
                // Values map in bands: 1–2 give Green, 3–4 give Orange and 5–6 give Maroon.
                // Anything above 6 falls to the default branch and is Green, so a factor of 7
                // shows Green.
                switch (RiskFactor)
                {
                    case 1:
                    case 2:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Green;
                        break;
                    case 3:
                    case 4:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Orange;
                        break;
                    case 5:
                    case 6:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Maroon;
                        break;
                    default:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Green;
                        break;
                }
            }
        }

        /// <summary>
        /// The setter stores the value and raises `PropertyChanged` unconditionally, with no
        /// equality check and no dirty mark.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// Same behaviour as `StatusColor`, holding the colour chosen from the risk bands in
        /// `OnInitialised`.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI RiskColor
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
