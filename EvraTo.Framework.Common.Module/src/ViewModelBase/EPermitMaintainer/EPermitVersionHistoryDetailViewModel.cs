/*
 * Exposes the wrapped entity's nullable CreatedOn as a bindable property, forwarding reads and
 * writes to Entity and flagging the wrapper dirty only when the stored value really changes.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    public partial class EPermitVersionHistoryDetailViewModel : BaseEntityWrapper<EPermitVersionHistoryDetail>
    {
        /// <summary>
        /// Get and set CreatedOn.
        /// </summary>
        public DateTime? CreatedOn
        {
            get
            {
                return this.Entity?.CreatedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The hook receives the value by ref, so it can replace it before the equality
                    // check and the store.
                    OnCreatedOnChanging(ref value);
                    if (!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                        OnCreatedOnChanged();
                    }
                    // This is raised even when nothing changed, but it is skipped entirely while
                    // Entity is null.
                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }

        }
    }
}
