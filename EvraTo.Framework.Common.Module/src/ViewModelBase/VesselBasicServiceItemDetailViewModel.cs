/*
 * Wraps one VesselBasicServiceItemDetail line so a view can edit it, passing each field straight
 * through to the entity and deriving Total from ItemQuantity times Rate. When an ItemQuantity or
 * Rate assignment actually alters the stored value, it also raises a notification for Total,
 * because Total has no setter or backing field of its own. Choosing a unit in
 * SelectedUnitOfMeasure copies its description into UnitOfMeasure, which then follows the normal
 * entity write path. The single-currency flag and the selected unit are kept in wrapper fields and
 * never reach the entity.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselBasicServiceItemDetailViewModel : BaseEntityWrapper<VesselBasicServiceItemDetail>
    {
        #region variables
        /// <summary>
        /// Backing field for IsAccountTypeSingleCurrency; it is kept on the wrapper only and is
        /// never written to the entity or used to mark it dirty.
        /// </summary>
        private bool _isAccountTypeSingleCurrency;
        private UnitOfMeasureMain _selectedUnitOfMeasure;

        /// <summary>
        /// Whether the line's account is kept in a single currency.
        /// </summary>
        public bool IsAccountTypeSingleCurrency
        {
            get { return _isAccountTypeSingleCurrency; }
            set { Set(() => IsAccountTypeSingleCurrency, ref _isAccountTypeSingleCurrency, value); }
        }

        /// <summary>
        /// The unit of measure picked for the line; picking one writes its description to
        /// UnitOfMeasure.
        /// </summary>
        public UnitOfMeasureMain SelectedUnitOfMeasure
        {
            get { return _selectedUnitOfMeasure; }
            set
            {
                // Set reports whether the stored value changed, so the description is copied only
                // on a real change to a non-null unit. Clearing the selection to null leaves
                // UnitOfMeasure as it was, and re-selecting the same unit does not overwrite a
                // description edited by hand.
                if (Set(() => SelectedUnitOfMeasure, ref _selectedUnitOfMeasure, value) && value != null)
                {
                    // Goes through the UnitOfMeasure setter rather than writing the entity
                    // directly, so a different description calls AddConditionalIsDirty and raises
                    // its own notification.
                    UnitOfMeasure = value.UnitOfMeasureDesciption;
                }
            }
        }
        #endregion


        #region properties
        public string VbsId
        {
            get { return this.Entity != null ? this.Entity.VbsId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.VbsId, value) != true)
                    {
                        this.Entity.VbsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => VbsId);
                }
            }
        }

        public string CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CoyId, value) != true)
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CoyId);
                }
            }
        }

        public string CurrencyId
        {
            get { return this.Entity != null ? this.Entity.CurrencyId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CurrencyId, value) != true)
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CurrencyId);
                }
            }
        }

        public string AccountId
        {
            get { return this.Entity != null ? this.Entity.AccountId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.AccountId, value) != true)
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => AccountId);
                }
            }
        }


        public string ItemDescription
        {
            get { return this.Entity != null ? this.Entity.ItemDescription : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.ItemDescription, value) != true)
                    {
                        this.Entity.ItemDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => ItemDescription);
                }
            }
        }

        public string ItemReference
        {
            get { return this.Entity != null ? this.Entity.ItemReference : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.ItemReference, value) != true)
                    {
                        this.Entity.ItemReference = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => ItemReference);
                }
            }
        }

        public double? ItemQuantity
        {
            get { return this.Entity != null ? this.Entity.ItemQuantity : default(double?); }
            set
            {
              
                if ((this.Entity != null))
                {
                    // Boxed nullable comparison: null and 0 are different values, so changing a
                    // quantity of 0 to null still counts as a change.
                    if (object.Equals(this.Entity.ItemQuantity, value) != true)
                    {
                        this.Entity.ItemQuantity = value;
                        this.AddConditionalIsDirty();
                        // Called only inside the changed branch, so Total is announced again only
                        // when the quantity actually differs. For example, assigning 2.0 over a
                        // stored 2 raises nothing for Total.
                        OnItemQuantityChanged();
                    }
                    this.RaisePropertyChanged<double?>(() => ItemQuantity);
                }
            }
        }


        public decimal? Rate
        {
            get { return this.Entity != null ? this.Entity.Rate : default(decimal?); }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Rate, value) != true)
                    {
                        this.Entity.Rate = value;
                        this.AddConditionalIsDirty();
                        // Mirrors the quantity path. Assigning 5.00m over a stored 5.0m compares
                        // equal as decimals, so the value is not written, nothing is marked dirty
                        // and Total is not refreshed.
                        OnRateChanged();
                    }
                    this.RaisePropertyChanged<decimal?>(() => Rate);
                }
            }
        }

        public string UnitOfMeasure
        {
            get { return this.Entity != null ? this.Entity.UnitOfMeasure : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UnitOfMeasure, value) != true)
                    {
                        this.Entity.UnitOfMeasure = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UnitOfMeasure);
                }
            }
        }


        public bool IsFavourite
        {
            // Reads as false, not null, when no entity is wrapped.
            get { return this.Entity != null ? this.Entity.IsFavourite : false; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.IsFavourite, value) != true)
                    {
                        this.Entity.IsFavourite = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => IsFavourite);
                }
            }
        }

        public string UpdatedBy
        {
            get { return this.Entity != null ? this.Entity.UpdatedBy : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UpdatedBy, value) != true)
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UpdatedBy);
                }
            }
        }


        public string CurrencyType
        {
            get { return this.Entity != null ? this.Entity.CurrencyType : null; }
            set
            {
              
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CurrencyType, value) != true)
                    {
                        this.Entity.CurrencyType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CurrencyType);
                }
            }
        }

        #endregion

        #region private method
        /// <summary>
        /// Total is computed on each read, so raising its notification is the only way bound totals
        /// learn that the quantity changed.
        /// </summary>
        private void OnItemQuantityChanged()
        {
            RaisePropertyChanged<decimal>(() => Total);

         
        }

        /// <summary>
        /// Same Total refresh as for quantity, reached from the Rate setter's changed branch.
        /// </summary>
        private void OnRateChanged()
        {
            RaisePropertyChanged<decimal>(() => Total);

          
        }
        #endregion

        #region public property
        public decimal Total
        {
            get
            {
                // Converts the double quantity to decimal before multiplying, so the product is
                // decimal, and a missing quantity or rate counts as 0. Quantity 2.5 with rate 4.00
                // gives 10.000, and a null quantity with rate 4.00 gives 0. Convert.ToDecimal
                // throws OverflowException for NaN, infinity or a double outside decimal's range.
                return Convert.ToDecimal(this.ItemQuantity.GetValueOrDefault(0)) * this.Rate.GetValueOrDefault(0);
            }
        }

    
       

        #endregion

        #region add validation rules
        /// <summary>
        /// Each rule returns an error message for its property, or null when the current value is
        /// acceptable.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AccountId, () =>
            {
                // Uses string.IsNullOrEmpty only, so an account code made of spaces passes this
                // check.
                if (string.IsNullOrEmpty(this.AccountId))
                    return "Account code is mandatory.";
                else
                    return null;
            });

            AddPropertyValidation(() => CurrencyId, () =>
            {
                if (string.IsNullOrEmpty(this.CurrencyId))
                    return "Currency is mandatory.";
                else
                    return null;
            });


            AddPropertyValidation(() => ItemDescription, () =>
            {
                if (string.IsNullOrEmpty(this.ItemDescription))
                    return "Description is missing.";
                else
                    return null;
            });

            AddPropertyValidation(() => ItemQuantity, () =>
            {
                // Rejects null, zero and negative quantities: 0.5 passes, while 0 and -1 fail.
                if (!this.ItemQuantity.HasValue || this.ItemQuantity <= 0)
                    return "Quantity is missing.";
                else
                    return null;
            });

            AddPropertyValidation(() => Rate, () =>
            {
                // Only null and exactly zero fail, so a negative rate such as -10 is accepted,
                // unlike a negative quantity.
                if (!this.Rate.HasValue || this.Rate == 0)
                    return "Rate cannot be blank.";
                else
                    return null;
            });
        }
        #endregion

        /// <summary>
        /// Wraps an existing entity with dirty marking started, the same as passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public VesselBasicServiceItemDetailViewModel(VesselBasicServiceItemDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing entities pass false as the third base argument, while the constructor that
        /// creates a new VesselBasicServiceItemDetail passes true. The fifth argument is true in
        /// both base calls.
        /// </summary>
        public VesselBasicServiceItemDetailViewModel(VesselBasicServiceItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a wrapper around a new, empty line with dirty marking started.
        /// </summary>
        public VesselBasicServiceItemDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VesselBasicServiceItemDetail.
        /// </summary>
        public VesselBasicServiceItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselBasicServiceItemDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The same wrapper with the context given first.
        /// </summary>
        public VesselBasicServiceItemDetailViewModel(INavigationContext context, VesselBasicServiceItemDetail entity)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Only reorders the arguments onto the entity-first constructor.
        /// </summary>
        public VesselBasicServiceItemDetailViewModel(INavigationContext context, VesselBasicServiceItemDetail entity, bool isStartMarkingDirty)
            : this(entity, context, isStartMarkingDirty)
        {
        }

        // important for XAML designer
        public VesselBasicServiceItemDetailViewModel()
        {
        }
    }
}
