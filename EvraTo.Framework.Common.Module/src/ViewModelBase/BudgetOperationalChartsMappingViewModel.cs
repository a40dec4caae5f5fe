/*
 * Wraps a budget chart mapping entity for binding. Editing TargetCost writes through to the
 * entity, marks the wrapper dirty, mirrors the value into TotalTargetCost and notifies an optional
 * callback with the entity's MasterACC_ID.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Base;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Resources.Languages;
using EvraTo.Contracts.Resources;
using EvraTo.Framework.Common.DataServices;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetOperationalChartsMappingViewModel : BaseEntityWrapper<BudgetOperationalChartsMapping>
    {
        #region Attribute
        /// <summary>
        /// Callback handed the entity's MasterACC_ID after each real target cost change; when null,
        /// no notification is sent.
        /// </summary>
        Action<string> _onTargetCostChanged;
        decimal? _totalTargetCost;
        decimal? _totalSourceCost;
        bool _isTotalEqual;
        bool _isReadOnly;
        #endregion

        #region Properties
        public decimal? TargetCost
        {
            get { return Entity != null ? Entity.TargetCost : null; }
            set
            {
                // With no Entity the setter does nothing, not even raising PropertyChanged.
                if (Entity != null)
                {
                    // Setting the same amount, or null again, skips dirty marking and the callback
                    // but still raises PropertyChanged.
                    if (!Object.Equals(Entity.TargetCost, value))
                    {
                        Entity.TargetCost = value;
                        AddConditionalIsDirty();
                        OnTargetCostChanged();
                    }
                    RaisePropertyChanged(() => TargetCost);
                }
            }
        }

        public void OnTargetCostChanged()
        {
            // The coalesce yields null for null, so the total copies TargetCost exactly: 150.00
            // gives 150.00.
            TotalTargetCost = TargetCost ?? default(decimal?);
            AddIsDirty();

            if (_onTargetCostChanged != null)
            {
                _onTargetCostChanged(Entity.MasterACC_ID);
            }

        }
        #endregion

        public decimal? TotalTargetCost
        {
            get { return _totalTargetCost; }
            set
            {
                _totalTargetCost = value;
                // Raised on every assignment, even when the value is unchanged.
                RaisePropertyChanged(() => TotalTargetCost);
            }
        }
    }
}
