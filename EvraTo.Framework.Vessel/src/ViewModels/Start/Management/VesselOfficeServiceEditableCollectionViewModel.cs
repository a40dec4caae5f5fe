/*
 * Editable collection of vessel office-service rows whose items are supplied by its owner;
 * RefreshItems returns a completed task and loads nothing. Its one added command marks the
 * selected rows as deleted by setting VosDeleted instead of removing them from the collection.
 * After marking, it passes the selected rows to OnSelectedItemsMarksDeleted and re-evaluates the
 * commands. RefreshCommands lets the owner trigger that re-evaluation after changing rows from
 * outside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using Module = EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using System.Threading;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class VesselOfficeServiceEditableCollectionViewModel : BaseEditableCollection<Module.ViewModel.Vessel.VesselOfficeServiceDetailsViewModel>
    {

        /// <summary>
        /// Called with the selected rows each time they are marked deleted; Cleanup clears it.
        /// </summary>
        public Action<IEnumerable<Module.ViewModel.Vessel.VesselOfficeServiceDetailsViewModel>> OnSelectedItemsMarksDeleted;

        public VesselOfficeServiceEditableCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public VesselOfficeServiceEditableCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is fetched here; the items are added to the collection from outside.
            return Task.FromResult<object>(null);
        }

        #region Implementation of RelayCommands

        private RelayCommand _marksDeletedCommand;
        public RelayCommand MarksDeletedCommand
        {
            get { return _marksDeletedCommand ?? (_marksDeletedCommand = new RelayCommand(MarksDeletedService, CanMarksDeletedService)); }
        }

        /// <summary>
        /// Adds the mark-deleted command to the base re-evaluation so its enabled state follows
        /// changes in selection and flags.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_marksDeletedCommand != null)
                _marksDeletedCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion


        #region Logic Service

        /// <summary>
        /// mark records as deleted
        /// </summary>
        private void MarksDeletedService()
        {
            // Checked again because the method can be reached while the command is disabled; with
            // nothing to mark, no flag changes and no handler runs.
            if (CanMarksDeletedService())
            {
                // Every selected row is flagged, including rows already flagged, which stay true.
                foreach (var item in SelectedItems.OfType<Module.ViewModel.Vessel.VesselOfficeServiceDetailsViewModel>())
                {
                    item.VosDeleted = true;
                }

                // The sequence is filtered lazily, so the handler sees SelectedItems as they are
                // when it enumerates them.
                RaiseSelectedItemsMarksDeleted(SelectedItems.OfType<Module.ViewModel.Vessel.VesselOfficeServiceDetailsViewModel>());
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Can mark records as deleted
        /// </summary>
        private bool CanMarksDeletedService()
        {
            // Example: two rows selected with one already flagged gives true; with both flagged it
            // gives false, and with no selection it gives false.
            return SelectedItems != null && SelectedItems.OfType<Module.ViewModel.Vessel.VesselOfficeServiceDetailsViewModel>().Any(obj => obj.VosDeleted != true);
        }
        #region RaiseMessages
        private void RaiseSelectedItemsMarksDeleted(IEnumerable<Module.ViewModel.Vessel.VesselOfficeServiceDetailsViewModel> items)
        {
            if (OnSelectedItemsMarksDeleted != null)
                OnSelectedItemsMarksDeleted(items);
        }
        #endregion

        public void RefreshCommands()
        {
            // Public entry point so the owner can refresh the command states after changing rows
            // or the selection.
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if(_marksDeletedCommand != null)
            {
                _marksDeletedCommand = null;
            }
            if(OnSelectedItemsMarksDeleted != null)
            {
                OnSelectedItemsMarksDeleted = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
