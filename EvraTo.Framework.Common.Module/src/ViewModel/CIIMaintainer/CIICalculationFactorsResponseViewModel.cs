/*
 * Wraps a CIICalculationFactorsResponse entity so a view can bind to its calculation factors, with
 * each property reading from and writing to the wrapped entity. Every setter follows the same
 * order: an optional changing hook may adjust the value, the entity is written and marked dirty
 * only when the value differs, a changed hook runs, and property changed is raised. The default
 * reference CII value is handled differently: its changed handler rounds the stored value to two
 * places and then calls the OnReferenceCIIChanged callback, and a validation rule requires it to
 * be above zero. When the wrapper becomes dirty, the owner is told through RaiseExternalChanges
 * before the base class handles the change.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer
{
    public partial class CIICalculationFactorsResponseViewModel : BaseEntityWrapper<CIICalculationFactorsResponse>
    {
        #region Property Declarations

        /// <summary>
        /// Maps straight to the entity's vessel id; the view model holds no separate field, so the
        /// entity's value is the only one there is.
        /// </summary>
        public string VesselId
        {
            get
            {
                // Every property on this wrapper reads null while no entity is set, and setters
                // then do nothing at all.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if ((Entity != null))
                {
                    // The changing hook may replace the incoming value by ref, so the equality
                    // check below compares the adjusted value.
                    OnVesselIdChanging(ref value);
                    // The entity is written and marked dirty only on a real change, but property
                    // changed is raised either way so bindings refresh.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // The entity is written before the dirty marking and the changed hook, so
                        // both see the new value.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        // The changed hook runs only after the write and the dirty marking, so it
                        // reads the new value and the wrapper already counts as changed.
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// String factors compare through object.Equals, which is exact and case-sensitive, so
        /// changing "abc" to "ABC" counts as a change and marks the wrapper dirty.
        /// </summary>
        public string IceClassType
        {
            get
            {
                return Entity != null ? Entity.IceClassType : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnIceClassTypeChanging(ref value);
                    if (!object.Equals(Entity.IceClassType, value))
                    {
                        Entity.IceClassType = value;
                        AddConditionalIsDirty();
                        OnIceClassTypeChanged();
                    }
                    RaisePropertyChanged(() => IceClassType);
                }
            }
        }

        public string SFOCType
        {
            get
            {
                return Entity != null ? Entity.SFOCType : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnSFOCTypeChanging(ref value);
                    if (!object.Equals(Entity.SFOCType, value))
                    {
                        Entity.SFOCType = value;
                        AddConditionalIsDirty();
                        OnSFOCTypeChanged();
                    }
                    RaisePropertyChanged(() => SFOCType);
                }
            }
        }

        /// <summary>
        /// Nullable decimals compare by value through object.Equals, and decimal equality ignores
        /// trailing zeros, so setting 1.50 over a stored 1.5 counts as no change and marks nothing
        /// dirty.
        /// </summary>
        public decimal? SFOCValue
        {
            get
            {
                return Entity != null ? Entity.SFOCValue : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnSFOCValueChanging(ref value);
                    if (!object.Equals(Entity.SFOCValue, value))
                    {
                        Entity.SFOCValue = value;
                        AddConditionalIsDirty();
                        OnSFOCValueChanged();
                    }
                    RaisePropertyChanged(() => SFOCValue);
                }
            }
        }

        public decimal? IceClassValue
        {
            get
            {
                return Entity != null ? Entity.IceClassValue : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnIceClassValueChanging(ref value);
                    if (!object.Equals(Entity.IceClassValue, value))
                    {
                        Entity.IceClassValue = value;
                        AddConditionalIsDirty();
                        OnIceClassValueChanged();
                    }
                    RaisePropertyChanged(() => IceClassValue);
                }
            }
        }

        public decimal? DefaultReferConsValue
        {
            get
            {
                return Entity != null ? Entity.DefaultReferConsValue : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnDefaultReferConsValueChanging(ref value);
                    if (!object.Equals(Entity.DefaultReferConsValue, value))
                    {
                        Entity.DefaultReferConsValue = value;
                        AddConditionalIsDirty();
                        OnDefaultReferConsValueChanged();
                    }
                    RaisePropertyChanged(() => DefaultReferConsValue);
                }
            }
        }

        /// <summary>
        /// These factor properties differ only in the entity field they map to; a new one must call
        /// AddConditionalIsDirty and RaisePropertyChanged in the same places to keep dirty tracking
        /// and bindings in step.
        /// </summary>
        public decimal? AFTankerValue
        {
            get
            {
                return Entity != null ? Entity.AFTankerValue : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnAFTankerValueChanging(ref value);
                    if (!object.Equals(Entity.AFTankerValue, value))
                    {
                        Entity.AFTankerValue = value;
                        AddConditionalIsDirty();
                        OnAFTankerValueChanged();
                    }
                    RaisePropertyChanged(() => AFTankerValue);
                }
            }
        }

        public decimal? DefaultReferenceCII
        {
            get
            {
                return Entity != null ? Entity.DefaultReferenceCII : null;
            }
            set
            {
                if ((Entity != null))
                {
                    // The changing hook runs before the comparison, so any value it adjusts is the
                    // one compared and stored.
                    OnDefaultReferenceCIIChanging(ref value);
                    if (!object.Equals(Entity.DefaultReferenceCII, value))
                    {
                        // The raw value is stored first and rounded afterwards, so the comparison
                        // above sees the unrounded input: with 4.57 stored, setting 4.567 counts
                        // as a change, marks dirty, and then rounds back to 4.57, while setting
                        // 4.57 again does nothing.
                        Entity.DefaultReferenceCII = value;
                        AddConditionalIsDirty();
                        // This handler rounds the value already stored, so the entity holds two
                        // decimal places; for example 4.567 becomes 4.57.
                        OnDefaultReferenceCIIChanged();
                    }
                    // This is raised after rounding, so a bound view shows the rounded value
                    // rather than what was typed.
                    RaisePropertyChanged(() => DefaultReferenceCII);
                }
            }
        }

        public decimal? RChemicalTanker
        {
            get
            {
                return Entity != null ? Entity.RChemicalTanker : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnRChemicalTankerChanging(ref value);
                    if (!object.Equals(Entity.RChemicalTanker, value))
                    {
                        Entity.RChemicalTanker = value;
                        AddConditionalIsDirty();
                        OnRChemicalTankerChanged();
                    }
                    RaisePropertyChanged(() => RChemicalTanker);
                }
            }
        }

        public decimal? FcChemicalTanker
        {
            get
            {
                return Entity != null ? Entity.FcChemicalTanker : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnFcChemicalTankerChanging(ref value);
                    if (!object.Equals(Entity.FcChemicalTanker, value))
                    {
                        Entity.FcChemicalTanker = value;
                        AddConditionalIsDirty();
                        OnFcChemicalTankerChanged();
                    }
                    RaisePropertyChanged(() => FcChemicalTanker);
                }
            }
        }

        public decimal? VseSelfUnloader
        {
            get
            {
                return Entity != null ? Entity.VseSelfUnloader : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnVseSelfUnloaderChanging(ref value);
                    if (!object.Equals(Entity.VseSelfUnloader, value))
                    {
                        Entity.VseSelfUnloader = value;
                        AddConditionalIsDirty();
                        OnVseSelfUnloaderChanged();
                    }
                    RaisePropertyChanged(() => VseSelfUnloader);
                }
            }
        }

        public string VlkIdReferenceType
        {
            get
            {
                return Entity != null ? Entity.VlkIdReferenceType : null;
            }
            set
            {
                if ((Entity != null))
                {
                    // Unlike the other properties, this one has no changing or changed hooks; it
                    // only stores the value and marks dirty.
                    if (!object.Equals(Entity.VlkIdReferenceType, value))
                    {
                        Entity.VlkIdReferenceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdReferenceType);
                }
            }
        }


        #endregion Property Declarations
        #region Other

        /// <summary>
        /// The is dirty changed.
        /// </summary>
        public Action RaiseExternalChanges;

        /// <summary>
        /// This is invoked after every change to the default reference value, once the value has
        /// been rounded.
        /// </summary>
        public Action OnReferenceCIIChanged;

        #endregion Other

        /// <summary>
        /// Initializes a new instance of the <see cref="CIICalculationFactorsResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation Context</param>
        public CIICalculationFactorsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CIICalculationFactorsResponse(), context, true, isStartMarkingDirty, true)
        {
            // The changing and changed hooks are partial methods, so OnCreated and OnInitialised
            // may have no body on this type.
            OnCreated();
            // OnCreated runs before OnInitialised, so anything set up at creation is in place when
            // initialisation runs.
            OnInitialised();
        }

        /// <summary>
        /// This is private rather than partial and acts as the changed hook, called from the
        /// DefaultReferenceCII setter only when the value actually changed.
        /// </summary>
        private void OnDefaultReferenceCIIChanged()
        {
            // Math.Round with no mode uses banker's rounding, so a midpoint goes to the even
            // digit: 2.345 becomes 2.34 and 2.355 becomes 2.36.
            if (DefaultReferenceCII.HasValue)
            {
                // Writing straight to the entity avoids going back through the setter, which would
                // fire the changed handler again.
                Entity.DefaultReferenceCII = Math.Round(DefaultReferenceCII.Value, 2);
            }
            // The callback fires whether or not a value is present, so clearing the value from a
            // number to null still notifies the owner.
            if (OnReferenceCIIChanged != null)
            {
                OnReferenceCIIChanged();
            }
        }

        protected override void OnIsDirtyChanged()
        {
            // Owners are told only when the wrapper becomes dirty, not when it becomes clean
            // again.
            if (IsDirty && RaiseExternalChanges != null)
            {
                // The callback is a public field the owner assigns; while it is null, becoming
                // dirty is not reported anywhere.
                RaiseExternalChanges();
            }
            // Base handling runs after the owner callback, whether or not the wrapper is dirty.
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Used to add the validation rules.
        /// </summary>
        private void AddValidations()
        {
            // The rule is tied to DefaultReferenceCII and returns a message for a bad value and
            // null otherwise.
            AddPropertyValidation(() => DefaultReferenceCII, () =>
            {
                // The value is required and must be above zero; for example 0 and -1.5 both fail.
                if (!DefaultReferenceCII.HasValue)
                {
                    // A null value gives "Default Reference CII cannot be blank."
                    return string.Format("{0} cannot be blank.", "Default Reference CII");
                }
                else if (DefaultReferenceCII.HasValue && DefaultReferenceCII <= 0)
                {
                    // The lifted comparison is reached only with a value; 0.001 passes, while 0
                    // gives "Default Reference CII cannot be less than equal to 0."
                    return string.Format("{0} cannot be less than equal to {1}.", "Default Reference CII", "0");
                }
                // Any positive value, such as 5, falls through to here and yields null, meaning no
                // error.
                return null;
            });
        }
        /// <summary>
        /// Each property except VlkIdReferenceType declares a changing hook, which can rewrite the
        /// incoming value through ref, and most also declare a changed hook; a partial method that
        /// no part of the class implements is removed along with its calls.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnIceClassTypeChanging(ref string value);
        partial void OnIceClassTypeChanged();
        partial void OnSFOCTypeChanging(ref string value);
        partial void OnSFOCTypeChanged();
        partial void OnSFOCValueChanging(ref decimal? value);
        partial void OnSFOCValueChanged();
        partial void OnIceClassValueChanging(ref decimal? value);
        partial void OnIceClassValueChanged();
        partial void OnDefaultReferConsValueChanging(ref decimal? value);
        partial void OnDefaultReferConsValueChanged();
        partial void OnAFTankerValueChanging(ref decimal? value);
        partial void OnAFTankerValueChanged();
        /// <summary>
        /// DefaultReferenceCII has no changed partial because its changed handler is the private
        /// method defined above.
        /// </summary>
        partial void OnDefaultReferenceCIIChanging(ref decimal? value);
        partial void OnRChemicalTankerChanging(ref decimal? value);
        partial void OnRChemicalTankerChanged();
        partial void OnFcChemicalTankerChanging(ref decimal? value);
        partial void OnFcChemicalTankerChanged();
        partial void OnVseSelfUnloaderChanging(ref decimal? value);
        partial void OnVseSelfUnloaderChanged();
    }
}
