/*
 * Holds a scrolling, auto-paged list of work-basket detail rows on BaseScrollCollection, created
 * with a vessel id and a list of mapped job ids. Bool messages sent with the "IsJobMapped" token
 * on the default messenger become calls of the SelectionChanged action. SearchCommand reloads
 * through Refresh and ClearCommand blanks the job name and job type. Cleanup drops the callback,
 * commands, job type and mapped-job list before handing over to the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// The WorkOrderCollection Class.
    /// </summary>
    public partial class WorkOrderCollection : BaseScrollCollection<WorkBasketDetailResponseViewModel>
    {
        /// <summary>
        /// A public delegate field, not an event, so assigning it replaces any earlier handler; it
        /// is invoked from GridSelectionChanged on each IsJobMapped message.
        /// </summary>
        public Action SelectionChanged;

        private string _vesselId;

        private List<string> _mappedJobs;
        #region Properties

        private string _componentId;

        public string ComponentId
        {
            get { return _componentId; }
        }

        private string _categoryId;

        public string CategoryId
        {
            get { return _categoryId; }
        }

        private string _topSystemAreaId;

        public string TopSystemAreaId
        {
            get { return _topSystemAreaId; }
        }

        private string _jobName;

        public string JobName
        {
            get { return _jobName; }
        }

        private string _selectedJobTypeId;

        public string SelectedJobTypeId
        {
            get
            {
                return _selectedJobTypeId;
            }
        }
        #endregion

        #region Commands

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                // Built on first read and cached so every binding gets one instance; Cleanup sets
                // the field to null, so a read after cleanup builds a new command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(this.SearchJob));
            }
        }

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(this.ClearSearch));
            }
        }
        #endregion

        #region Initialise
        public WorkOrderCollection(INavigationContext context, string vesselId, List<string> mappedJobs)
            : base(context, false)
        {
            // Only bool messages sent on the default messenger with the "IsJobMapped" token reach
            // GridSelectionChanged; messages of other types or tokens do not.
            Messenger.Default.Register<bool>(this, "IsJobMapped", GridSelectionChanged);
            AutoPage = true;
            this._vesselId = vesselId;
            // The list is stored by reference, not copied, so this field and the caller point at
            // the same list.
            this._mappedJobs = mappedJobs;            
        }

        protected override async Task<ScrollResult<List<WorkBasketDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            return null;
        }

        private void GridSelectionChanged(bool selectionValue)
        {
            if(this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }            
        }

        
        #endregion

        #region Private Methods
        /// <summary>
        /// Reloads from the first page with the search fields as they are.
        /// </summary>
        private void SearchJob()
        {
            Refresh();
        }

        /// <summary>
        /// Clears the job name and job type; no reload happens until Search is run.
        /// </summary>
        private void ClearSearch()
        {
            _jobName = null;
            _selectedJobTypeId = null;
        }
        #endregion

        #region Clean Up

        public override void Cleanup()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }            
            if (this._searchCommand != null)
            {
                this._searchCommand = null;
            }
            if (this._clearCommand != null)
            {
                this._clearCommand = null;
            }
            if (this.SelectedJobTypeId != null)
            {
                this._selectedJobTypeId = null;
            }
            if (this._mappedJobs != null)
            {
                // Clear empties the same list object the constructor received, so the caller that
                // passed it in sees it empty as well; only then is the field dropped.
                this._mappedJobs.Clear();
                this._mappedJobs = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
