/*
 * Manages the editable list of other meeting attendees for a JSA; each attendee is a
 * JSACrewDetailViewModel flagged IsOtherAttendee. Items come from Create or AddAttendees, and both
 * attach the same three callbacks. Through them, item changes re-raise command state, notify the
 * owner through ExternalChanges and keep the select-all flag up to date. Deletion is soft: a
 * confirmed Remove marks selected, unacknowledged attendees as IsDeleted, and the count and
 * selection rules skip deleted items. OtherAttendeesCount is recomputed after AddAttendees,
 * UpdateItem and a confirmed removal.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class JsaCrewCollectionViewModel : BaseEditableCollection<JSACrewDetailViewModel>
    {

        #region Public Variables
        /// <summary>
        /// ExternalChanges is raised after attendee data or the list changes, so the owning view
        /// model can react. OnItemCreated receives each item built by Create before it is returned.
        /// </summary>
        public Action ExternalChanges;
        public Action<Object> OnItemCreated;
        #endregion

        #region Private Variables
        private int _otherAttendeesCount;
        private bool _isSelectAllAttendees = false;
        private RelayCommand _removeCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Counts the attendees not marked deleted. It has no setter and changes only through
        /// UpdateAttendeesCounts, which raises its notification.
        /// </summary>
        public int OtherAttendeesCount
        {
            get { return _otherAttendeesCount; }
        }

        /// <summary>
        /// A new value selects or deselects every non-deleted attendee. The items are touched only
        /// when Set reports a change.
        /// </summary>
        public bool IsSelectAllAttendees
        {
            get { return _isSelectAllAttendees; }
            set
            {
                if (Set(() => IsSelectAllAttendees, ref _isSelectAllAttendees, value))
                {
                    SelectAllAttendeesAction();
                }
            }
        }

        public RelayCommand RemoveCommand
        {
            get
            {
                // Created on first access. RaiseCommandChanges checks the field, so it never
                // forces the command to be created.
                return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove));
            }
        }
        #endregion

        #region Constructor
        public JsaCrewCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        public JsaCrewCollectionViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                
            }
        }
        #endregion

        #region Override Methods
        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// Wires the same callbacks as AddAttendees, then passes the new item to OnItemCreated
        /// before returning it.
        /// </summary>
        public override object Create()
        {
            var returnModel = new JSACrewDetailViewModel(NavigationContext)
            {
                ExternalChanges = RaiseExternalChanges,
                OnSelected = RaiseCommandChanges,
                IsOtherAttendee = true,
                OnSelectAllChanged = SetIsAllAttendeesSelected
            };

            OnItemCreated?.Invoke(returnModel);

            return returnModel;
        }

        protected override void RaiseCommandChanges()
        {
            if (_removeCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the count before the base update runs.
        /// </summary>
        protected override void UpdateItem(JSACrewDetailViewModel item)
        {
            UpdateAttendeesCounts();
            base.UpdateItem(item);
        }

        protected override bool ValidateItem(JSACrewDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        public void AddAttendees(List<JSACrewDetail> items)
        {
            
            if (items != null && items.Any())
            {
                items.ForEach(item =>
                {
                    Add(new JSACrewDetailViewModel(item, NavigationContext)
                    {
                        ExternalChanges = RaiseExternalChanges,
                        OnSelected = RaiseCommandChanges,
                        IsOtherAttendee = true,
                        OnSelectAllChanged = SetIsAllAttendeesSelected
                    });
                });
            }
            UpdateAttendeesCounts();
        }

        #endregion

        #region Private Methods
        private void UpdateAttendeesCounts()
        {
            _otherAttendeesCount = Items != null ? Items.Count(attendee => !attendee.IsDeleted) : 0;
            RaisePropertyChanged(() =>OtherAttendeesCount);
        }

        /// <summary>
        /// An attendee counts as unacknowledged only when all three answers are unset, and a null
        /// attendee is treated the same way. Once any answer is given, the attendee can no longer
        /// be removed.
        /// </summary>
        private bool CheckAcknowledgeStatus (JSACrewDetailViewModel attendee)
        {
            if (attendee != null)
            {
                return !attendee.HasMeetingAttended.HasValue && !attendee.HasSatisfiedWithPrecaution.HasValue && !attendee.HasWorkInstructionUnderstood.HasValue;
            }
            return true;
        }
        /// <summary>
        /// Enabled when at least one attendee is selected, not deleted and unacknowledged.
        /// </summary>
        private bool CanRemove()
        {
            return Items != null && Items.Any(attendee => !attendee.IsDeleted && attendee.IsSelected && CheckAcknowledgeStatus(attendee));
        }

        private void Remove()
        {
            VMService.DialogService.Confirm(GetRemoveConfirmationParameters());
        }

        private DialogParameters GetRemoveConfirmationParameters()
        {
            return new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnRemoveConfirmationClosed
            };
        }

        /// <summary>
        /// Only a "Yes" (true) goes ahead; false or null closes without change. Selected attendees
        /// who have acknowledged are skipped and stay selected. For example, with three selected
        /// and one having HasMeetingAttended set, two are marked deleted and one remains. Deleted
        /// items stay in Items, so the count and selection logic keep filtering on IsDeleted.
        /// </summary>
        private void OnRemoveConfirmationClosed(bool? shouldDelete)
        {
            if (Equals(shouldDelete, true))
            {
                if (Items != null && Items.Any(attendee => attendee.IsSelected))
                {
                    Items.Where(attendee => attendee.IsSelected && CheckAcknowledgeStatus(attendee)).ToList().ForEach(attendee =>
                {
                    attendee.IsDeleted = true;
                    attendee.IsSelected = false;
                });
                    UpdateAttendeesCounts();
                RaiseExternalChanges();
                VMService.DialogService.AlertOnUI(MessageType.Information, "Other meeting attendee deleted successfully.");
            }
            }
        }

        /// <summary>
        /// Refreshes command state before notifying the owner, so RemoveCommand is current when the
        /// owner reacts.
        /// </summary>
        private void RaiseExternalChanges()
        {
            RaiseCommandChanges();
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Deleted attendees keep their selection state untouched. After selecting, the field is
        /// set to true directly, so it ends true whatever item callbacks wrote during the loop.
        /// Notifications for the flag and the commands are then raised once.
        /// </summary>
        private void SelectAllAttendeesAction()
        {
            if (IsSelectAllAttendees)
            {
                Items.Where(attendee => !attendee.IsDeleted)
                        .Select(attendee => attendee)
                        .ToList()
                        .ForEach(attendee => attendee.IsSelected = true);
                _isSelectAllAttendees = true;
            }
            else
            {
                Items.Where(attendee => !attendee.IsDeleted)
                        .Select(attendee => attendee)
                        .ToList()
                        .ForEach(attendee => attendee.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAllAttendees);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Assigned to each item as OnSelectAllChanged. The flag is true only when at least one
        /// non-deleted attendee exists and all of them are selected, so an empty or all-deleted
        /// list gives false. The field is written directly rather than through the property, so
        /// recomputing the flag does not select or deselect items.
        /// </summary>
        private void SetIsAllAttendeesSelected()
        {
            _isSelectAllAttendees = Items.Any(attendee => !attendee.IsDeleted) && Items.Where(attendee => !attendee.IsDeleted)
                                                                                       .Select(undeletedAttendee => undeletedAttendee)
                                                                                       .All(undeletedAttendee => undeletedAttendee.IsSelected);
            RaisePropertyChanged(() => IsSelectAllAttendees);
        }

        #endregion

        #region Clean up
        /// <summary>
        /// Drops the owner callbacks and the command before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = default;
            OnItemCreated = default;
            _removeCommand = default;
            base.Cleanup();
        }

        #endregion
    }

}
