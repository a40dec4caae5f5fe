/*
 * Keeps the editable list of scale-factor rows for one appraisal form. RefreshItems loads the
 * form's scale factors, newest sequence first, and wraps each in a row view model; Create builds
 * blank rows. Both wire every row to the same handlers: one runs the owner's command-refresh
 * callback on any property change, and three answer the row's duplicate checks for value, sequence
 * number and colour. Deletion is soft: the selected row is flagged IsDeleted and stays in the
 * list, so ScaleCount and the duplicate checks skip flagged rows. Cleanup detaches every handler
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class AddAppraisalFormCollectionViewModel : BaseEditableCollection<AppraisalScaleFactorViewModel>
    {
        #region "--- Fields"
        /// <summary>
        /// Callback from the owner, run by OnPropertyChanged whenever any row changes; when null,
        /// row changes trigger nothing here, and Cleanup sets it back to null.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Form id passed to the service in RefreshItems; it stays null when the constructor gets
        /// no formId.
        /// </summary>
        private string _formId;
        #endregion

        #region "--- Scale Count"
        /// <summary>
        /// Number of rows not flagged as deleted; it is recalculated only in OnCollectionChanged
        /// and ExecuteDelete.
        /// </summary>
        private int _scaleCount;

        public int ScaleCount
        {
            get { return _scaleCount; }
            set { Set(() => ScaleCount, ref _scaleCount, value); }
        }
        #endregion

        #region "--- Delete Scale Command"
        private RelayCommand _deleteScaleCommand;

        public RelayCommand DeleteScaleCommand
        {
            get
            {
                // Built on first use with the base CanDelete rule; RaiseCommandChanges refreshes
                // it only after this getter has created it.
                return _deleteScaleCommand ?? (_deleteScaleCommand = new RelayCommand(DeleteScale, this.CanDelete));
            }
        }
        #endregion

        #region "--- Constructor"
        public AddAppraisalFormCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChanges = null, string formId = null) : base(navigationContext)
        {
            _raiseCommandChanges = raiseCommandChanges;
            _formId = formId;
        }
        #endregion

        #region "-- Initialise Context Menu --"
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Delete",
                    Command = DeleteScaleCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16,
                }
            };
        }
        #endregion

        #region "--- Refresh Items"
        public override async Task RefreshItems(CancellationToken token)
        {
            List<AppraisalScaleFactor> result = null;

            // The busy flag is released in finally, so it is cleared even if the call is
            // cancelled; a cancellation leaves result null and nothing is added.
            this.AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.GetScaleFactorHeader(_formId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                // Sorted descending by sequence number, so sequence numbers 1, 2, 3 are added as
                // 3, 2, 1.
                var orderedResult = result.OrderByDescending(x => x.SequenceNumber).ToList();
                this.AddRange(orderedResult.Select(x => new AppraisalScaleFactorViewModel(x, this.NavigationContext)).ToList());

                if (this.Items != null && this.Items.Any())
                {
                    // Attaches the four handlers to every row in Items, so loaded rows get the
                    // same duplicate checks as rows from Create.
                    this.Items.ToList().ForEach(x =>
                    {
                        x.PropertyChanged += OnPropertyChanged;
                        x.CheckForDuplicateColor += OnCheckForDuplicateColor;
                        x.CheckForDuplicateSequenceNumber += OnCheckForDuplicateSequenceNumber;
                        x.CheckForDuplicateValue += OnCheckForDuplicateValue;
                    });
                }
            }
        }
        #endregion

        #region "--- Create"
        public override object Create()
        {
            // New rows get the same four handlers as loaded rows, so the duplicate checks and the
            // owner's command refresh also cover them.
            var item = new AppraisalScaleFactorViewModel(this.NavigationContext);
            item.PropertyChanged += OnPropertyChanged;
            item.CheckForDuplicateColor += OnCheckForDuplicateColor;
            item.CheckForDuplicateSequenceNumber += OnCheckForDuplicateSequenceNumber;
            item.CheckForDuplicateValue += OnCheckForDuplicateValue;
            return item;
        }
        #endregion

        #region "--- On Collection Changed"
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventOccurred)
        {
            // A null IsDeleted counts as not deleted: with four rows flagged true, null, false and
            // false, ScaleCount is 3.
            ScaleCount = this.Items != null ? this.Items.Count(x => !x.IsDeleted.GetValueOrDefault()) : 0;
            base.OnCollectionChanged(eventOccurred);
        }
        #endregion

        #region "--- Validate Item"
        protected override bool ValidateItem(AppraisalScaleFactorViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails validation; otherwise the row's own Validate decides.
            return item != null && item.Validate();
        }
        #endregion

        #region "--- Execute Delete"
        /// <summary>
        /// The row is flagged rather than removed and SelectedItem is cleared; since the list
        /// itself does not change here, ScaleCount is recalculated at the end of this method.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.AslId))
            {
                this.SelectedItem.IsDeleted = true;
                this.SelectedItem = null;
            }
            else
            {
                this.SelectedItem.IsDeleted = true;
                this.SelectedItem = null;
            }
            ScaleCount = this.Items != null ? this.Items.Count(x => !x.IsDeleted.GetValueOrDefault()) : 0;
        }
        #endregion

        #region "--- Raise Command Changes"
        protected override void RaiseCommandChanges()
        {
            // The command is created lazily, so there is nothing to refresh until
            // DeleteScaleCommand has been read.
            if (_deleteScaleCommand != null)
            {
                _deleteScaleCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region "--- Cancel"
        protected override void Cancel(AppraisalScaleFactorViewModel item, IDictionary<string, object> oldValues)
        {
            // Only an item that is not in the collection, such as a discarded new row, marks the
            // collection dirty and has its Cleanup called.
            if (item != null && !this.Contains(item))
            {
                this.AddIsDirty();
                item.Cleanup();
            }
        }
        #endregion

        #region "--- Delete Scale"
        private void DeleteScale()
        {
            // ExecuteDelete runs only when the dialog returns true; a false or null answer leaves
            // the row as it is.
            this.VMService.DialogService.Confirm("Are you sure you want to delete selected item?", option =>
            {
                if (option.GetValueOrDefault())
                {
                    ExecuteDelete();
                }
            });
        }
        #endregion

        #region "--- Property Changed"
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        #endregion

        #region "--- Duplicate Checks"
        /// <summary>
        /// Returns true when another row that is not deleted, with a different ID, has the same
        /// Value. For example, rows with ID 1 and ID 2 that both have Value 5 report a duplicate,
        /// but once row 2 is flagged deleted they no longer do. A null or deleted entity, or an
        /// empty list, gives false.
        /// </summary>
        private bool OnCheckForDuplicateValue(AppraisalScaleFactorViewModel entity)
        {
            if (entity != null && !entity.IsDeleted.GetValueOrDefault() && this.Any())
            {
                return this.Any(x => !x.IsDeleted.GetValueOrDefault() && !Equals(x.ID, entity.ID) && x.Value == entity.Value);
            }
            return false;
        }

        /// <summary>
        /// Same rule as the value check, comparing SequenceNumber.
        /// </summary>
        private bool OnCheckForDuplicateSequenceNumber(AppraisalScaleFactorViewModel entity)
        {
            if (entity != null && !entity.IsDeleted.GetValueOrDefault() && this.Any())
            {
                return this.Any(x => !x.IsDeleted.GetValueOrDefault() && !Equals(x.ID, entity.ID) && x.SequenceNumber == entity.SequenceNumber);
            }
            return false;
        }

        /// <summary>
        /// Same rule as the value check, comparing Color.
        /// </summary>
        private bool OnCheckForDuplicateColor(AppraisalScaleFactorViewModel entity)
        {
            if (entity != null && !entity.IsDeleted.GetValueOrDefault() && this.Any())
            {
                return this.Any(x => !x.IsDeleted.GetValueOrDefault() && !Equals(x.ID, entity.ID) && x.Color == entity.Color);
            }
            return false;
        }
        #endregion

        #region "--- Cleanup"
        public override void Cleanup()
        {
            // Iterates over a copy of the list, then drops the callback and command; base.Cleanup
            // runs last, after the handlers are gone.
            this.ToList().ForEach(entity =>
            {
                entity.PropertyChanged -= OnPropertyChanged;
                entity.CheckForDuplicateColor -= OnCheckForDuplicateColor;
                entity.CheckForDuplicateSequenceNumber -= OnCheckForDuplicateSequenceNumber;
                entity.CheckForDuplicateValue -= OnCheckForDuplicateValue;
            });
            _raiseCommandChanges = null;
            _deleteScaleCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
