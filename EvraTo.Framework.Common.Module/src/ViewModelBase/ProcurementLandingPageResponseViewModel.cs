/*
 * Wraps a procurement landing page response entity for binding. It exposes the summary list type
 * and the vessel-count flag through the same compare, mark-dirty and notify setters used
 * elsewhere, plus a read-only text form of the summary list type.
 */
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ProcurementLandingPageResponseViewModel : BaseEntityWrapper<ProcurementLandingPageResponse>
    {

        public UserMenuItemType SummaryListType
        {
            get
            {
                // The enum here is not nullable, so with no entity wrapped it reads as the enum's
                // zero value instead of null.
                return this.Entity != null ? this.Entity.SummaryListType : default(UserMenuItemType);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SummaryListType, value))
                    {
                        this.Entity.SummaryListType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SummaryListType);
                }
            }
        }
        public bool IsMoreThan50Vessel
        {
            get
            {
                return this.Entity != null ? this.Entity.IsMoreThan50Vessel : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsMoreThan50Vessel, value))
                    {
                        this.Entity.IsMoreThan50Vessel = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsMoreThan50Vessel);
                }
            }
        }

        public string DashboardSummaryListType
        {
            get
            {
                // Worked out on every read through EnumsHelper.GetDescription. The SummaryListType
                // setter does not notify for this property, so a binding refreshes it only when it
                // reads it again.
                return this.Entity != null ? EnumsHelper.GetDescription(this.Entity.SummaryListType) : null;
            }
        }

    }
}
