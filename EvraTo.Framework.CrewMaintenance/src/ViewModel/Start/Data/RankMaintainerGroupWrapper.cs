/*
 * Wraps a Lookup entity as a BaseScrollItem list item; both constructors only pass through to the
 * base item without other setup.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{

    public class RankMaintainerGroupWrapper : BaseScrollItem<Lookup>
    {
        #region Operations

        public RankMaintainerGroupWrapper(Lookup entity)
        : base(entity)
        {
        }
        public RankMaintainerGroupWrapper()
        {
        }

        #endregion

    }
}
