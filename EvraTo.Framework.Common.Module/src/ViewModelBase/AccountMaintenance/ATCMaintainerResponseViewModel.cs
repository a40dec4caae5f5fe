/*
 * Exposes the wrapped response's IsActive flag as display text in two spellings. Both read-only
 * properties return an empty string when no Entity is wrapped.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Wrapper Class for <see cref="ATCMaintainerResponse"/>
    /// </summary>
    public partial class ATCMaintainerResponseViewModel : BaseEntityWrapper<ATCMaintainerResponse>
    {
        public string IsActiveInYesOrNo
        {
            get
            {
                // A null Entity gives an empty string rather than "No", so a missing record and an
                // inactive one stay distinct.
                return Entity != null ? Entity.IsActive ? "Yes" : "No" : string.Empty;
            }
        }

        public string IsActiveInYOrN
        {
            get
            {
                return Entity != null ? Entity.IsActive ? "Y" : "N" : string.Empty;
            }
        }
    }
}
