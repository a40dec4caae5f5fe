/*
 * Exposes two nullable flags of the wrapped mapping entity as bindable properties. When no entity
 * is wrapped, each getter yields null and each setter does nothing. A setter first lets the
 * partial Changing hook adjust the incoming value by reference. It writes the value and marks the
 * wrapper dirty only when it differs from the stored one, and raises PropertyChanged either way.
 */
using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    public partial class OBAccountTransactionMappingViewModel : BaseEntityWrapper<OBAccountTransactionMapping>
    {
        public bool? IsReceipt
        {
            get => Entity?.IsReceipt;
            set
            {
                if (Entity != null)
                {
                    OnIsReceiptChanging(ref value);

                    // Object.Equals compares the nullable values, so null against null counts as
                    // no change and leaves the dirty state alone.
                    if (!Object.Equals(Entity.IsReceipt, value))
                    {
                        Entity.IsReceipt = value;

                        AddConditionalIsDirty();
                        OnIsReceiptChanged();
                    }

                    RaisePropertyChanged(() => IsReceipt);
                }
            }
        }

        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
    }
}
