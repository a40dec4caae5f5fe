/*
 * Backs a scrollable list of training need rows and the context menu that acts on them.
 * CreateTrainingNeedsTrackingActions builds six menu entries bound to relay commands that are
 * created on first use. Each command runs a private handler that works only on SelectedItem and
 * does nothing when no row is selected. Status changes are written to the row and saved through
 * its own Save, and deletion goes through the row's Delete and its DeleteExecuted event. Cleanup
 * drops the menu, the search request and every cached command before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Events;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class TrainingNeedsTrackingCollectionViewModel : BaseScrollCollection<TrainingNeedSearchResponseViewModel>
    {
        /// <summary>
        /// Null until CreateTrainingNeedsTrackingActions runs, and set back to null by Cleanup.
        /// </summary>
        private List<MenuItem> _trainingNeedsContextMenu;

        public List<MenuItem> TrainingNeedsContextMenu
        {
            get { return _trainingNeedsContextMenu; }
            set { _trainingNeedsContextMenu = value; }
        }
        
        private TrainingNeedSearchRequest _searchRequest;
        public TrainingNeedSearchRequest SearchRequest
        {
            get { return _searchRequest; }
            set { _searchRequest = value; }
        }


        public TrainingNeedsTrackingCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Each command below is built on the first read of its property and then reused. Cleanup
        /// nulls the backing field, so a read after cleanup builds a new command.
        /// </summary>
        private RelayCommand _addTrainingNeedsCommand;

        public RelayCommand AddTrainingNeedsCommand
        {
            get
            {
                return _addTrainingNeedsCommand ?? (_addTrainingNeedsCommand = new RelayCommand(
                    AddTrainingNeeds));
            }
        }

        private RelayCommand _editTrainingNeedsCommand;

        public RelayCommand EditTrainingNeedsCommand
        {
            get
            {
                return _editTrainingNeedsCommand ?? (_editTrainingNeedsCommand = new RelayCommand(
                           EditTrainingNeeds));
            }
        }

        private RelayCommand _deleteTrainingNeedsCommand;

        public RelayCommand DeleteTrainingNeedsCommand
        {
            get
            {
                return _deleteTrainingNeedsCommand ?? (_deleteTrainingNeedsCommand = new RelayCommand(
                           DeleteTrainingNeeds));
            }
        }

        private RelayCommand _validateTrainingNeedsCommand;

        public RelayCommand ValidateTrainingNeedsCommand
        {
            get
            {
                return _validateTrainingNeedsCommand ?? (_validateTrainingNeedsCommand = new RelayCommand(
                           ValidateTrainingNeeds));
            }
        }

        private RelayCommand _acceptTrainingNeedsCommand;

        public RelayCommand AcceptTrainingNeedsCommand
        {
            get
            {
                return _acceptTrainingNeedsCommand ?? (_acceptTrainingNeedsCommand = new RelayCommand(
                           AcceptTrainingNeeds));
            }
        }

        private RelayCommand _rejectTrainingNeedsCommand;

        public RelayCommand RejectTrainingNeedsCommand
        {
            get
            {
                return _rejectTrainingNeedsCommand ?? (_rejectTrainingNeedsCommand = new RelayCommand(
                           RejectTrainingNeeds));
            }
        }

        protected override async Task<ScrollResult<List<TrainingNeedSearchResponseViewModel>>> GetItems(PagedRequest request,
            CancellationToken token) {
                return new ScrollResult<List<TrainingNeedSearchResponseViewModel>>(new List<TrainingNeedSearchResponseViewModel>(), 1, 1, 1, 1);
        }

        /// <summary>
        /// Replaces TrainingNeedsContextMenu with a fresh list on every call, and reading the
        /// command properties here is what first creates those commands. Approve is bound to
        /// AcceptTrainingNeedsCommand, and both Edit and View run EditTrainingNeedsCommand.
        /// </summary>
        public void CreateTrainingNeedsTrackingActions()
        {
            List<MenuItem> menuItem = new List<MenuItem>();

            menuItem.Add(new MenuItem("Edit", "Edit", "EditGeometry", EditTrainingNeedsCommand) { DisplaySize = DisplaySize.Normal });
            menuItem.Add(new MenuItem("View", "View", "ViewGeometry", EditTrainingNeedsCommand) { DisplaySize = DisplaySize.Normal });
            menuItem.Add(new MenuItem("Delete", "Delete", "DeleteGeometry", DeleteTrainingNeedsCommand) { DisplaySize = DisplaySize.Normal });
            menuItem.Add(new MenuItem("Validate", "Validate", "ValidateInCatalogGeometry", ValidateTrainingNeedsCommand) { DisplaySize = DisplaySize.Normal });
            menuItem.Add(new MenuItem("Approve", "Approve", "AuthorisedGeometry", AcceptTrainingNeedsCommand) { DisplaySize = DisplaySize.Normal });
            menuItem.Add(new MenuItem("Reject", "Reject", "MarkAsIgnoredGeometry", RejectTrainingNeedsCommand) { DisplaySize = DisplaySize.Normal });

            TrainingNeedsContextMenu = menuItem;
        }

        /// <summary>
        /// Adds a new, unsaved training need row and selects it.
        /// </summary>
        private void AddTrainingNeeds()
        {
            // The row is added to the list before it is selected, so SelectedItem points at an
            // item that is already in the collection.
            var trainingNeed = new TrainingNeedSearchResponseViewModel();
            Add(trainingNeed);
            SelectedItem = trainingNeed;
        }

        /// <summary>
        /// Opens the selected training need for editing.
        /// </summary>
        private void EditTrainingNeeds()
        {
            // CanExecute is checked first so that the row's own rule decides whether editing is
            // allowed. A null selection or a refused edit does nothing.
            if (SelectedItem != null && SelectedItem.EditCommand.CanExecute(null))
            {
                SelectedItem.EditCommand.Execute(null);
            }
        }

        /// <summary>
        /// Deletes the selected training need and takes it out of the list once the delete succeeded.
        /// </summary>
        private async void DeleteTrainingNeeds()
        {
            // The selection is copied to a local so that the same row is removed later, even if
            // SelectedItem changes while Delete is awaited.
            var trainingNeed = SelectedItem;
            if (trainingNeed == null)
            {
                return;
            }

            // A row that was never saved exists only in this list, so it is removed without
            // calling Delete.
            if (trainingNeed.IsNew)
            {
                Remove(trainingNeed);
                return;
            }

            bool isDeleted = false;
            // The handler records the outcome that the row reports through DeleteExecuted. It is
            // attached before Delete starts so that an event raised during the call is not missed,
            // and it is detached afterwards so the row keeps no reference to this closure.
            EventHandler<EventArgs<bool>> onDeleted = (sender, args) => isDeleted = args.Data;
            trainingNeed.DeleteExecuted += onDeleted;
            await trainingNeed.Delete();
            trainingNeed.DeleteExecuted -= onDeleted;

            // If the event never fired, or it reported false, isDeleted stays false and the row
            // stays in the list.
            if (isDeleted)
            {
                Remove(trainingNeed);
            }
        }

        /// <summary>
        /// Marks the selected training need as validated and saves it.
        /// </summary>
        private async void ValidateTrainingNeeds()
        {
            if (SelectedItem != null)
            {
                // Validation writes ValidationStatusDesc, while approval and rejection write
                // TrainingNeedStatus, so validating a row leaves its approval status as it was.
                SelectedItem.ValidationStatusDesc = "Validated";
                await SelectedItem.Save();
            }
        }

        /// <summary>
        /// Marks the selected training need as approved and saves it.
        /// </summary>
        private async void AcceptTrainingNeeds()
        {
            if (SelectedItem != null)
            {
                // Approve and Reject overwrite the same field, so the later action wins.
                SelectedItem.TrainingNeedStatus = "Approved";
                await SelectedItem.Save();
            }
        }

        /// <summary>
        /// Marks the selected training need as rejected and saves it.
        /// </summary>
        private async void RejectTrainingNeeds()
        {
            if (SelectedItem != null)
            {
                SelectedItem.TrainingNeedStatus = "Rejected";
                await SelectedItem.Save();
            }
        }

        public override void Cleanup()
        {
            if (TrainingNeedsContextMenu != null)
            {
                TrainingNeedsContextMenu = null;
            }

            if (SearchRequest != null)
            {
                SearchRequest = null;
            }

            // Menu entries built earlier still hold the old command instances, and the menu list
            // itself is released above.
            _addTrainingNeedsCommand = null;
            _editTrainingNeedsCommand = null;
            _deleteTrainingNeedsCommand = null;
            _acceptTrainingNeedsCommand = null;
            _validateTrainingNeedsCommand = null;
            _rejectTrainingNeedsCommand = null;

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
