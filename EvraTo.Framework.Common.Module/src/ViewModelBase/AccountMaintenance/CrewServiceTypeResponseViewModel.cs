/*
 * Formats the wrapped crew service type's active and HOB flags as "Yes"/"No" or "Y"/"N" text for
 * display, returning an empty string instead when no entity is wrapped.
 */
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class CrewServiceTypeResponseViewModel : BaseEntityWrapper<CrewServiceTypeResponse>
    {

        public string IsActiveInYesOrNo => Entity != null ? (Entity.IsActive ? "Yes" : "No") : string.Empty;
        public string IsHOBInYesOrNo => Entity != null ? (Entity.IsHOB ? "Yes" : "No") : string.Empty;
        public string IsHOBInYOrN => Entity != null ? (Entity.IsHOB ? "Y" : "N") : string.Empty;
        public string IsActiveInYOrN => Entity != null ? (Entity.IsActive ? "Y" : "N") : string.Empty;

        
    }
}
