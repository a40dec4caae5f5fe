/*
 * Exposes a VesselCashOverview entity's TotalAmount for binding: it reads zero when no entity is
 * wrapped, ignores writes then, and marks the wrapper dirty only on a real change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselCashOverviewViewModel: BaseEntityWrapper<VesselCashOverview>
    {
        #region Properties

        #region ModifiableProperties
        /// <summary>
        /// Decimal equality ignores scale, so writing 5.00 over a stored 5.0 counts as unchanged
        /// and only the notification fires.
        /// </summary>
        public decimal TotalAmount { get { return Entity == null ? default(decimal) : Entity.TotalAmount; } set { if (Entity != null) { if (!object.Equals(Entity.TotalAmount, value)) { Entity.TotalAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalAmount); } } }

        #endregion

        #region non-ModifiableProperties
        #endregion

        #endregion
    }
}
