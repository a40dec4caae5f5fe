/*
 * Exposes the discharge date of a DischargeTankSummaryRequest as a bindable property that writes
 * through to the wrapped Entity.
 */
#region Using Directives

using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a DischargeTankSummaryRequest. With no entity DischargeDate reads as
    /// DateTime.MinValue, and writes are ignored.
    /// </summary>
    public partial class DischargeTankSummaryRequestViewModel : BaseEntityWrapper<DischargeTankSummaryRequest>
    {
        #region Properties

        public DateTime DischargeDate
        {
            get
            {
                return Entity?.DischargeDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // The DateTime values are boxed for Equals and compared by ticks, so an
                    // identical date skips AddConditionalIsDirty.
                    if (!Equals(Entity.DischargeDate, value))
                    {
                        Entity.DischargeDate = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires on every assignment made while an entity is attached,
                    // whether or not the date changed.
                    RaisePropertyChanged(() => DischargeDate);
                }
            }
        }

        #endregion
    }
}
