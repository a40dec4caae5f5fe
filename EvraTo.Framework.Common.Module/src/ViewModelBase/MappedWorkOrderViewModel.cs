/*
 * Wraps a mapped work order with a display interval, selection helpers that write IsSelected
 * straight to the entity and raise notification for it, and an OnSelected callback invoked on
 * request.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class MappedWorkOrderViewModel : BaseEntityWrapper<MappedWorkOrder>
    {
        public Action OnSelected;

        public string Interval
        {
            // For example, IntervalValue 6 and IntervalType "Months" give "6 Months".
            get { return Convert.ToString(this.IntervalValue) + " " + this.IntervalType; }
        }

        public void UpdateComponentSelection(bool isSelectAll)
        {
            // Disabled items ignore select-all, while SetDefaultSelected below selects without
            // checking the enabled flag.
            if (this._isEnabled)
            {
                if (this.Entity != null)
                {
                    this.Entity.IsSelected = isSelectAll;
                    this.RaisePropertyChanged(()=>this.IsSelected);
                }
            }
        }

        public void RaiseOnSelected()
        {
            if (this.OnSelected != null)
            {
                this.OnSelected();
            }
        }

        public void SetDefaultSelected()
        {
            if (this.Entity != null)
            {
                this.Entity.IsSelected = true;
                this.RaisePropertyChanged(() => this.IsSelected);
            }
        }
    }
}
