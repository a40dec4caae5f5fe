/*
 * On a selection change, forces the selection back to false while the item is disabled, then
 * invokes the ExternalChanges callback if one is assigned.
 */
using System;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MappedComponentDetailViewModel : BaseEntityWrapper<MappedComponentDetail>
    {
        public Action ExternalChanges;

        private bool _isSelected;

        private bool _isDeleted;

        private void RaiseExternalChanges()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }

        private void OnIsSelectedChanged()
        {
            if (!this._isEnabled) { this.IsSelected = false; }

            this.RaiseExternalChanges();
        }
    }
}
