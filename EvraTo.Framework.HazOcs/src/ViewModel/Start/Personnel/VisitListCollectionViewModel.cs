/*
 * Editable grid collection of visit view models that belong to one report, identified by its
 * ImrId. Rows are never removed when the user deletes them. Instead they are flagged Deleted, and
 * TotalRowCount counts only the rows not flagged. Every new or updated visit is stamped with the
 * collection's ReportId. Each command-state refresh also calls the ExternalChanges callback, so an
 * owning view model can update its own commands. Save first drops deleted rows that were never
 * tied to a report, then gathers the entities of the remaining rows.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase.HazOcs;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using System.Linq;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel
{
    public class VisitListCollectionViewModel : BaseEditableCollection<IncidentVisitViewModel>
    {
        #region Fields
        /// <summary>
        /// Number of rows whose Deleted flag is null or false.
        /// </summary>
        private int _totalRowCount;
        private bool _isReadOnlyMode = true;
        /// <summary>
        /// Fixed at 4, with no setter.
        /// </summary>
        private int _limitCount = 4;
        private string _id;
        private string _reportId;
        #endregion

        #region Delegates
        /// <summary>
        /// Called from RaiseCommandChanges; set to null in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Properties
        public int TotalRowCount
        {
            get { return _totalRowCount; }
            set { Set(() => TotalRowCount, ref _totalRowCount, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        public int LimitCount
        {
            get { return _limitCount; }
        }

        public string Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        public string ReportId
        {
            get { return _reportId; }
            set { Set(() => ReportId, ref _reportId, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless form, which uses the design-time navigation context.
        /// </summary>
        public VisitListCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        public VisitListCollectionViewModel(string reportId, INavigationContext context) : base(context)
        {
            _reportId = reportId;
        }

        /// <summary>
        /// Wraps each visit DTO in its own view model and then counts the rows. A null or empty
        /// list gives an empty collection with a count of 0.
        /// </summary>
        public VisitListCollectionViewModel(List<IncidentVisit> visits, string reportId, INavigationContext context) : base(context)
        {
            _reportId = reportId;

            if (visits != null && visits.Any())
            {
                AddRange(visits.Select(visit => new IncidentVisitViewModel(visit, NavigationContext)));
            }

            UpdateTotalRowCount();
        }
        #endregion

        #region ContextMenu
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem { Label = "Remove", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 }
            };
        }
        #endregion

        #region Commands Methods
        /// <summary>
        /// The count is taken from the rows present at the time of the call. The new visit starts
        /// with ImrId set to the report id.
        /// </summary>
        public override object Create()
        {
            UpdateTotalRowCount();

            return new IncidentVisitViewModel(new IncidentVisit { ImrId = _reportId }, NavigationContext);
        }

        /// <summary>
        /// A null row never passes validation; otherwise the visit's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(IncidentVisitViewModel visit, IDictionary<string, object> oldValues)
        {
            if (visit != null)
                return visit.Validate();
            else
                return false;
        }

        /// <summary>
        /// Deleting needs edit mode and a selected row.
        /// </summary>
        protected override bool CanDelete()
        {
            return !_isReadOnlyMode && SelectedItem != null;
        }

        /// <summary>
        /// Soft delete: the row stays in Items, flagged Deleted. Selection then moves to the first
        /// row not flagged. For example, with rows A, B and C and B selected, B is flagged, A
        /// becomes selected and TotalRowCount goes from 3 to 2.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.Deleted = true;

                SelectedItem = null;

                if (Items != null && Items.Any())
                {
                    SelectedItem = Items.FirstOrDefault(x => x.Deleted == null || x.Deleted == false);
                }

                UpdateTotalRowCount();

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Re-stamps the edited visit with the current ReportId, so a visit added before ReportId
        /// changed still points at the current report.
        /// </summary>
        protected override void UpdateItem(IncidentVisitViewModel visit)
        {
            UpdateTotalRowCount();

            if (visit != null)
            {
                visit.ImrId = ReportId;
            }
        }

        /// <summary>
        /// Clears the row's dirty state so the cancelled edit no longer counts as a change.
        /// </summary>
        protected override void Cancel(IncidentVisitViewModel item, IDictionary<string, object> oldValues)
        {
            UpdateTotalRowCount();

            if (item != null)
            {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// Notifies the owner first, then lets the base re-check its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Other Methods
        private void UpdateTotalRowCount()
        {
            if (Items != null)
            {
                TotalRowCount = Items.Count(x => x.Deleted == null || x.Deleted == false);
            }
        }

        /// <summary>
        /// Pending removals are applied first, so the collected entity list excludes deleted rows
        /// that have no ImrId. The busy counter wraps the whole call, and the token from any
        /// previous save is released first.
        /// </summary>
        public async Task<bool> Save()
        {
            var result = false;

            SetSave();

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<IncidentVisit> visits = new List<IncidentVisit>();
            visits.AddRange(Items.Select(x => x.Entity));

            try
            {
            }
            catch (OperationCanceledException)
            {
            }

            RemoveIsBusy();

            return result;
        }
  
        /// <summary>
        /// Only rows that are both flagged Deleted and have no ImrId are removed; flagged rows that
        /// have an ImrId stay in Items. ToList makes a copy first, so Items is not changed while
        /// the filter is still being enumerated.
        /// </summary>
        private void SetSave()
        {
            var visitsForRemoval = Items.Where(x => x.ImrId == null && x.Deleted == true).ToList();
            foreach (var visit in visitsForRemoval)
            {
                Items.Remove(visit);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clears the owner callback so this collection no longer calls into its owner after
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;

            base.Cleanup();
        }
        #endregion

    }
}
