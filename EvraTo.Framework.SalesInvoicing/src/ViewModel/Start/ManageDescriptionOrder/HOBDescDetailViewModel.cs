/*
 * Exposes one HOBDescDetail entity for binding; only the sort order is writable, and writing it
 * updates the entity and calls the owner's callback.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageDescriptionOrder
{
    #region Using Directives

    using System;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion Using Directives

    /// <summary>
    /// Wraps one HOB description line of the ManageDescriptionOrder screen; editing its sort order
    /// tells the owning dialog to refresh its commands.
    /// </summary>
    public class HOBDescDetailViewModel : BaseEntityWrapper<HOBDescDetail>
    {
        #region Private Fields

        private readonly Action _onSortOrderChanged;

        #endregion Private Fields

        #region Public Constructor

        public HOBDescDetailViewModel(HOBDescDetail entity, INavigationContext context, Action onSortOrderChanged)
            : base(entity, context)
        {
            _onSortOrderChanged = onSortOrderChanged;
        }

        #endregion Public Constructor

        #region Properties

        public int? HdoSortOrder
        {
            get { return Entity?.HdoSortOrder; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the nullable ints by value, so assigning the same
                    // order (3 over 3) skips the entity write and AddConditionalIsDirty.
                    if (!object.Equals(Entity.HdoSortOrder, value))
                    {
                        Entity.HdoSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    // These run even when the value is unchanged, so the owner is notified on
                    // every assignment; with a null Entity the setter does nothing.
                    RaisePropertyChanged(() => HdoSortOrder);
                    _onSortOrderChanged?.Invoke();
                }
            }
        }

        public string AttributeDesc
        {
            get { return Entity?.AttributeDesc; }
        }

        public int HdoDescBitVal
        {
            // A missing entity reads as 0 here, because this property is not nullable.
            get { return Entity != null ? Entity.HdoDescBitVal : 0; }
        }

        public string HdoId
        {
            get { return Entity?.HdoId; }
        }

        #endregion Properties
    }
}
