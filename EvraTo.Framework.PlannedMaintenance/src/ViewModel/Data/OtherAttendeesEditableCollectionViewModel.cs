/*
 * Keeps the list of other meeting attendees, which is edited in place and never loaded, since
 * RefreshItems fetches nothing. Create adds a CrewDetailDummyEntityViewModel flagged as an other
 * attendee. Remove asks for confirmation and then soft-deletes the selected items by setting
 * IsDeleted. Each add or delete calls the external callback so the owning meeting can mark itself
 * dirty, and refreshes whether Remove is enabled. OtherAttendeesCount counts only items that are
 * not deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// ViewModel of other meeting attendees' editable collection
    /// </summary>
    public class OtherAttendeesEditableCollectionViewModel : BaseEditableCollection<CrewDetailDummyEntityViewModel>
    {
        #region Properties
        /// <summary>
        /// Delegate to raise meeting entity isdirty flag
        /// </summary>
        private Action _externalChanges;

        /// <summary>
        /// Count of other meeting attendees
        /// </summary>
        private int _otherAttendeesCount = 0;

        /// <summary>
        /// Gets the count of other meeting attendees
        /// </summary>
        public int OtherAttendeesCount => _otherAttendeesCount;

        /// <summary>
        /// Created on first access to RemoveCommand.
        /// </summary>
        private RelayCommand _removeCommand;

        /// <summary>
        /// Command to delete attendee
        /// </summary>
        public RelayCommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove));
        #endregion

        public OtherAttendeesEditableCollectionViewModel(INavigationContext context, Action externalChanges) : base(context)
        {
            _externalChanges = externalChanges;
        }

        /// <summary>
        /// The design-time constructor leaves _externalChanges null, so RaiseExternalChanges does
        /// nothing here.
        /// </summary>
        public OtherAttendeesEditableCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Refreshes the collection; we don't need this for other meeting attendees
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// Marks the collection dirty and notifies the owner before the new item exists. The item's
        /// OnSelected is wired to RaiseCommandChanges, so ticking it re-evaluates CanRemove.
        /// </summary>
        public override object Create()
        {
            AddIsDirty();

            RaiseExternalChanges();
            RaiseCommandChanges();

            return new CrewDetailDummyEntityViewModel(NavigationContext) { OnSelected = RaiseCommandChanges, IsOtherAttendee = true };
        }

        protected override void RaiseCommandChanges()
        {
            // Checks the field so the command is not created only to raise an event.
            if (_removeCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void UpdateItem(CrewDetailDummyEntityViewModel item)
        {
            // The count is recomputed before the base update runs.
            UpdateAttendeesCounts();
            base.UpdateItem(item);
        }

        /// <summary>
        /// Validity depends only on the item's own Validate; oldValues is not used.
        /// </summary>
        protected override bool ValidateItem(CrewDetailDummyEntityViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        private void UpdateAttendeesCounts()
        {
            _otherAttendeesCount = Items == null ? 0 : Items.Where(attendee => attendee.IsDeleted == false).Count();
            RaisePropertyChanged(() => OtherAttendeesCount);
        }

        /// <summary>
        /// Enabled only when at least one attendee is selected and not deleted.
        /// </summary>
        private bool CanRemove()
        {
            return Items != null && Items.Where(attendee => attendee.IsDeleted == false && attendee.IsSelected).Any();
        }

        private void Remove()
        {
            VMService.DialogService.Confirm(GetRemoveConfirmationParameters());
        }

        private DialogParameters GetRemoveConfirmationParameters()
        {
            return new DialogParameters() { Content = "Are you sure you want to delete the selected item(s)?", CancelButtonContent = "No", OkButtonContent = "Yes", Closed = OnRemoveConfirmationClosed };
        }

        private void OnRemoveConfirmationClosed(bool? shouldDelete)
        {
            // Acts only on an explicit true. A false or null result, such as a dismissed dialog,
            // changes nothing.
            if (object.Equals(shouldDelete, true))
            {
                if (Items != null && Items.Where(attendee => attendee.IsSelected).Any())
                {
                    // ToList takes a snapshot first, because the loop clears IsSelected, which the
                    // Where filter reads. Clearing the selection also disables Remove afterwards.
                    Items.Where(attendee => attendee.IsSelected).ToList().ForEach(attendee =>
                    {
                        attendee.IsDeleted = true;
                        attendee.IsSelected = false;
                    });

                    UpdateAttendeesCounts();
                    RaiseExternalChanges();
                    RaiseCommandChanges();
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Other meeting attendee deleted successfully.");
                }
            }
        }

        private void RaiseExternalChanges()
        {
            if (_externalChanges != null)
            {
                _externalChanges();
            }
        }

        /// <summary>
        /// Releases the owner callback and the cached command before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _externalChanges = null;
            _removeCommand = null;
            base.Cleanup();
        }
    }
}
