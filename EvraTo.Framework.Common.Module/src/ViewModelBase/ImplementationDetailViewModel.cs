/*
 * Exposes the wrapped entity's completion date as a bindable property. With no entity, it reads as
 * DateTime.MinValue and ignores writes.
 */
using System;

using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ImplementationDetailViewModel : BaseEntityWrapper<ImplementationDetail>
    {
        public DateTime CompletionDate
        {
            get { return this.Entity == null ? DateTime.MinValue : this.Entity.CompletionDate; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook gets value by ref, so the equality check and the stored date use
                    // whatever value it leaves there.
                    this.OnCompletionDateChanging(ref value);
                    if (!object.Equals(this.Entity.CompletionDate, value))
                    {
                        this.Entity.CompletionDate = value;
                        this.AddConditionalIsDirty();
                        this.OnCompletionDateChanged();
                    }

                    // This is outside the equality check, so it fires on every set while an entity
                    // is wrapped, even when nothing changed.
                    this.RaisePropertyChanged(() => this.CompletionDate);
                }
            }
        }
    }
}
