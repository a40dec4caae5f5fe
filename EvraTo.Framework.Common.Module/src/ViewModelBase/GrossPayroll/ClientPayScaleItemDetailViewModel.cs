/*
 * Wraps a client pay scale item detail and exposes its nullable IsOfficeApprovalRequired flag for
 * binding, writing through to Entity and marking the wrapper dirty only when the flag changes.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class ClientPayScaleItemDetailViewModel : BaseEntityWrapper<ClientPayScaleItemDetail>
    {
        /// <summary>
        /// Get and set IsOfficeApprovalRequired.
        /// </summary>
        public bool? IsOfficeApprovalRequired
        {
            get
            {
                return this.Entity?.IsOfficeApprovalRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnIsOfficeApprovalRequiredChanging(ref value);
                    // Null, true and false are three distinct states here, so switching from null
                    // to false counts as a change and calls OnIsOfficeApprovalRequiredChanged.
                    if (!object.Equals(this.Entity.IsOfficeApprovalRequired, value))
                    {
                        this.Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                        OnIsOfficeApprovalRequiredChanged();
                    }
                    RaisePropertyChanged(() => this.IsOfficeApprovalRequired);
                }
            }

        }

    }
}
