/*
 * Wraps a spare search result for moving spares between locations, adding UI state and per-item
 * stock rules. The three flag properties write straight through to the wrapped entity and mark it
 * dirty only on a real change. Two commands are built lazily, and the spare-detail command opens
 * the add-or-edit spares screen for this item. Call SetInitialCounts when a transfer row is added,
 * so the transfer counts start equal to the stock counts. CreateValidationsForMoveSpare then
 * registers rules that check those counts against the stock limits each time the validation
 * framework evaluates them.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel of search spare result for PMS movement
    /// </summary>
    public partial class MoveSpareSearchResponseViewModel : BaseEntityWrapper<MoveSpareSearchResponse>
    {
        #region Property & Initializer

        /// <summary>
        /// This is a public delegate field, not an event, so assigning it with = replaces any
        /// callback attached earlier.
        /// </summary>
        public Action SelectionChanged;

        private string _vesselId;
        private bool _isTotalSpareZero;
        private bool _isSelected;

        private RelayCommand<string> _navigateStockDetailCommand;
        private RelayCommand _viewSpareDetailCommand;

        private int _newTransferCount;
        private int _reconditionedTransferCount;
        private int _usedTransferCount;
        private int _totalTransferStock;

        /// <summary>
        /// Get/Set IsDangerousGoods
        /// </summary>
        public bool? IsDangerousGoods
        {
            get { return this.Entity?.IsDangerousGoods; }
            set
            {
                // With no wrapped entity the setter returns before raising a notification, so the
                // assigned value is silently dropped.
                if (this.Entity == null) return;
                // Equals compares the nullable values, null included, so setting the same value
                // does not mark the wrapper dirty. A change notification is still raised either
                // way.
                if (!Equals(this.Entity.IsDangerousGoods, value))
                {
                    this.Entity.IsDangerousGoods = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsDangerousGoods);
            }
        }

        /// <summary>
        /// Get/Set CertificateRequired
        /// </summary>
        public bool? IsCertificateRequired
        {
            get { return this.Entity?.IsCertificateRequired; }
            set
            {
                if (this.Entity == null) return;
                // Same write-through pattern as IsDangerousGoods: the entity must exist, and dirty
                // is marked only on change.
                if (!Equals(this.Entity.IsCertificateRequired, value))
                {
                    this.Entity.IsCertificateRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsCertificateRequired);
            }
        }

        /// <summary>
        /// Get/Set IsCritical
        /// </summary>
        public bool? IsCritical
        {
            get { return this.Entity?.IsCritical; }
            set
            {
                if (this.Entity == null) return;
                // Same write-through pattern. A null entity drops the value without a
                // notification.
                if (!Equals(this.Entity.IsCritical, value))
                {
                    this.Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsCritical);
            }
        }

        public RelayCommand<string> NavigateStockDetailCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding shares one
                // instance.
                return _navigateStockDetailCommand ??
                       (_navigateStockDetailCommand = new RelayCommand<string>(NavigateStockDetail));
            }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // Created lazily and cached like NavigateStockDetailCommand; it is never rebuilt
                // when VesselId or the ids it passes change later.
                return this._viewSpareDetailCommand ??
                       (this._viewSpareDetailCommand = new RelayCommand(this.ViewSpareDetail));
            }
        }

        /// <summary>
        /// Method for viewing spare detail
        /// </summary>
        private void ViewSpareDetail()
        {
            // user menu item
            var userMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
              Identifier = this.VesselId,
              UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Sparegroup
            };
            // navigate to spare detail
            VMService.ModuleNavigationService.PlannedMaintenance
                 .NavigateAddOrEditSpares(this.NavigationContext, userMenuItem, this.VivId, this.PtrId, null, true);
        }
        #endregion

        #region Custom Methods & Events

        /// <summary>
        /// Sets the initial count for transfer location stocks. Called only when a new location/transfer row is added
        /// </summary>
        public void SetInitialCounts()
        {
            // Each transfer count starts at the full stock for its condition. For example,
            // NewStockCount 5 gives NewTransferCount 5, which passes its rule because 5 > 5 is
            // false.
            NewTransferCount = NewStockCount;
            ReconditionedTransferCount = ReconditionedStockCount;
            UsedTransferCount = UsedStockCount;
        }

        /// <summary>
        /// Method to add stock count validations for every item
        /// This method is at item level
        /// </summary>
        public void CreateValidationsForMoveSpare()
        {
            // Each rule returns null when valid, or a message naming the limit. For example,
            // UsedTransferCount 4 against UsedStockCount 3 yields "Required value cannot be
            // greater than 3."
            AddPropertyValidation(() => this.NewTransferCount, () =>
                NewTransferCount > NewStockCount ? $"Required value cannot be greater than {NewStockCount}." : null);

            AddPropertyValidation(() => this.ReconditionedTransferCount, () =>
                ReconditionedTransferCount > ReconditionedStockCount ? $"Required value cannot be greater than {ReconditionedStockCount}." : null);

            AddPropertyValidation(() => this.UsedTransferCount, () =>
                UsedTransferCount > UsedStockCount ? $"Required value cannot be greater than {UsedStockCount}." : null);

            // The zero check runs before the upper bound. With LocationStock 10, a total of 0
            // gives "Value should be greater than 0.", 12 gives the message naming 10, and 7
            // passes.
            AddPropertyValidation(() => this.TotalTransferStock, () =>
                 TotalTransferStock <= 0 ? "Value should be greater than 0." :
                TotalTransferStock > LocationStock ? $"Required value cannot be greater than {LocationStock}." : null);
        }

        private void RaiseSelectionChanged()
        {
            // The null-conditional invoke makes this a no-op when no callback has been assigned.
            SelectionChanged?.Invoke();
        }
        #endregion
    }
}
