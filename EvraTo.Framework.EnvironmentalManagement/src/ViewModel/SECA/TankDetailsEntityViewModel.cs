/*
 * Editable collection of TankDetailsEntity items. Its refresh returns an already completed task
 * with a null result, so it never fetches or replaces any items.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class TankDetailsEntityViewModel : BaseEditableCollection<TankDetailsEntity>
    {           
        #region Constructors
        public TankDetailsEntityViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a finished Task&lt;TankDetailsEntity&gt; holding null. The token is ignored,
        /// because there is nothing to cancel.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<TankDetailsEntity>(null);
        }

        #endregion
    }
}
