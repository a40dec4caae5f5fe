/*
 * Wraps a PmsAttributeParameter entity so its fields can be bound and edited with change tracking.
 * Seven properties forward to Entity: PlvId, AttributeName, VesId, SourceTypeId, MlaIdAttribute,
 * SourceId and BitValue. Each setter runs its Changing hook, then writes and marks dirty only on a
 * real change. It then runs the Changed hook and raises PropertyChanged. A null Entity makes
 * getters return defaults and setters do nothing. MlaParam is held only on the view model.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    #region Namespaces

    using System;

    using GalaSoft.MvvmLight.CommandWpf;

    using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion

    public class PmsAttributeParameterViewModel : BaseEntityWrapper<PmsAttributeParameter>
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing parameter with isStartMarkingDirty defaulted to true.
        /// </summary>
        public PmsAttributeParameterViewModel(PmsAttributeParameter entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Existing-entity path: the base gets false as its third argument, and only OnInitialised
        /// runs.
        /// </summary>
        public PmsAttributeParameterViewModel(PmsAttributeParameter entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public PmsAttributeParameterViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// New-entity path: a fresh PmsAttributeParameter goes to the base with true as its third
        /// argument, and OnCreated runs before OnInitialised.
        /// </summary>
        public PmsAttributeParameterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PmsAttributeParameter(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Runs neither OnCreated nor OnInitialised, so code that relies on those hooks must not
        /// use this constructor.
        /// </summary>
        public PmsAttributeParameterViewModel()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reached only through the new-entity constructor.
        /// </summary>
        private void OnCreated()
        {
        }

        private void OnInitialised()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// The Changing hooks take the value by ref, so a hook can normalise or replace it before
        /// the equality check in the setter.
        /// </summary>
        private void OnPlvIdChanging(ref string value)
        {
        }

        private void OnPlvIdChanged()
        {
        }

        private void OnVesIdChanging(ref string value)
        {
        }

        private void OnVesIdChanged()
        {
        }

        private void OnSourceTypeIdChanging(ref string value)
        {
        }

        private void OnSourceTypeIdChanged()
        {
        }

        private void OnSourceIdChanging(ref string value)
        {
        }

        private void OnSourceIdChanged()
        {
        }

        private void OnBitValueChanging(ref bool value)
        {
        }

        private void OnBitValueChanged()
        {
        }

        private void OnAttributeNameChanging(ref string value)
        {
        }

        private void OnAttributeNameChanged()
        {
        }

        private void OnMla_Id_AttributeChanging(ref string value)
        {
        }

        private void OnMla_Id_AttributeChanged()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Trace: with Entity.PlvId "P1", assigning "P2" stores it, calls AddConditionalIsDirty and
        /// OnPlvIdChanged; assigning "P1" does neither but still notifies.
        /// </summary>
        public string PlvId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PlvId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Must run before the comparison so that a substituted value is the one
                    // compared and stored.
                    this.OnPlvIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so clearing an already-null id does
                    // not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.PlvId, value))
                    {
                        this.Entity.PlvId = value;
                        this.AddConditionalIsDirty();
                        this.OnPlvIdChanged();
                    }
                    // Raised even on an unchanged value, so the UI re-reads the property after
                    // every assignment.
                    this.RaisePropertyChanged(() => this.PlvId);
                }
            }
        }

        public string AttributeName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.AttributeName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAttributeNameChanging(ref value);
                    if (!object.Equals(this.Entity.AttributeName, value))
                    {
                        this.Entity.AttributeName = value;
                        this.AddConditionalIsDirty();
                        this.OnAttributeNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.AttributeName);
                }
            }
        }

        public string VesId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.VesId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesIdChanging(ref value);
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string SourceTypeId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.SourceTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSourceTypeIdChanging(ref value);
                    if (!object.Equals(this.Entity.SourceTypeId, value))
                    {
                        this.Entity.SourceTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SourceTypeId);
                }
            }
        }

        /// <summary>
        /// Backed by Entity.MlaIdAttribute, with its hooks named OnMla_Id_AttributeChanging and
        /// OnMla_Id_AttributeChanged.
        /// </summary>
        public string MlaIdAttribute
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.MlaIdAttribute;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMla_Id_AttributeChanging(ref value);
                    if (!object.Equals(this.Entity.MlaIdAttribute, value))
                    {
                        this.Entity.MlaIdAttribute = value;
                        this.AddConditionalIsDirty();
                        this.OnMla_Id_AttributeChanged();
                    }
                    this.RaisePropertyChanged(() => this.MlaIdAttribute);
                }
            }
        }

        public string SourceId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.SourceId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSourceIdChanging(ref value);
                    if (!object.Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SourceId);
                }
            }
        }

        /// <summary>
        /// Returns false when Entity is null. Boxed bools compare by value, so assigning true over
        /// true skips dirty marking.
        /// </summary>
        public bool BitValue
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.BitValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBitValueChanging(ref value);
                    if (!object.Equals(this.Entity.BitValue, value))
                    {
                        this.Entity.BitValue = value;
                        this.AddConditionalIsDirty();
                        this.OnBitValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.BitValue);
                }
            }
        }

        /// <summary>
        /// Backing store for MlaParam, which is never copied to or from Entity.
        /// </summary>
        private string _mlaParam;

        /// <summary>
        /// View-only value set through Set. It raises PropertyChanged when it changes but does not
        /// affect the entity's dirty state.
        /// </summary>
        public string MlaParam
        {
            get
            {
                return _mlaParam;
            }
            set
            {
                Set(() => this.MlaParam, ref _mlaParam, value);
            }
        }

        #endregion
    }
}
