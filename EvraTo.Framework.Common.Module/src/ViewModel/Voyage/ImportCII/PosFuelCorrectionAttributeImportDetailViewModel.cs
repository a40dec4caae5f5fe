using System;
using System.Windows;

using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.ImportCII
{
    /// <summary>
    /// The read/write ViewModel for the <see cref="PosFuelCorrectionAttributeImportDetail" />  model.
    /// </summary>
    public partial class PosFuelCorrectionAttributeImportDetailViewModel : BaseEntityWrapper<PosFuelCorrectionAttributeImportDetail>
    {

        #region Constructors - PosFuelCorrectionAttributeImportDetailViewModel

        /// <summary>
        /// Builds a wrapper around a fresh, empty record, so every property starts at its default;
        /// isStartMarkingDirty is passed to the base to decide whether edits mark the record dirty
        /// from the outset.
        /// </summary>
        public PosFuelCorrectionAttributeImportDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PosFuelCorrectionAttributeImportDetail(), context, true, isStartMarkingDirty, true)
        {
            // This constructor is executed when an attempt is made to create a new instance of <see cref="PosFuelCorrectionAttributeImportDetail" /> from scratch.

            // The partial OnCreated() method is executed at the end of the constructor.
            this.OnCreated();

            // The partial OnInitialised() method is executed at the end of the constructor.
            this.OnInitialised();

        }

        #endregion

        #region Primitive Type Properties

        /// <summary>
        /// Gets or sets the value of the <c>FcaId</c> model field.
        /// </summary>
        public string FcaId
        {
            get { return Entity != null ? Entity.FcaId : default(string); }
            set
            {
                // With no entity behind the wrapper, assignments are silently dropped and no
                // notification is raised; the getter then reports the type's default.
                if (Entity != null)
                {
                    // The Changing hook receives the value by reference, so it may rewrite or
                    // normalise the incoming value before it is compared and stored; the
                    // comparison below always uses the adjusted value.
                    this.OnFcaIdChanging(ref value);
                    // Setting the same value again is not an edit: it leaves the record clean and
                    // skips the Changed hook, so re-binding a screen does not flag unchanged data.
                    if (!object.Equals(Entity.FcaId, value))
                    {
                        Entity.FcaId = value;
                        // The record is marked dirty only after the model holds the new value, and
                        // before the Changed hook, so the hook already sees the record as edited.
                        this.AddConditionalIsDirty();
                        this.OnFcaIdChanged();
                    }
                    // Change notification is raised even when the value was equal or rewritten by
                    // the Changing hook, so a bound control that showed a different text is
                    // refreshed to the stored value.
                    this.RaisePropertyChanged(() => FcaId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>FcdId</c> model field.
        /// </summary>
        public string FcdId
        {
            get { return Entity != null ? Entity.FcdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    this.OnFcdIdChanging(ref value);
                    if (!object.Equals(Entity.FcdId, value))
                    {
                        Entity.FcdId = value;
                        this.AddConditionalIsDirty();
                        this.OnFcdIdChanged();
                    }
                    this.RaisePropertyChanged(() => FcdId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>PlkIdFuelCorrectionTypeAttribute</c> model field.
        /// </summary>
        public string PlkIdFuelCorrectionTypeAttribute
        {
            get { return Entity != null ? Entity.PlkIdFuelCorrectionTypeAttribute : default(string); }
            set
            {
                if (Entity != null)
                {
                    this.OnPlkIdFuelCorrectionTypeAttributeChanging(ref value);
                    if (!object.Equals(Entity.PlkIdFuelCorrectionTypeAttribute, value))
                    {
                        Entity.PlkIdFuelCorrectionTypeAttribute = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkIdFuelCorrectionTypeAttributeChanged();
                    }
                    this.RaisePropertyChanged(() => PlkIdFuelCorrectionTypeAttribute);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TextValue</c> model field.
        /// </summary>
        public string TextValue
        {
            get { return Entity != null ? Entity.TextValue : default(string); }
            set
            {
                if (Entity != null)
                {
                    this.OnTextValueChanging(ref value);
                    if (!object.Equals(Entity.TextValue, value))
                    {
                        Entity.TextValue = value;
                        this.AddConditionalIsDirty();
                        this.OnTextValueChanged();
                    }
                    this.RaisePropertyChanged(() => TextValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>NumericValue</c> model field which is a nullable field.
        /// </summary>
        public decimal? NumericValue
        {
            // A null NumericValue means no number was supplied; it is distinct from zero, and
            // object.Equals treats null and null as equal, so clearing an already empty value is
            // not an edit.
            get { return Entity != null ? Entity.NumericValue : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    this.OnNumericValueChanging(ref value);
                    // Boxed decimals compare by value, so 1.0 and 1.00 count as equal here and
                    // re-entering the same amount with other trailing zeros does not mark the
                    // record dirty.
                    if (!object.Equals(Entity.NumericValue, value))
                    {
                        Entity.NumericValue = value;
                        this.AddConditionalIsDirty();
                        this.OnNumericValueChanged();
                    }
                    this.RaisePropertyChanged(() => NumericValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>BooleanValue</c> model field which is a nullable field.
        /// </summary>
        public bool? BooleanValue
        {
            // Null means the yes/no answer is unset; a screen checkbox can therefore have three
            // states, and moving between false and null is a real change.
            get { return Entity != null ? Entity.BooleanValue : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    this.OnBooleanValueChanging(ref value);
                    if (!object.Equals(Entity.BooleanValue, value))
                    {
                        Entity.BooleanValue = value;
                        this.AddConditionalIsDirty();
                        this.OnBooleanValueChanged();
                    }
                    this.RaisePropertyChanged(() => BooleanValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>DateValue</c> model field which is a nullable field.
        /// </summary>
        public DateTime? DateValue
        {
            get { return Entity != null ? Entity.DateValue : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    this.OnDateValueChanging(ref value);
                    // DateTime equality compares ticks only, so a value differing solely in its
                    // Kind is treated as unchanged and is not written.
                    if (!object.Equals(Entity.DateValue, value))
                    {
                        Entity.DateValue = value;
                        this.AddConditionalIsDirty();
                        this.OnDateValueChanged();
                    }
                    this.RaisePropertyChanged(() => DateValue);
                }
            }
        }


        /// <summary>
        /// Gets or sets the value of the IsDeleted model field.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    this.OnIsDeletedChanging(ref value);
                    // Setting this flag follows the same dirty and notification path as any other
                    // field; the wrapper does not remove the record itself.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>PlkIdFuelType</c> model field.
        /// </summary>
        public string PlkIdFuelType
        {
            get { return Entity != null ? Entity.PlkIdFuelType : default(string); }
            set
            {
                if (Entity != null)
                {
                    this.OnPlkIdFuelTypeChanging(ref value);
                    if (!object.Equals(Entity.PlkIdFuelType, value))
                    {
                        Entity.PlkIdFuelType = value;
                        this.AddConditionalIsDirty();
                        this.OnPlkIdFuelTypeChanged();
                    }
                    this.RaisePropertyChanged(() => PlkIdFuelType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TankCapacity</c> model field which is a nullable field.
        /// </summary>
        public decimal? TankCapacity
        {
            // A null TankCapacity means no capacity was given and is kept apart from a capacity of
            // zero.
            get { return Entity != null ? Entity.TankCapacity : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    this.OnTankCapacityChanging(ref value);
                    if (!object.Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        this.AddConditionalIsDirty();
                        this.OnTankCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => TankCapacity);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the <c>FuelType</c> model field which is a string.
        /// </summary>
        public string FuelType
        {
            // FuelType is held separately from PlkIdFuelType; the wrapper keeps no link between
            // them, so changing one never updates the other.
            get { return Entity != null ? Entity.FuelType : default(string); }
            set
            {
                if (Entity != null)
                {
                    this.OnFuelTypeChanging(ref value);
                    if (!object.Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        this.AddConditionalIsDirty();
                        this.OnFuelTypeChanged();
                    }
                    this.RaisePropertyChanged(() => FuelType);
                }
            }
        }

        #endregion

        partial void OnFcaIdChanging(ref string value);
        partial void OnFcaIdChanged();
        partial void OnFcdIdChanging(ref string value);
        partial void OnFcdIdChanged();
        partial void OnPlkIdFuelCorrectionTypeAttributeChanging(ref string value);
        partial void OnPlkIdFuelCorrectionTypeAttributeChanged();
        partial void OnTextValueChanging(ref string value);
        partial void OnTextValueChanged();
        partial void OnNumericValueChanging(ref decimal? value);
        partial void OnNumericValueChanged();
        partial void OnBooleanValueChanging(ref bool? value);
        partial void OnBooleanValueChanged();
        partial void OnDateValueChanging(ref DateTime? value);
        partial void OnDateValueChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnPlkIdFuelTypeChanging(ref string value);
        partial void OnPlkIdFuelTypeChanged();
        partial void OnTankCapacityChanging(ref decimal? value);
        partial void OnTankCapacityChanged();
        partial void OnFuelTypeChanging(ref string value);
        partial void OnFuelTypeChanged();
    }
}
