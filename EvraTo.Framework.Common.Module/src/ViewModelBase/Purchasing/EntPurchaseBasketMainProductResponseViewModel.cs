/*
 * Wraps an EntPurchaseBasketMainProductResponse as six bindable string properties for product and
 * maker details, plus an ItemCountInBasket counter kept on the wrapper itself. The string
 * properties read through Entity, yielding null without one, and write back only when Entity
 * exists, calling AddConditionalIsDirty on a real change and raising PropertyChanged on each write
 * to an existing entity. The counter uses the MvvmLight Set helper instead, so it notifies only on
 * change and never touches the dirty state. Constructors wrap a given response or a new one.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public class EntPurchaseBasketMainProductResponseViewModel : BaseEntityWrapper<EntPurchaseBasketMainProductResponse>
    {
        /// <summary>
        /// Same guard, compare, flag and notify sequence as each other string property here.
        /// </summary>
        public string ProductId
        {
            get { return this.Entity?.ProductId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProductId, value))
                    {
                        this.Entity.ProductId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProductId);
                }
            }
        }

        public string ProductName
        {
            get { return this.Entity?.ProductName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProductName, value))
                    {
                        this.Entity.ProductName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProductName);
                }
            }
        }

        public string ProductPosition
        {
            get { return this.Entity?.ProductPosition; }
            set
            {
                if (this.Entity != null)
                {
                    // ProductPosition is a string, so a value like "10" is compared as text: "10"
                    // and "010" are different and changing one to the other calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.ProductPosition, value))
                    {
                        this.Entity.ProductPosition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProductPosition);
                }
            }
        }

        public string ProductClassCode
        {
            get { return this.Entity?.ProductClassCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProductClassCode, value))
                    {
                        this.Entity.ProductClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProductClassCode);
                }
            }
        }

        public string MakerName
        {
            get { return this.Entity?.MakerName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MakerName, value))
                    {
                        this.Entity.MakerName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MakerName);
                }
            }
        }

        /// <summary>
        /// Inside this class the simple name Model refers to this property.
        /// </summary>
        public string Model
        {
            get { return this.Entity?.Model; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Model, value))
                    {
                        this.Entity.Model = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Model);
                }
            }
        }

        /// <summary>
        /// Public backing field: writing it directly changes the count without raising
        /// PropertyChanged, so code that needs the view updated should assign ItemCountInBasket
        /// instead.
        /// </summary>
        public int _itemCountInBasket;
        /// <summary>
        /// The count is held on the wrapper, not in the response entity, and defaults to 0 for each
        /// new wrapper.
        /// </summary>
        public int ItemCountInBasket
        {
            get { return _itemCountInBasket; }
            // MvvmLight's Set compares the old and new values with the default equality comparer
            // and raises PropertyChanged only when they differ, e.g. setting 3 while it holds 3
            // does nothing; it never calls AddConditionalIsDirty, so count changes leave the dirty
            // state alone.
            set { Set(() => this.ItemCountInBasket, ref _itemCountInBasket, value); }
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public EntPurchaseBasketMainProductResponseViewModel(EntPurchaseBasketMainProductResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Wraps the caller's response, so property writes change that instance directly.
        /// </summary>
        public EntPurchaseBasketMainProductResponseViewModel(EntPurchaseBasketMainProductResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public EntPurchaseBasketMainProductResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates a new empty response and passes true as the third base argument, where wrapping
        /// an existing entity passes false.
        /// </summary>
        public EntPurchaseBasketMainProductResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntPurchaseBasketMainProductResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Calls the base parameterless constructor; when Entity stays null, the string properties
        /// read null and ignore writes, but ItemCountInBasket still works because it does not
        /// depend on Entity.
        /// </summary>
        public EntPurchaseBasketMainProductResponseViewModel() { }
    }
}
