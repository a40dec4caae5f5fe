/*
 * Exposes the nullable deleted flag of a wrapped PC inventory request for binding; the setter
 * ignores writes while no entity is wrapped and marks the wrapper dirty only when the flag
 * actually changes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PcInventoryRequestViewModel : BaseEntityWrapper<PcInventoryRequest>
    {
        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
    }
}
