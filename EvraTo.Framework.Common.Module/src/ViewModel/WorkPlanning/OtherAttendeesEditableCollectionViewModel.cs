/*
 * Holds the editable list of "other" meeting attendee rows for a work plan and keeps the row
 * count, the command state and the owning screen in step with it. The constructor fills the list
 * from the plan's own attendees or, if the plan has none, from the job safety analysis attendees
 * that are not deleted. Each row flags itself as an other attendee and reports selection changes
 * back here. Removal is a soft delete: after the user confirms a dialog, the selected rows are
 * marked IsDeleted and stay in Items, and every count and check skips them. Edits and removals are
 * reported to the owner through two optional callbacks, which Cleanup detaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;

using Microsoft.Practices.ObjectBuilder2;

using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
	public partial class OtherAttendeesEditableCollectionViewModel : BaseEditableCollection<WorkPlanningCrewListResponseViewModel>
	{
		#region Private Member(s)
		/// <summary>
		/// Callback from the owner, run after any row update or removal.
		/// </summary>
		private Action _externalChanges;
		/// <summary>
		/// Public so the owner can attach it after construction; it runs alongside
		/// _externalChanges.
		/// </summary>
		public Action RaiseToolboxAcknowledgementEnability;
		private DateTime? _planDate;
		private DateTime? _estimatedCompletionDate;
		/// <summary>
		/// Number of rows not marked deleted, recomputed by UpdateAttendeesCounts.
		/// </summary>
		private int _otherAttendeesCount;
		/// <summary>
		/// When true, OnSelectionChanged leaves the acknowledgement flags of the rows untouched.
		/// </summary>
		private bool _toolboxTalkWithPinAndPassword;
		#endregion

		#region Public Properties

		public int OtherAttendeesCount
		{
			get { return _otherAttendeesCount; }
		}

		private RelayCommand _removeCommand;
		public RelayCommand RemoveCommand
		{
			get
			{
				// Created on first access. RaiseCommandChanges checks the field so that it does
				// not create the command merely to notify it.
				return _removeCommand ?? (_removeCommand = new RelayCommand(execute: Remove,
					canExecute: CanRemove));
			}
		}

		#endregion

		#region Constructors

		public OtherAttendeesEditableCollectionViewModel(INavigationContext context,
															Action externalChanges, 
															List<WorkPlanningCrewListResponse> otherAttendeeList,
															List<JSACrewDetail> jsaOtherMeetingAttendees,
															bool toolboxTalkWithPinAndPassword,
															DateTime? planDate,
															DateTime? estimatedCompletionDate)
			: base(context)
		{
			_externalChanges = externalChanges;
			// Rows are added before the flag and dates are stored, so anything that runs during
			// AddAttendees sees them at their defaults (false and null).
			AddAttendees(otherAttendeeList, jsaOtherMeetingAttendees);
			_toolboxTalkWithPinAndPassword = toolboxTalkWithPinAndPassword;
			_planDate = planDate;
			_estimatedCompletionDate = estimatedCompletionDate;
		}

		public OtherAttendeesEditableCollectionViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			// Runs only with the design-time context and sets up no rows.
			if (IsInDesignMode)
			{
			}
		}
		#endregion

		#region Overridden Method(s)
		protected override void RaiseCommandChanges()
		{
			// Skips the notification if no view has requested the command yet.
			if (_removeCommand != null)
			{
				RemoveCommand.RaiseCanExecuteChanged();
			}
			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Counts and the owner are refreshed before the base handles the item, so the owner's
		/// callbacks see the updated count.
		/// </summary>
		protected override void UpdateItem(WorkPlanningCrewListResponseViewModel item)
		{
			UpdateAttendeesCounts();
			RaiseExternalChanges();
			RaiseCommandChanges();
			base.UpdateItem(item);
		}

		protected override bool ValidateItem(WorkPlanningCrewListResponseViewModel item,
												IDictionary<string, object> oldValues)
		{ 
			// Defers entirely to the row's own validation; the old values are not consulted.
			return item.Validate();
		}
		#endregion
		#region Private Method(s)

		private void OnSelectionChanged()
		{
			// Resets acknowledgements only when there is at least one live row and the
			// PIN/password mode is off. For example, a live row with IsMeetingAttended not true
			// and IsSatisfied true gets both IsInstructionUnderstood and IsSatisfied set to false.
			// A row marked attended keeps its flags.
			if (Items != null && Items.Any(x => !x.IsDeleted) && !_toolboxTalkWithPinAndPassword)
			{
				Items.ForEach(x =>
				{
					if (!x.IsDeleted && x.IsMeetingAttended != true && (x.IsInstructionUnderstood == true || x.IsSatisfied == true))
					{
						x.IsInstructionUnderstood = false;
						x.IsSatisfied = false;
					}
				});
			}
			RaiseCommandChanges();
		}

		/// <summary>
		/// Shows the other attendees already on the plan; a plan with none yet starts from the other
		/// meeting attendees of its job safety analysis. Each row reports its selection back to the
		/// list.
		/// </summary>
		private void AddAttendees(List<WorkPlanningCrewListResponse> otherAttendeeList, List<JSACrewDetail> jsaOtherMeetingAttendees)
		{
			var attendees = new List<WorkPlanningCrewListResponse>();
			// A non-empty plan list is used as is, including any rows already marked deleted; the
			// job safety analysis list is only a fallback.
			if (otherAttendeeList != null && otherAttendeeList.Any())
			{
				attendees.AddRange(otherAttendeeList);
			}
			else if (jsaOtherMeetingAttendees != null && jsaOtherMeetingAttendees.Any())
			{
				// Deleted job safety analysis entries are dropped. For example, 3 entries with one
				// deleted give 2 rows.
				attendees.AddRange(jsaOtherMeetingAttendees.Where(x => !x.IsDeleted).Select(x => new WorkPlanningCrewListResponse()
				{
					OtherIdentityNo = x.OtherIdentityNo,
					OtherCrewName = x.OtherCrewName,
					OtherPosition = x.OtherPosition,
					OtherCompany = x.OtherCompany,
					Notes = x.Notes,
					IsMeetingAttended = x.HasMeetingAttended,
					IsInstructionUnderstood = x.HasWorkInstructionUnderstood,
					IsSatisfied = x.HasSatisfiedWithPrecaution,
					AcknowledgedOn = x.AcknowledgedOn
				}));
			}

			if (attendees.Any())
			{
				AddRange(attendees.Select(x => new WorkPlanningCrewListResponseViewModel(x, NavigationContext)
				{
					IsOtherAttendee = true,
					OnSelected = OnSelectionChanged
				}));
			}
			UpdateAttendeesCounts();
		}

		private void UpdateAttendeesCounts()
		{
			// Yields 0 when Items is null.
			_otherAttendeesCount = Items?.Count(attendee => !attendee.IsDeleted) ?? 0;
			RaisePropertyChanged(() => OtherAttendeesCount);
		}

		#region Remove(s)

		private bool CanRemove()
		{
			// Selected rows that are already deleted do not enable Remove.
			return Items != null && Items.Any(attendee => !attendee.IsDeleted && attendee.IsSelected);
		}

		private void Remove()
		{
			// Only shows the dialog; the rows are deleted in OnRemoveConfirmationClosed once it
			// closes.
			VMService.DialogService.Confirm(GetRemoveConfirmationParameters());
		}

		private DialogParameters GetRemoveConfirmationParameters()
		{
			return new DialogParameters
			{
				Content = "Are you sure you want to delete the selected item(s)?",
				CancelButtonContent = "No",
				OkButtonContent = "Yes",
				Closed = OnRemoveConfirmationClosed,
			};
		}

		private void OnRemoveConfirmationClosed(bool? shouldDelete)
		{
			// A dismissed dialog passes null and a "No" passes false; neither deletes anything.
			if (Equals(shouldDelete, true))
			{
				if (Items != null && Items.Any(attendee => attendee.IsSelected))
				{
					// ToList takes a snapshot before the flags change. Clearing IsSelected leaves
					// no selection behind, so CanRemove turns false.
					Items.Where(attendee => attendee.IsSelected)
						.ToList()
						.ForEach(attendee =>
					                   {
						                   attendee.IsDeleted = true;
						                   attendee.IsSelected = false;
					                   });

					UpdateAttendeesCounts();
					RaiseExternalChanges();
					RaiseCommandChanges();
					VMService.DialogService
						.AlertOnUI(MessageType.Success, "Other meeting attendee deleted successfully.");
				}
			}
		}
		#endregion

		#endregion

		#region External Action

		private void RaiseExternalChanges()
		{
			// Either callback may be absent, so each is checked on its own.
			if (_externalChanges != null)
			{
				_externalChanges();
			}

			if (RaiseToolboxAcknowledgementEnability != null)
			{
				RaiseToolboxAcknowledgementEnability();
			}
		}

		#endregion

		#region Cleanup

		public override void Cleanup()
		{
			// Dropping the callbacks stops this list from calling back into the owner after
			// cleanup.
			_externalChanges = null;

			if (RaiseToolboxAcknowledgementEnability != null)
			{
				RaiseToolboxAcknowledgementEnability = null;
			}

			_removeCommand = null;
			base.Cleanup();
		}
		#endregion
	}
}
