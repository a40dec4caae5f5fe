/*
 * Wraps a Lookup entity as a BaseScrollItem list item; both constructors only pass through to the
 * base item.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    public class CrewWageScaleWrapper : BaseScrollItem<Lookup>
    {
        #region Operations

        public CrewWageScaleWrapper(Lookup entity)
            : base(entity)
        {
        }
        public CrewWageScaleWrapper()
        {
        }

        #endregion
    }
}
