#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using GalaSoft.MvvmLight.Command;

#endregion // Using Directives

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    /// <summary>
    /// Represents a collection of vessel management responsibility service entities.
    /// </summary>
    public class VesselResponsibilityServiceEditableCollectionViewModel : BaseEditableCollection<VesselManagmentResponsibilityServiceEntityViewModel>
    {
        #region Public fields -----------------------------------------------------------------

        /// <summary>
        /// The event to be raised when the deleted property of one or more vessel service items is to be processed
        /// by a parent view model
        /// </summary>
        public Action<IEnumerable<VesselManagmentResponsibilityServiceEntityViewModel>> OnSelectedItemsMarksDeleted;

        #endregion // Public fields

        #region Private members ---------------------------------------------------------------

        /// <summary>
        /// Defines the command instance for mark service items deleted
        /// </summary>
        private RelayCommand _marksDeletedCommand;

        #endregion // Private members

        #region Public properties -------------------------------------------------------------

        /// <summary>
        /// Gets a new command instance to mark service items deleted
        /// </summary>
        public RelayCommand MarksDeletedCommand
        {
            // The command is created once on first read, so every binding shares one instance and
            // RaiseCommandChanges can reach it through the field.
            get
            {
                // CanMarksDeletedResponsibility doubles as the CanExecute check, so the command
                // stays disabled until at least one selected item is not yet marked deleted.
                return _marksDeletedCommand ?? (_marksDeletedCommand = new RelayCommand(MarksDeletedResponsibility, CanMarksDeletedResponsibility));
            }
        }

        #endregion // Public properties

        #region Constructors ------------------------------------------------------------------

        /// <summary>
        /// Instantiates an instance of a VesselResponsibilityServiceEditableCollectionViewModel
        /// </summary>
        /// <param name="navigationContext">Provide services to the view model such as data access</param>
        public VesselResponsibilityServiceEditableCollectionViewModel(INavigationContext navigationContext) :
            base(navigationContext)
        {
            // To do nothing
        }

        /// <summary>
        /// Instantiates an instance of a VesselResponsibilityServiceEditableCollectionViewModel, for design time.
        /// </summary>
        public VesselResponsibilityServiceEditableCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // To do nothing
        }

        #endregion // Constructors

        #region Public methods ----------------------------------------------------------------

        /// <summary>
        /// Refreshes the items in the collection
        /// </summary>
        /// <param name="token">Cancelation token to ensure the request can be canceled</param>
        public override Task RefreshItems(CancellationToken token)
        {
            // There is nothing to do here
            return Task.FromResult<Object>(null);
        }

        #endregion // Public methods

        #region Protected methods -------------------------------------------------------------

        /// <summary>
        /// Notify command instances to raise an event for those that need to check it can now, or
        /// cannot now be executed
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The field stays null until MarksDeletedCommand is first read, so there is nothing to
            // notify before any binding has asked for the command.
            if (_marksDeletedCommand != null)
            {
                _marksDeletedCommand.RaiseCanExecuteChanged();
            }

            // The base call runs after this class's own command, so both this command and any base
            // commands get their CanExecute re-evaluated.
            base.RaiseCommandChanges();
        }

        #endregion // Protected methods

        #region Private methods ---------------------------------------------------------------

        /// <summary>
        /// Mark responsibility service items deleted
        /// </summary>
        private void MarksDeletedResponsibility()
        {
            // Checks if can mark responsibility service items deleted
            if(CanMarksDeletedResponsibility())
            {
                // Enumerates the selected items
                foreach (var item in this.SelectedItems.OfType<VesselManagmentResponsibilityServiceEntityViewModel>())
                {
                    // Marks responsibility service item deleted
                    item.VrsDeleted = true;
                }

                // Raises an event to notify selected responsibility service items marks deleted have been changed
                this.RaiseSelectedItemsMarksDeleted(this.SelectedItems.OfType<VesselManagmentResponsibilityServiceEntityViewModel>());

                // Raises an event to notify command instances to raise an event for those that need to check it can 
                // now, or cannot now be executed
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Checks if can mark responsibility service items deleted
        /// </summary>
        /// <returns>True, if marks responsibility service items deleted can be performed</returns>
        private bool CanMarksDeletedResponsibility()
        {
            // VrsDeleted is compared with "!= true", so an item whose flag is null or false both
            // count as not yet deleted. An empty or null selection returns false.
            return this.SelectedItems != null && this.SelectedItems.OfType<VesselManagmentResponsibilityServiceEntityViewModel>().Any(obj => obj.VrsDeleted != true);
        }

        /// <summary>
        /// Raise event to notify items that their marks deleted has been changed
        /// </summary>
        /// <param name="items">list of items to be considered</param>
        private void RaiseSelectedItemsMarksDeleted(IEnumerable<VesselManagmentResponsibilityServiceEntityViewModel> items)
        {
            // Checks if an instance of an item to be notified marks deleted has been changed exists
            if (OnSelectedItemsMarksDeleted != null)
            {
                // Raises an event to notify marks deleted of provided items has been changed
                OnSelectedItemsMarksDeleted(items);
            }
        }

        #endregion // Private methods

        #region Event handlers ----------------------------------------------------------------

        /// <summary>
        /// Event handler which is called when the command values are reset to default
        /// </summary>
        public void RefreshCommands()
        {
            // Raise an event to notify command instances to raise an event for those that need to check it can 
            // now, or cannot now be executed
            this.RaiseCommandChanges();
        }

        #endregion // Event handlers

        #region Cleanup -----------------------------------------------------------------------
        public override void Cleanup()
        {
            // The command is dropped without further teardown. A later read of MarksDeletedCommand
            // would build a fresh instance.
            if (_marksDeletedCommand != null)
            {
                _marksDeletedCommand = null;
            }

            // cleanup the events on the vm
            if (OnSelectedItemsMarksDeleted != null)
            {
                // Clearing the delegate releases the parent view model that subscribed, so this
                // collection no longer holds a reference to it.
                OnSelectedItemsMarksDeleted = null;
            }

            // Local references are released before the base cleanup runs.
            base.Cleanup();
        }

        #endregion // Cleanup
    }
}
