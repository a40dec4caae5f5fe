/*
 * Wraps a `MocTaskAction` entity as a bindable view model, forwarding each property to the entity.
 * Setters write the value and add the dirty mark only when it differs, raise change notification
 * whenever an entity exists, and do nothing without one. `CreateValidations` registers three
 * property rules: the description must not be blank, the reporting user id must not be blank, and
 * the action date must be set. Each rule returns a message when it fails and `string.Empty`
 * otherwise.
 */
using System;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MocTaskActionViewModel : BaseEntityWrapper<MocTaskAction>
	{
		/// <summary>
		/// Uses the same pattern as every property below: an `object.Equals` check decides whether
		/// to write and add the dirty mark, while `RaisePropertyChanged` runs on any assignment
		/// made while an entity exists.
		/// </summary>
		public string MtaId
		{
			get => Entity?.MtaId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MtaId, value))
					{
						Entity.MtaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MtaId);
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

		public string MtdId
		{
			get => Entity?.MtdId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MtdId, value))
					{
						Entity.MtdId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MtdId);
				}
			}
		}

		public string ActionDescription
		{
			get => Entity?.ActionDescription;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActionDescription, value))
					{
						Entity.ActionDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActionDescription);
				}
			}
		}

		public DateTime? ActionDate
		{
			get => Entity?.ActionDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActionDate, value))
					{
						Entity.ActionDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActionDate);
				}
			}
		}

		public string ReportedByUserId
		{
			get => Entity?.ReportedByUserId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReportedByUserId, value))
					{
						Entity.ReportedByUserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReportedByUserId);
				}
			}
		}

		public string ReportedBy
		{
			get => Entity?.ReportedBy;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReportedBy, value))
					{
						Entity.ReportedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReportedBy);
				}
			}
		}

		/// <summary>
		/// The boolean flags read false when there is no entity, so a missing entity looks the same
		/// as an uncleared, undeleted and incomplete task.
		/// </summary>
		public bool IsCleared
		{
            get => Entity?.IsCleared ?? false;
            set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsCleared, value))
					{
						Entity.IsCleared = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCleared);
				}
			}
		}

		public bool ClearTask
		{
            get => Entity?.ClearTask ?? false;
            set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ClearTask, value))
					{
						Entity.ClearTask = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClearTask);
				}
			}
		}

		public bool IsDeleted
		{
            get => Entity?.IsDeleted ?? false;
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
		
		public bool CompleteTask
		{
            get => Entity?.CompleteTask ?? false;
            set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompleteTask, value))
					{
						Entity.CompleteTask = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompleteTask);
				}
			}
		}

		/// <summary>
		/// Each rule pairs a property selector with a lambda that reads the property's current
		/// value each time it is invoked. A rule therefore reflects the value at evaluation time,
		/// not the value at registration.
		/// </summary>
		private void CreateValidations()
		{
			// `IsNullOrWhiteSpace` treats null, "" and a run of spaces as blank, so "   " fails
			// this rule.
			AddPropertyValidation(() => ActionDescription, () => string.IsNullOrWhiteSpace(ActionDescription) ? $"Description cannot be blank." : string.Empty);

			// The rule checks `ReportedByUserId`, not the `ReportedBy` name, so a filled-in name
			// with no user id still fails.
			AddPropertyValidation(() => ReportedByUserId, () => string.IsNullOrWhiteSpace(ReportedByUserId) ? $"Reported by cannot be blank." : string.Empty);

			// Only null fails this rule. Any set date passes, including `DateTime.MinValue`, and
			// it is not compared with any other date.
			AddPropertyValidation(() => ActionDate, () => (ActionDate == null) ?  Resource.Resources.Messages.DateBlankMessage : string.Empty);
		}
	}
}
