/*
 * Wraps a LinkedWorkPlanningMocResponse entity so that a view can bind to and edit its fields, and
 * derives two KPI values for display. Each property reads through to the wrapped entity and falls
 * back to null, 0 or default(DateTime) when there is no entity. Each setter passes the value
 * through a partial Changing hook, writes it to the entity only if it differs, updates dirty
 * tracking, runs the Changed hook, and then raises change notification. StatusKPI and RiskColorKPI
 * are kept in private fields that only SetStatusKPI and SetRiskColorKPI fill. They start at the
 * KPI default, so callers must run those methods after StatusId or RiskFactor changes for the
 * colours to match.
 */
using System;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
	public partial class LinkedWorkPlanningMocResponseViewModel : BaseEntityWrapper<LinkedWorkPlanningMocResponse>
	{
		#region Public Properties

		/// <summary>
		/// Every editable property below follows this pattern: with no entity attached, the getter
		/// returns the type's empty value and the setter does nothing at all, not even raise a
		/// notification.
		/// </summary>
		public string VmaId
		{
			get { return Entity?.VmaId; }
			set
			{
				if (Entity != null)
				{
					// The hook takes the value by ref and may replace it, so the comparison and
					// the stored value use whatever the hook leaves behind.
					OnVmaIdChanging(ref value);

					// Static object.Equals compares strings by value and accepts nulls on either
					// side, so setting null over null is treated as no change.
					if (!Equals(Entity.VmaId, value))
					{
						Entity.VmaId = value;
						// Dirty tracking and the Changed hook only run for a real change; a
						// repeated assignment of the same value leaves the entity's dirty state
						// alone.
						AddConditionalIsDirty();

						OnVmaIdChanged();
					}

					// The notification is raised whether or not the value changed, so a binding is
					// refreshed even when the Changing hook altered or rejected its input.
					RaisePropertyChanged(() => VmaId);
				}
			}
		}

		public string ModId
		{
			get { return Entity?.ModId; }
			set
			{
				if (Entity != null)
				{
					OnModIdChanging(ref value);

					if (!Equals(Entity.ModId, value))
					{
						Entity.ModId = value;
						AddConditionalIsDirty();

						OnModIdChanged();
					}

					RaisePropertyChanged(() => ModId);
				}
			}
		}

		public string Originator
		{
			get { return Entity?.Originator; }
			set
			{
				if (Entity != null)
				{
					OnOriginatorChanging(ref value);

					if (!Equals(Entity.Originator, value))
					{
						Entity.Originator = value;
						AddConditionalIsDirty();

						OnOriginatorChanged();
					}

					RaisePropertyChanged(() => Originator);
				}
			}
		}

		public int ReferenceNumber
		{
			// Without an entity this reads 0, which no real reference number can be told apart
			// from.
			get { return Entity != null ? Entity.ReferenceNumber : 0; }
			set
			{
				if (Entity != null)
				{
					OnReferenceNumberChanging(ref value);

					// Both ints are boxed for object.Equals, which still compares them by value.
					if (!Equals(Entity.ReferenceNumber, value))
					{
						Entity.ReferenceNumber = value;
						AddConditionalIsDirty();

						OnReferenceNumberChanged();
					}

					RaisePropertyChanged(() => ReferenceNumber);
				}
			}
		}

		public string StatusId
		{
			get { return Entity?.StatusId; }
			set
			{
				if (Entity != null)
				{
					OnStatusIdChanging(ref value);

					if (!Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();

						OnStatusIdChanged();
					}

					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		public string Status
		{
			get { return Entity?.Status; }
			set
			{
				if (Entity != null)
				{
					OnStatusChanging(ref value);

					if (!Equals(Entity.Status, value))
					{
						Entity.Status = value;
						AddConditionalIsDirty();

						OnStatusChanged();
					}

					RaisePropertyChanged(() => Status);
				}
			}
		}

		public DateTime RequestDate
		{
			// With no entity this yields default(DateTime), which is DateTime.MinValue, not null.
			get { return Entity?.RequestDate ?? default(DateTime); }
			set
			{
				if (Entity != null)
				{
					OnRequestDateChanging(ref value);

					if (!Equals(Entity.RequestDate, value))
					{
						Entity.RequestDate = value;
						AddConditionalIsDirty();

						OnRequestDateChanged();
					}

					RaisePropertyChanged(() => RequestDate);
				}
			}
		}

		public DateTime? ProposedStartDate
		{
			get { return Entity?.ProposedStartDate; }
			set
			{
				if (Entity != null)
				{
					OnProposedStartDateChanging(ref value);

					// Equals treats two nulls as equal, so clearing an already empty date changes
					// nothing.
					if (!Equals(Entity.ProposedStartDate, value))
					{
						Entity.ProposedStartDate = value;
						AddConditionalIsDirty();

						OnProposedStartDateChanged();
					}

					RaisePropertyChanged(() => ProposedStartDate);
				}
			}
		}

		public DateTime? EstimatedStartDate
		{
			get { return Entity?.EstimatedStartDate; }
			set
			{
				if (Entity != null)
				{
					OnEstimatedStartDateChanging(ref value);

					if (!Equals(Entity.EstimatedStartDate, value))
					{
						Entity.EstimatedStartDate = value;
						AddConditionalIsDirty();

						OnEstimatedStartDateChanged();
					}

					RaisePropertyChanged(() => EstimatedStartDate);
				}
			}
		}

		public int RiskFactor
		{
			// A missing entity reads as risk factor 0, which SetRiskColorKPI maps to KPIC through
			// its default branch.
			get { return Entity != null ? Entity.RiskFactor : 0; }
			set
			{
				if (Entity != null)
				{
					OnRiskFactorChanging(ref value);

					if (!Equals(Entity.RiskFactor, value))
					{
						Entity.RiskFactor = value;
						AddConditionalIsDirty();

						OnRiskFactorChanged();
					}

					RaisePropertyChanged(() => RiskFactor);
				}
			}
		}

		public string RiskFactorDescription
		{
			get { return Entity?.RiskFactorDescription; }
			set
			{
				if (Entity != null)
				{
					OnRiskFactorDescriptionChanging(ref value);

					if (!Equals(Entity.RiskFactorDescription, value))
					{
						Entity.RiskFactorDescription = value;
						AddConditionalIsDirty();

						OnRiskFactorDescriptionChanged();
					}

					RaisePropertyChanged(() => RiskFactorDescription);
				}
			}
		}

		public string NameOfChange
		{
			get { return Entity?.NameOfChange; }
			set
			{
				if (Entity != null)
				{
					OnNameOfChangeChanging(ref value);

					if (!Equals(Entity.NameOfChange, value))
					{
						Entity.NameOfChange = value;
						AddConditionalIsDirty();

						OnNameOfChangeChanged();
					}

					RaisePropertyChanged(() => NameOfChange);
				}
			}
		}

		public string TypeName
		{
			get { return Entity?.TypeName; }
			set
			{
				if (Entity != null)
				{
					OnTypeNameChanging(ref value);

					if (!Equals(Entity.TypeName, value))
					{
						Entity.TypeName = value;
						AddConditionalIsDirty();

						OnTypeNameChanged();
					}

					RaisePropertyChanged(() => TypeName);
				}
			}
		}

		public string CategoryName
		{
			get { return Entity?.CategoryName; }
			set
			{
				if (Entity != null)
				{
					OnCategoryNameChanging(ref value);

					if (!Equals(Entity.CategoryName, value))
					{
						Entity.CategoryName = value;
						AddConditionalIsDirty();

						OnCategoryNameChanged();
					}

					RaisePropertyChanged(() => CategoryName);
				}
			}
		}

		public string ObjectOfChange
		{
			get { return Entity?.ObjectOfChange; }
			set
			{
				if (Entity != null)
				{
					OnObjectOfChangeChanging(ref value);

					if (!Equals(Entity.ObjectOfChange, value))
					{
						Entity.ObjectOfChange = value;
						AddConditionalIsDirty();

						OnObjectOfChangeChanged();
					}

					RaisePropertyChanged(() => ObjectOfChange);
				}
			}
		}

		/// <summary>
		/// Holds the default KPI value until SetStatusKPI assigns it.
		/// </summary>
		private KPI _statusKPI;
		/// <summary>
		/// Read-only; a binding learns of a new value only through the notification raised in
		/// SetStatusKPI.
		/// </summary>
		public KPI StatusKPI
		{
			get => _statusKPI;
		}

		private KPI _riskColorKPI;
		/// <summary>
		/// Read-only; refreshed only by SetRiskColorKPI.
		/// </summary>
		public KPI RiskColorKPI
		{
			get => _riskColorKPI;
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Creates a blank entity marked as new. The caller decides whether dirty marking starts at
		/// once, and validation runs on each property change.
		/// </summary>
		public LinkedWorkPlanningMocResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new LinkedWorkPlanningMocResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Wraps an existing entity. Unlike the other constructor, it calls neither OnCreated nor
		/// OnInitialised.
		/// </summary>
		public LinkedWorkPlanningMocResponseViewModel(LinkedWorkPlanningMocResponse entity, INavigationContext context)
		    : base(entity, context, false, true, true)
		{
		}
		#endregion

		#region Private Method(s)

		/// <summary>
		/// Maps RiskFactor to a colour band in pairs: 1–2 give KPIC, 3–4 give KPIB, 5–6 give KPID.
		/// Any other value, such as 0 or 7, also gives KPIC, so low and out-of-range factors look
		/// the same.
		/// </summary>
		private void SetRiskColorKPI()
		{
			switch (RiskFactor)
			{
				case 1:
				case 2:
					_riskColorKPI = KPI.KPIC;
					break;
				case 3:
				case 4:
					_riskColorKPI = KPI.KPIB;
					break;
				case 5:
				case 6:
					_riskColorKPI = KPI.KPID;
					break;
				default:
					_riskColorKPI = KPI.KPIC;
					break;
			}
			// The notification is needed because RiskColorKPI has no setter to raise it.
			RaisePropertyChanged(() => RiskColorKPI);
		}

		private void SetStatusKPI()
		{
			// Starting from KPIC means a null StatusId, or one matching no listed status, ends as
			// KPIC.
			_statusKPI = KPI.KPIC;

			// StatusId is checked against each MOCStatus key in turn and the first match wins.
			// ToClosePending, Closed, PendingShore, PendingVessel, Rejected and RevisionVessel
			// give KPIA; Implementation gives KPIB; Open and Cancelled give KPIC.
			if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.ToClosePending))
			{
				_statusKPI = KPI.KPIA;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Closed))
			{
				_statusKPI = KPI.KPIA;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Implementation))
			{
				_statusKPI = KPI.KPIB;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Open))
			{
				_statusKPI = KPI.KPIC;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.PendingShore))
			{
				_statusKPI = KPI.KPIA;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.PendingVessel))
			{
				_statusKPI = KPI.KPIA;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Rejected))
			{
				_statusKPI = KPI.KPIA;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.RevisionVessel))
			{
				_statusKPI = KPI.KPIA;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Cancelled))
			{
				_statusKPI = KPI.KPIC;
			}
			// Raised even when the status band is unchanged.
			RaisePropertyChanged(() => StatusKPI);
		}
		#endregion
		/// <summary>
		/// Hooks that another part of this partial class may implement. Without an implementing
		/// declaration the calls do nothing and a ref value passes through unchanged.
		/// </summary>
		partial void OnVmaIdChanging(ref string value);
		partial void OnVmaIdChanged();
		partial void OnModIdChanging(ref string value);
		partial void OnModIdChanged();
		partial void OnOriginatorChanging(ref string value);
		partial void OnOriginatorChanged();
		partial void OnReferenceNumberChanging(ref int value);
		partial void OnReferenceNumberChanged();
		partial void OnStatusIdChanging(ref string value);
		partial void OnStatusIdChanged();
		partial void OnStatusChanging(ref string value);
		partial void OnStatusChanged();
		partial void OnRequestDateChanging(ref DateTime value);
		partial void OnRequestDateChanged();
		partial void OnProposedStartDateChanging(ref DateTime? value);
		partial void OnProposedStartDateChanged();
		partial void OnEstimatedStartDateChanging(ref DateTime? value);
		partial void OnEstimatedStartDateChanged();
		partial void OnRiskFactorChanging(ref int value);
		partial void OnRiskFactorChanged();
		partial void OnRiskFactorDescriptionChanging(ref string value);
		partial void OnRiskFactorDescriptionChanged();
		partial void OnNameOfChangeChanging(ref string value);
		partial void OnNameOfChangeChanged();
		partial void OnTypeNameChanging(ref string value);
		partial void OnTypeNameChanged();
		partial void OnCategoryNameChanging(ref string value);
		partial void OnCategoryNameChanged();
		partial void OnObjectOfChangeChanging(ref string value);
		partial void OnObjectOfChangeChanged();
	}
}
