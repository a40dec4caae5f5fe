/*
 * Wraps an OfficeHazOccNotification entity as a bindable view model: each property reads from and
 * writes to the wrapped Entity, marks the view model dirty only when a value really changes, and
 * raises change notification for the view. Every setter brackets the write with a Changing hook,
 * which may rewrite the incoming value, and a Changed hook that runs after the write; both kinds
 * are declared as partial methods at the end. Saving passes the entity to the hazocc data service,
 * and CreateValidations holds the required-field rules for the advice date, the comments and the
 * notifier name.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
	public partial class OfficeHazOccNotificationViewModel : BaseEntityWrapper<OfficeHazOccNotification>
	{
		#region Input Properties
		public string InnId
		{
			get { return (Entity != null) ? Entity.InnId : default(string); }
			set
			{
				// With no Entity the setter drops the value and raises nothing, and the getter
				// returns null; every property below follows this same pattern.
				if (Entity != null)
				{
					// The hook runs before the comparison and takes the value by ref, so whatever
					// it leaves there is what gets compared and stored.
					OnInnIdChanging(ref value);
					// Object.Equals copes with null on either side, so null to null counts as no
					// change and neither marks dirty nor calls OnInnIdChanged.
					if (!Object.Equals(Entity.InnId, value))
					{
						Entity.InnId = value;
						AddConditionalIsDirty();
						OnInnIdChanged();
					}
					// Raised even when nothing changed, so a bound control is refreshed with the
					// stored value, for example after the Changing hook has altered the input.
					RaisePropertyChanged(() => InnId);
				}
			}
		}
		public string ImrId
		{
			get { return (Entity != null) ? Entity.ImrId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnImrIdChanging(ref value);
					if (!Object.Equals(Entity.ImrId, value))
					{
						Entity.ImrId = value;
						AddConditionalIsDirty();
						OnImrIdChanged();
					}
					RaisePropertyChanged(() => ImrId);
				}
			}
		}
		public string Comments
		{
			get { return (Entity != null) ? Entity.Comments : default(string); }
			set
			{
				if (Entity != null)
				{
					OnCommentsChanging(ref value);
					if (!Object.Equals(Entity.Comments, value))
					{
						Entity.Comments = value;
						AddConditionalIsDirty();
						OnCommentsChanged();
					}
					RaisePropertyChanged(() => Comments);
				}
			}
		}
		public string Company
		{
			get { return (Entity != null) ? Entity.Company : default(string); }
			set
			{
				if (Entity != null)
				{
					OnCompanyChanging(ref value);
					if (!Object.Equals(Entity.Company, value))
					{
						Entity.Company = value;
						AddConditionalIsDirty();
						OnCompanyChanged();
					}
					RaisePropertyChanged(() => Company);
				}
			}
		}
		public DateTime? DateAdv
		{
			get { return (Entity != null) ? Entity.DateAdv : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnDateAdvChanging(ref value);
					// The nullable dates are boxed for Object.Equals, so setting the same date and
					// time twice is not a change, while moving from null to any date is.
					if (!Object.Equals(Entity.DateAdv, value))
					{
						Entity.DateAdv = value;
						AddConditionalIsDirty();
						OnDateAdvChanged();
					}
					RaisePropertyChanged(() => DateAdv);
				}
			}
		}
		public DateTime? DateClosed
		{
			get { return (Entity != null) ? Entity.DateClosed : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnDateClosedChanging(ref value);
					if (!Object.Equals(Entity.DateClosed, value))
					{
						Entity.DateClosed = value;
						AddConditionalIsDirty();
						OnDateClosedChanged();
					}
					RaisePropertyChanged(() => DateClosed);
				}
			}
		}
		/// <summary>
		/// Null, false and true are three distinct states here; going from null to false counts as
		/// a change and marks the view model dirty.
		/// </summary>
		public bool? Deleted
		{
			get { return (Entity != null) ? Entity.Deleted : default(bool?); }
			set
			{
				if (Entity != null)
				{
					OnDeletedChanging(ref value);
					if (!Object.Equals(Entity.Deleted, value))
					{
						Entity.Deleted = value;
						AddConditionalIsDirty();
						OnDeletedChanged();
					}
					RaisePropertyChanged(() => Deleted);
				}
			}
		}
		public string NotificationBy
		{
			get { return (Entity != null) ? Entity.NotificationBy : default(string); }
			set
			{
				if (Entity != null)
				{
					OnNotificationByChanging(ref value);
					if (!Object.Equals(Entity.NotificationBy, value))
					{
						Entity.NotificationBy = value;
						AddConditionalIsDirty();
						OnNotificationByChanged();
					}
					RaisePropertyChanged(() => NotificationBy);
				}
			}
		}
		/// <summary>
		/// Unlike NotificationBy, neither this nor NotificationBySurname has a validation rule, so
		/// either may stay blank.
		/// </summary>
		public string NotificationByForename
		{
			get { return (Entity != null) ? Entity.NotificationByForename : default(string); }
			set
			{
				if (Entity != null)
				{
					OnNotificationByForenameChanging(ref value);
					if (!Object.Equals(Entity.NotificationByForename, value))
					{
						Entity.NotificationByForename = value;
						AddConditionalIsDirty();
						OnNotificationByForenameChanged();
					}
					RaisePropertyChanged(() => NotificationByForename);
				}
			}
		}
		public string NotificationBySurname
		{
			get { return (Entity != null) ? Entity.NotificationBySurname : default(string); }
			set
			{
				if (Entity != null)
				{
					OnNotificationBySurnameChanging(ref value);
					if (!Object.Equals(Entity.NotificationBySurname, value))
					{
						Entity.NotificationBySurname = value;
						AddConditionalIsDirty();
						OnNotificationBySurnameChanged();
					}
					RaisePropertyChanged(() => NotificationBySurname);
				}
			}
		}
		#endregion Input Properties

		#region Input Arguments
		#endregion Input Arguments

		#region Input Commands Properties
		#endregion Input Commands Properties

		#region Constructors
		/// <summary>
		/// Starts from a new OfficeHazOccNotification, so Entity is set and the property setters
		/// take effect straight away.
		/// </summary>
		public OfficeHazOccNotificationViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new OfficeHazOccNotification(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		#endregion Constructors

		#region TestData
		#endregion

		#region Entity Execute Methods
		/// <summary>
		/// Overrides the base save step by awaiting the hazocc service and returning its update
		/// response unchanged.
		/// </summary>
		protected override async Task<UpdateResponse<OfficeHazOccNotification>> ExecuteSave(OfficeHazOccNotification entity, CancellationToken token)
		{
			return await VMService.DataService.VesselHazoccService.SaveOfficeHazOccNotification(entity, token);
		}
		#endregion Entity Execute Methods

		#region Validation Implementation
		/// <summary>
		/// create validation rule for single or multi-property comparison
		/// </summary>
		private void CreateValidations()
		{
			// The advice date is required: a null DateAdv yields the shared blank-date message,
			// any date yields an empty string.
			AddPropertyValidation(() => DateAdv, () =>
			{
				if (!DateAdv.HasValue)
					return Messages.DateBlankMessage;
				return string.Empty;
			});
			// IsNullOrWhiteSpace rejects null, empty and spaces only, so a comment of three spaces
			// fails just like a missing one.
			AddPropertyValidation(() => Comments, () => { 
				if (string.IsNullOrWhiteSpace(Comments))
				{
					return Messages.CommentBlankMessage;
				}
				return string.Empty;
			});
			AddPropertyValidation(() => NotificationBy, () =>
			{
				if (string.IsNullOrWhiteSpace(NotificationBy))
				{
					// The message is written inline here, unlike the two rules above, which take
					// theirs from Messages.
					return "Name cannot be blank.";
				}
				return string.Empty;
			});
		}
		#endregion
		/// <summary>
		/// Hooks called by the setters above; a partial void method with no implementing
		/// declaration is removed together with its calls.
		/// </summary>
		partial void OnInnIdChanging(ref string value);
		partial void OnInnIdChanged();
		partial void OnImrIdChanging(ref string value);
		partial void OnImrIdChanged();
		partial void OnCommentsChanging(ref string value);
		partial void OnCommentsChanged();
		partial void OnCompanyChanging(ref string value);
		partial void OnCompanyChanged();
		partial void OnDateAdvChanging(ref DateTime? value);
		partial void OnDateAdvChanged();
		partial void OnDateClosedChanging(ref DateTime? value);
		partial void OnDateClosedChanged();
		partial void OnDeletedChanging(ref bool? value);
		partial void OnDeletedChanged();
		partial void OnNotificationByChanging(ref string value);
		partial void OnNotificationByChanged();
		partial void OnNotificationByForenameChanging(ref string value);
		partial void OnNotificationByForenameChanged();
		partial void OnNotificationBySurnameChanging(ref string value);
		partial void OnNotificationBySurnameChanged();
	}
}
