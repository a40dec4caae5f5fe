/*
 * Holds fund request allotment rows grouped by CrewPayCenter, with select and unselect commands
 * that keep each group consistent. When a row's selection changes, the handlers act only if that
 * row has IsChildChanged set and its pay center exists in Items. In split mode they push the sum
 * of the group's selected TransactionValue to every row of that pay center. They then set the
 * group's selected flag when every row in it agrees.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class FundRequestCollectionViewModel : BaseEditableCollection<CrewPostAllotmentWrapperViewModel>
    {
        #region Fields
        /// <summary>
        /// Set by the main constructor only.
        /// </summary>
        private string _chartHeaderId;        
        #endregion // Fields
       

        #region Properties
        /// <summary>
        /// When true, selection changes recompute the per pay center fund request total.
        /// </summary>
        private bool _isSplitMode;
        /// <summary>
        /// Is Split Mode Representative
        /// </summary>
        public bool IsSplitMode
        {
            get
            {
                return _isSplitMode;
            }
            set
            {
                this.Set(() => this.IsSplitMode, ref _isSplitMode, value);
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<CrewPostAllotmentWrapperViewModel> _allotmentSelectionCommand;
        /// <summary>
        /// Gets the command executed when an allotment row is selected.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<CrewPostAllotmentWrapperViewModel> AllotmentSelectionCommand
        {
            get { return _allotmentSelectionCommand ?? (_allotmentSelectionCommand = new GalaSoft.MvvmLight.Command.RelayCommand<CrewPostAllotmentWrapperViewModel>(ExecuteOnRowSelected)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<CrewPostAllotmentWrapperViewModel> _allotmentUnSelectionCommand;
        /// <summary>
        /// Gets the command executed when an allotment row is unselected.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<CrewPostAllotmentWrapperViewModel> AllotmentUnSelectionCommand
        {
            get { return _allotmentUnSelectionCommand ?? (_allotmentUnSelectionCommand = new GalaSoft.MvvmLight.Command.RelayCommand<CrewPostAllotmentWrapperViewModel>(ExecuteOnRowUnSelected)); }
        }

        #endregion // Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FundRequestCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param> 
        public FundRequestCollectionViewModel(INavigationContext context, string chartHeaderId) : base(context)
        {
            this._chartHeaderId = chartHeaderId;
           
        }
        /// <summary>
        /// Parameterless constructor used with a design-time navigation context.
        /// </summary>
        public FundRequestCollectionViewModel() : 
            base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion
        /// <summary>
        /// On Row Selected 
        /// </summary>
        /// <param name="entity">Entity</param>
        public void ExecuteOnRowSelected(CrewPostAllotmentWrapperViewModel entity)
        {
            // Does nothing unless Items has a row with the same CrewPayCenter as the selected row.
            if (this.Items != null && this.Items.Any() && entity != null && this.Items.Any(req => req.CrewPayCenter == entity.CrewPayCenter))
            {
                // IsChildChanged gates the work so a selection is processed once, then the flag is
                // reset below.
                if (entity.IsChildChanged == true)
                {
                    if (this.IsSplitMode == true)
                    {
                        // Null TransactionValue counts as 0. With selected rows of 100 and 50 and
                        // an unselected row of 30, every row of that pay center gets 150.
                        decimal totalAmount = this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter && req.IsRowSelected == true).Sum(req => req.TransactionValue.GetValueOrDefault());
                        this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(req => req.TotalPayCenterFundRequestAmount = totalAmount);
                    }

                    // The group is marked selected only once every row in that pay center is
                    // selected.
                    if (this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter).All(req => req.IsRowSelected == true))
                    {
                        this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(item => { item.ChangePayCenterGroupSelected(true); });
                    }

                    entity.IsChildChanged = false;
                }
            }
        }

        /// <summary>
        /// On Row UnSelected 
        /// </summary>
        /// <param name="entity">Entity</param>
        public void ExecuteOnRowUnSelected(CrewPostAllotmentWrapperViewModel entity)
        {
            // Mirror of ExecuteOnRowSelected for unselection, with the same pay center and
            // IsChildChanged checks.
            if (this.Items != null && this.Items.Any() && entity != null && this.Items.Any(req => req.CrewPayCenter == entity.CrewPayCenter))
            {
                if (entity.IsChildChanged == true)
                {
                    if (this.IsSplitMode == true)
                    {
                        // Same split-mode recomputation as on selection; the unselected row no
                        // longer adds to the sum.
                        decimal totalAmount = this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter && req.IsRowSelected == true).Sum(req => req.TransactionValue.GetValueOrDefault());
                        this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(req => req.TotalPayCenterFundRequestAmount = totalAmount);
                    }

                    // The group is marked unselected only when no row in that pay center remains
                    // selected.
                    if (this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter).All(req => req.IsRowSelected == false))
                    {
                        this.Items.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(item => { item.ChangePayCenterGroupSelected(false); });
                    }

                    // Resetting the flag keeps a repeated unselect of the same row from being
                    // processed again.
                    entity.IsChildChanged = false;
                }
            }
        }
        
        /// <summary>
        /// Refreshes the items.
        /// </summary>
        /// <param name="token">The token.</param>
        public async override Task RefreshItems(CancellationToken token)
        {
        }

        #region Clean Up
        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the cached commands before the base cleanup.
            _allotmentSelectionCommand = null;
            _allotmentUnSelectionCommand = null;

            base.Cleanup();

        }
        #endregion //CleanUp All Properties
    }
}
