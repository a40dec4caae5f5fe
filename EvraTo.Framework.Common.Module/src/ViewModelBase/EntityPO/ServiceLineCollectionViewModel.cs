/*
 * Editable collection of part search result view models that turns every item update into a call
 * to a single stored callback. The callback takes no arguments, so the receiver learns only that
 * some item changed, not which one.
 */
using System;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    /// <summary>
    /// Represents a service line collection ViewModel.
    /// </summary>
    public partial class ServiceLineCollectionViewModel : BaseEditableCollection<EntityPartSearchResponseViewModel>
    {
        #region Attributes

        /// <summary>
        /// Callback run when an item is updated; while it is null, updates are ignored.
        /// </summary>
        private Action _onUnitCostItemChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Updates the item.
        /// </summary>
        /// <param name="item">The item.</param>
        protected override void UpdateItem(EntityPartSearchResponseViewModel item)
        {
            // Skips the call when no callback is set, so UpdateItem never throws for a missing
            // handler.
            if (_onUnitCostItemChanged != null)
            {
                _onUnitCostItemChanged();
            }
        }

        #endregion
    }
}
