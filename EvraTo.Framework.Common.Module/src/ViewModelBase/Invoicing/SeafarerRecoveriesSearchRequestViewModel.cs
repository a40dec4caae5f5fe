/*
 * Wraps a seafarer recoveries search request so that its date range can be edited and validated.
 * FromDate and ToDate write through to the entity and mark it dirty only on a real change.
 * AddValidationRules must be called before the mandatory-date checks apply.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class SeafarerRecoveriesSearchRequestViewModel : BaseEntityWrapper<SeafarerRecoveriesSearchRequest>
    {
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }


        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public void AddValidationRules()
        {
            // A valid date gives string.Empty here, where the other view models in this folder
            // return null. A null date on either side gives its own mandatory message, so both
            // errors can show at once.
            AddPropertyValidation(() => FromDate, () => FromDate.HasValue ? string.Empty : "From date is mandatory");
            AddPropertyValidation(() => ToDate, () => ToDate.HasValue ? string.Empty : "To date is mandatory");
        }

    }
}
