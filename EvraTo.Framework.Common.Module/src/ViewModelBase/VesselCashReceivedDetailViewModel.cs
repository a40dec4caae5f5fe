/*
 * Wraps a VesselCashReceivedDetail so its Amount and ReceivedDate can be bound. It reads type
 * defaults when no entity is present, ignores writes then, and marks the wrapper dirty only when a
 * value really changes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.DataServices.Shared.ModelContracts;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselCashReceivedDetailViewModel: BaseEntityWrapper<VesselCashReceivedDetail>
    {
        #region Properties

        #region ModifiableProperties
        public decimal Amount { get { return Entity == null ? default(decimal) : Entity.Amount; } set { if (Entity != null) { if (!object.Equals(Entity.Amount, value)) { Entity.Amount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Amount); } } }
        /// <summary>
        /// Non-nullable, so with no entity it reads default(DateTime), the minimum DateTime, rather
        /// than null.
        /// </summary>
        public DateTime ReceivedDate { get { return Entity == null ? default(DateTime) : Entity.ReceivedDate; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivedDate, value)) { Entity.ReceivedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivedDate); } } }

        #endregion

        #region non-ModifiableProperties
        #endregion

        #endregion
    }
}
