/*
 * Backs an editable list of office reviewers for one inspection, with each row a
 * VesselInspectionOfficeReviewerDetailViewModel. RefreshItems fetches the department lookup first
 * and then, when an inspection id was given, the stored reviewers, so that every loaded row can
 * set up its user lookup against DepartmentList. Rows keep a 1-based SequenceNumber that is
 * rebuilt over the rows not flagged IsDeleted after collection changes, cancels and deletes, and
 * RecordCount tracks that same count. Saved rows are flagged rather than removed on delete, and
 * validation refuses a reviewer whose UserId another row already holds.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Maintainer;

#endregion

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class OfficeReviewerEditableCollectionViewModel : BaseEditableCollection<VesselInspectionOfficeReviewerDetailViewModel>
    {
        #region Private Members

        /// <summary>
        /// Inspection whose reviewers are loaded; when null or blank, RefreshItems skips the
        /// reviewer fetch and only loads departments.
        /// </summary>
        private String _inspectionId;
        // SequenceNumber increment
        private int _sequence = 0;

        /// <summary>
        /// Number of rows not flagged IsDeleted; UpdateSequenceNumber sets it after each
        /// renumbering.
        /// </summary>
        private int _recordCount;
        /// <summary>
        /// Set to true when the reviewer fetch yields no rows or is cancelled, and to false when
        /// rows were loaded.
        /// </summary>
        private bool _isSummaryNoteVisible;

        /// <summary>
        /// Gets the record count.
        /// </summary>
        /// <value>The record count.</value>
        public int RecordCount
        {
            get
            {
                return _recordCount;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
                // from the current one.
                this.Set(() => RecordCount, ref _recordCount, value);
            }
        }

        /// <summary>
        /// Gets the department level summary notes visibility.
        /// </summary>
        /// <value>The summary notes visibility.</value>
        public Boolean IsSummaryNoteVisible
        {
            get
            {
                return _isSummaryNoteVisible;
            }
            set
            {
                this.Set(() => IsSummaryNoteVisible, ref _isSummaryNoteVisible, value);
            }
        }
        /// <summary>
        /// Department lookup passed to every row's user lookup; it stays null if the department
        /// request is cancelled.
        /// </summary>
        private List<InspectionMaintainerAttributeDetail> _departmentList;
        /// <summary>
        /// Gets the Department list.
        /// </summary>
        /// <value>The Department list.</value>
        public List<InspectionMaintainerAttributeDetail> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                this.Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeReviewerEditableCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="inspectionId">The inspection id.</param>
        public OfficeReviewerEditableCollectionViewModel(INavigationContext context, String inspectionId)
            : base(context)
        {
            _inspectionId = inspectionId;
        }

        /// <summary>
        /// Constructor for the designer; only in design mode does it add two sample rows so the
        /// view has data to render.
        /// </summary>
        public OfficeReviewerEditableCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                var designContext = NavigationContext.DesignContext();
                this.Add(new VesselInspectionOfficeReviewerDetailViewModel(new VesselInspectionOfficeReviewerDetail()
                {
                    VorId = "GLAS00000001",
                    VstId = "GLAS00000001",
                    UserId = "GLAS00000111",
                    UserName = "Sam Carter",
                    RoleIdentifier = "GLAS00000089",
                    RoleName = "Master",
                    Remark = "Office Review",
                    IsDeleted = false
                }, designContext));
                this.Add(new VesselInspectionOfficeReviewerDetailViewModel(new VesselInspectionOfficeReviewerDetail()
                {
                    VorId = "GLAS00000001",
                    VstId = "GLAS00000001",
                    UserId = "GLAS00000111",
                    UserName = "Sam Carter",
                    RoleIdentifier = "GLAS00000089",
                    RoleName = "Master",
                    Remark = "Office Review",
                    IsDeleted = false
                }, designContext));
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Refreshes the office reviewer items collection.
        /// </summary>
        /// <param name="token">Cancellation token</param>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Departments are awaited first because the reviewer rows built next pass
            // DepartmentList into InitialiseUserlookupControl.
            await GetOfficeReviewerDepartmentList(token);

            if (!string.IsNullOrWhiteSpace(_inspectionId))
                await GetVesselInspectionOfficeReviewerDetail(token);
        }


        /// <summary>
        /// Create new item for the list
        /// </summary>
        public override object Create()
        {
            // The new row is numbered after the current count, e.g. 3 rows give SequenceNumber 4;
            // UpdateSequenceNumber may rewrite it later.
            _sequence = ItemsCount;
            _sequence++;

            var item = new VesselInspectionOfficeReviewerDetailViewModel(NavigationContext)
            {
                SequenceNumber = _sequence,
            };

            // The new row gets the same department lookup as the loaded rows, or null if
            // departments have not been loaded.
            item.InitialiseUserlookupControl(DepartmentList);

            return item;
        }

        /// <summary>
        /// Cancels the item changes
        /// </summary>
        /// <param name="item">item</param>
        /// <param name="oldValues">old values</param>
        protected override void Cancel(VesselInspectionOfficeReviewerDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Cancelling an edit clears the collection's dirty flag and renumbers the live rows.
            if (IsDirty)
                RemoveIsDirty();

            UpdateSequenceNumber();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Renumbering runs before base.OnCollectionChanged, so whatever that call notifies
            // already sees the new numbers and RecordCount.
            UpdateSequenceNumber();

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Execute Delete
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // Database Entry
                // Soft Delete
                if (!string.IsNullOrWhiteSpace(SelectedItem.VorId))
                {
                    // A row with a VorId came from the database, so it is only flagged IsDeleted
                    // and deselected and stays in the collection; a row without one was never
                    // saved and is removed outright.
                    SelectedItem.IsDeleted = true;
                    this.SelectedItem = null;
                }
                else
                {
                    this.Remove(SelectedItem);
                }

                // Needed for the soft-delete path, where the collection does not change and
                // OnCollectionChanged would not renumber.
                UpdateSequenceNumber();
            }
        }

        protected override bool ValidateItem(VesselInspectionOfficeReviewerDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // The item itself is skipped by comparing SequenceNumber, so a second row with the
            // same UserId shows an error dialog and fails before the row's own Validate runs.
            if (this.Items != null && this.Items.Where(y => y.SequenceNumber != item.SequenceNumber).Any(x => x.UserId == item.UserId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Inspection.Messages.ReviewerAlreadyAddedMessage);
                return false;
            }

            // Call Base Validate method form Sub Class Item
            if (item != null)
                return item.Validate();
            else
                return false;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the office reviewer details of the inspection
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetVesselInspectionOfficeReviewerDetail(CancellationToken token)
        {
            // Stays null when the request is cancelled, which leads to the empty-result branch
            // below.
            List<VesselInspectionOfficeReviewerDetail> officeReviewerList = null;

            // The busy counter is released in finally even on cancellation; exceptions other than
            // cancellation still propagate.
            AddIsBusy();
            try
            {
                officeReviewerList = await VMService.DataService.VesselServiceCoreAPI.GetVesselInspectionOfficeReviewerDetail(_inspectionId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Build Items
            if (officeReviewerList != null && officeReviewerList.Any())
            {
                this.AddRange(officeReviewerList.Select(x => new VesselInspectionOfficeReviewerDetailViewModel(x, NavigationContext)));
                // Sets up the user lookup on every row now in Items, not only on the rows just
                // added.
                this.Items.ToList().ForEach(x => x.InitialiseUserlookupControl(DepartmentList));

                IsSummaryNoteVisible = false;
            }
            else
            {
                IsSummaryNoteVisible = true;
            }
        }

        /// <summary>
        /// To update the sequence no.
        /// </summary>
        private void UpdateSequenceNumber()
        {
            // Only rows not flagged IsDeleted are numbered, from 1 in collection order: for rows
            // A, B (deleted) and C, A gets 1, C gets 2, B keeps its old number, and RecordCount
            // becomes 2.
            int iSequenceNumber = 0;

            if (Items != null && Items.Any(x => x.IsDeleted == false))
                Items.Where(x => x.IsDeleted == false).ToList().ForEach(item => item.SequenceNumber = ++iSequenceNumber);

            // A null or empty collection gives RecordCount 0.
            RecordCount = Items != null && Items.Any() ? Items.Count(x => x.IsDeleted == false) : 0;
        }

        /// <summary>
        /// Gets the list of Inspection OfficeReviewer Department
        /// </summary>
        private async Task GetOfficeReviewerDepartmentList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Requests only the Department attribute from the maintainer service.
                List<InspectionMaintainerAttribute> lookupCodes = new List<InspectionMaintainerAttribute>() { InspectionMaintainerAttribute.Department };
                DepartmentList = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(lookupCodes, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary> 
        /// Clean event handlers and triggers
        /// </summary>
        public override void Cleanup()
        {
            // Clears the dirty flag on each row and releases the department list before the base
            // cleanup runs.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x => x.RemoveIsDirty());
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }


            base.Cleanup();
        }

        #endregion
    }
}
