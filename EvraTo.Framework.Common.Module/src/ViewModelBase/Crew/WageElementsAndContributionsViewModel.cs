/*
 * Wraps one wage element or contribution amount as a grid cell, the type that
 * PayScaleItemsDetailsViewModel creates for each column, and exposes its value with change
 * tracking.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wage elements and contributions view model
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Framework.Common.Model.Crew.WageElementsAndContributions}" />
    /// <seealso cref="EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView.IColumnCell" />
    public partial class WageElementsAndContributionsViewModel : BaseEntityWrapper<WageElementsAndContributions>, IColumnCell
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>Value.</value>
        public decimal? Value
        {
            // Reads return null when there is no entity, and writes are then ignored. An equal
            // value, such as setting 12.5 over 12.5, still raises the notification but does not
            // mark the cell dirty.
            get { return Entity?.Value; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }
        #endregion
    }
}
