/*
 * Wraps a vessel certificate restriction details entity for editing in a WPF view, passing each
 * property through to the wrapped Entity and marking the wrapper dirty when a value really
 * changes. The operator is held twice: as the Entity's description string, and as a nullable
 * RestrictionOperator enum. The constructor matches the enum from that string, and the
 * SelectedOperator setter writes the enum's description back. Changing the restriction type clears
 * the date and units and decides whether units apply, because the date-of-construction type takes
 * a date instead of a number. Validation rules read the type, operator, units, date and a
 * duplicate flag that this class only ever clears.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    /// <summary>
    /// Represents a view/data model object for the 
    /// <see cref="EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselCertificateRestrictionDetails"/> domain model class. 
    /// </summary> 
    public partial class VesselCertificateRestrictionDetailsViewModel : BaseEntityWrapper<VesselCertificateRestrictionDetails>
    {

        /// <summary>
        /// Backing field for the duplicate flag. While it is true, the CrtRstId and
        /// SelectedOperator rules both report the duplicate message. Any change to the type or
        /// operator resets it to false.
        /// </summary>
        private bool _isRestrictionDuplicate;
        public bool IsRestrictionDuplicate
        {
            get { return _isRestrictionDuplicate; }
            // MvvmLight's Set assigns and raises PropertyChanged only when the value differs.
            set { Set(() => IsRestrictionDuplicate, ref _isRestrictionDuplicate, value); }
        }       

        /// <summary>
        /// False only while the restriction type is date of construction. A new entity starts with
        /// the field's default of false until a type is chosen.
        /// </summary>
        private bool _isUnitsVisible;
        public bool IsUnitsVisible
        {
            get { return _isUnitsVisible; }
            set { Set(() => IsUnitsVisible, ref _isUnitsVisible, value); }
        }

        /// <summary>
        /// Enum form of Entity.Operator. The constructor fills it directly so that loading does not
        /// mark the wrapper dirty.
        /// </summary>
        private RestrictionOperator? _selectedOperator;
        public RestrictionOperator? SelectedOperator
        {
            get { return _selectedOperator; }
            set
            {
                // Set returns true only on a real change, so an unchanged selection leaves the
                // entity and dirty state alone.
                if (Set(() => SelectedOperator, ref _selectedOperator, value))
                {
                    IsRestrictionDuplicate = false;
                    if (Entity != null)
                    {
                        if (SelectedOperator.HasValue)
                        {
                            // Stores the description text, which is the same text the constructor
                            // matches back. This writes Entity.Operator directly, so the Operator
                            // property's hooks and its change notification do not run.
                            Entity.Operator = SelectedOperator.Value.GetDescription();
                        }
                        else
                        {
                            Entity.Operator = null;
                        }
                        // Uses AddIsDirty here, unlike the pass-through setters below, which call
                        // AddConditionalIsDirty.
                        AddIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Each pass-through property reads null when there is no Entity and ignores writes then.
        /// The Changing hook may rewrite the value before object.Equals compares it, so null
        /// against null counts as unchanged. Dirty marking and the Changed hook run only on a real
        /// change, but RaisePropertyChanged fires on every write.
        /// </summary>
        public string CrtId
        {
            get { return Entity == null ? null : Entity.CrtId; }
            set
            {
                if (Entity != null)
                {
                    OnCrtIdChanging(ref value);
                    if (!object.Equals(Entity.CrtId, value))
                    {
                        Entity.CrtId = value;
                        AddConditionalIsDirty();
                        OnCrtIdChanged();
                    };
                    RaisePropertyChanged(() => this.CrtId);
                }
            }
        }


        public string CrtRestId
        {
            get { return Entity == null ? null : Entity.CrtRestId; }
            set
            {
                if (Entity != null)
                {
                    OnCrtRestIdChanging(ref value);
                    if (!object.Equals(Entity.CrtRestId, value))
                    {
                        Entity.CrtRestId = value;
                        AddConditionalIsDirty();
                        OnCrtRestIdChanged();
                    };
                    RaisePropertyChanged(() => this.CrtRestId);
                }
            }
        }


        /// <summary>
        /// Restriction type key. A real change runs OnCrtRstIdChanged below, which resets the date,
        /// units and units visibility.
        /// </summary>
        public string CrtRstId
        {
            get { return Entity == null ? null : Entity.CrtRstId; }
            set
            {
                if (Entity != null)
                {
                    OnCrtRstIdChanging(ref value);
                    if (!object.Equals(Entity.CrtRstId, value))
                    {
                        Entity.CrtRstId = value;
                        AddConditionalIsDirty();
                        OnCrtRstIdChanged();
                    };
                    RaisePropertyChanged(() => this.CrtRstId);
                }
            }
        }


        /// <summary>
        /// Writing this string does not update SelectedOperator. The enum is derived from this
        /// string only in the entity-taking constructor.
        /// </summary>
        public string Operator
        {
            get { return Entity == null ? null : Entity.Operator; }
            set
            {
                if (Entity != null)
                {
                    OnOperatorChanging(ref value);
                    if (!object.Equals(Entity.Operator, value))
                    {
                        Entity.Operator = value;
                        AddConditionalIsDirty();
                        OnOperatorChanged();
                    };
                    RaisePropertyChanged(() => this.Operator);
                }
            }
        }


        public string VtyId
        {
            get { return Entity == null ? null : Entity.VtyId; }
            set
            {
                if (Entity != null)
                {
                    OnVtyIdChanging(ref value);
                    if (!object.Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                        OnVtyIdChanged();
                    };
                    RaisePropertyChanged(() => this.VtyId);
                }
            }
        }


        public string VgtId
        {
            get { return Entity == null ? null : Entity.VgtId; }
            set
            {
                if (Entity != null)
                {
                    OnVgtIdChanging(ref value);
                    if (!object.Equals(Entity.VgtId, value))
                    {
                        Entity.VgtId = value;
                        AddConditionalIsDirty();
                        OnVgtIdChanged();
                    };
                    RaisePropertyChanged(() => this.VgtId);
                }
            }
        }


        public bool? CrtRestDelete
        {
            get { return Entity == null ? null : Entity.CrtRestDelete; }
            set
            {
                if (Entity != null)
                {
                    OnCrtRestDeleteChanging(ref value);
                    if (!object.Equals(Entity.CrtRestDelete, value))
                    {
                        Entity.CrtRestDelete = value;
                        AddConditionalIsDirty();
                        OnCrtRestDeleteChanged();
                    };
                    RaisePropertyChanged(() => this.CrtRestDelete);
                }
            }
        }


        /// <summary>
        /// OnCrtRstIdChanged sets this to null through this setter, so clearing it can mark the
        /// wrapper dirty.
        /// </summary>
        public decimal? Units
        {
            get { return Entity == null ? null : Entity.Units; }
            set
            {
                if (Entity != null)
                {
                    OnUnitsChanging(ref value);
                    if (!object.Equals(Entity.Units, value))
                    {
                        Entity.Units = value;
                        AddConditionalIsDirty();
                        OnUnitsChanged();
                    };
                    RaisePropertyChanged(() => this.Units);
                }
            }
        }


        public DateTime? CrtrestDate
        {
            get { return Entity == null ? null : Entity.CrtrestDate; }
            set
            {
                if (Entity != null)
                {
                    OnCrtrestDateChanging(ref value);
                    if (!object.Equals(Entity.CrtrestDate, value))
                    {
                        Entity.CrtrestDate = value;
                        AddConditionalIsDirty();
                        OnCrtrestDateChanged();
                    };
                    RaisePropertyChanged(() => this.CrtrestDate);
                }
            }
        }


        /// <summary> 
        /// Initializes a new instance of the 
        /// <see cref="T:EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselCertificateRestrictionDetails"/> class
        /// with the supplied <see cref="T:EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselCertificateRestrictionDetails"/> 
        /// instance. 
        /// </summary> 
        /// <param name="entity"> 
        /// Type: <see cref="EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselCertificateRestrictionDetails" /><br /> 
        /// The model object to be wrapped. 
        /// </param> 
        /// <param name="context"> 
        /// Type: <see cref="EvraTo.Framework.Common.Services.INavigationContext" /><br /> 
        /// The current navigation context. 
        /// </param> 
        /// <param name="isStartMarkingDirty"> 
        /// Type: <see cref="System.Boolean" /><br /> 
        /// A value indicating whether property setter logic 
        /// should initially set the dirty state or not. 
        /// </param> 
        public VesselCertificateRestrictionDetailsViewModel(
            VesselCertificateRestrictionDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Fields are assigned directly rather than through setters, so loading an existing
            // entity raises no notifications and marks nothing dirty.
            if (Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(Entity.Operator))
                {
                    // Takes the first enum value whose description equals the stored text. If none
                    // matches, the selection stays null and validation reports "Operator cannot be
                    // blank." even though Entity.Operator holds text.
                    this._selectedOperator = EnumsHelper.GetValues<RestrictionOperator>()
                                        .Where(x => x.GetDescription() == Entity.Operator)
                                        .Select(x => (RestrictionOperator?)x)
                                        .FirstOrDefault();
                }
                // Units apply unless the type is date of construction. For example, a null
                // CrtRstId gives true, and the date-of-construction key gives false.
                this._isUnitsVisible = CrtRstId == null || CrtRstId != CertificateRestrictionTypes.DateofConstruction.GetKeyValue();
            }
            // Runs after the operator and visibility are set, so initialisation logic sees them.
            this.OnInitialised();
        }



        /// <summary> 
        /// Initializes a new instance of the 
        /// <see cref="T:EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselCertificateRestrictionDetails"/> class. 
        /// </summary> 
        /// <param name="context"> 
        /// Type: EvraTo.Framework.Common.Services.INavigationContext<br /> 
        /// The current navigation context. 
        /// </param> 
        /// <param name="isStartMarkingDirty"> 
        /// Type: <see cref="System.Boolean" /><br /> 
        /// A value indicating whether property setter logic 
        /// should initially set the dirty state or not. 
        /// </param> 
        public VesselCertificateRestrictionDetailsViewModel(
            INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCertificateRestrictionDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only for a freshly built entity, and it runs before OnInitialised.
            // Here _selectedOperator stays null and IsUnitsVisible stays false.
            this.OnCreated();
            this.OnInitialised();
        }

        partial void OnCrtRstIdChanged();
        /// <summary>
        /// Runs only when the CrtRstId setter sees a real change. The date and units are cleared
        /// through their own setters, so each can mark dirty and notify. Values entered for the old
        /// type never carry over to the new one.
        /// </summary>
        partial void OnCrtRstIdChanged()
        {
            IsRestrictionDuplicate = false;
            CrtrestDate = null;
            Units = null;
            // Compares the type against the date-of-construction key. Any other key, including
            // null, shows the units input.
            if (CrtRstId == CertificateRestrictionTypes.DateofConstruction.GetKeyValue())
            {
                IsUnitsVisible = false;
            }
            else
            {
                IsUnitsVisible = true;
            }
        }

        /// <summary>
        /// Creates the validation rules for the marked properties for the current view model instance.
        /// </summary>
        protected virtual void CreateValidation()
        {
            // An empty string means valid. The blank check comes before the duplicate check, so a
            // blank type always reports blank, even when the duplicate flag is set.
            this.AddPropertyValidation(() => CrtRstId, () => string.IsNullOrWhiteSpace(CrtRstId) ? "Restriction type cannot be blank." : IsRestrictionDuplicate ? "Restriction already added for group/type." : string.Empty);
            // Checks the enum rather than the Operator string, so an unmatched stored operator
            // still counts as blank.
            this.AddPropertyValidation(() => SelectedOperator, () => !SelectedOperator.HasValue ? "Operator cannot be blank." : IsRestrictionDuplicate ? "Restriction already added for group/type." : string.Empty);
            // The units and date rules depend on CrtRstId, so which of the two is required
            // switches with the type.
            this.AddPropertyValidation(() => Units, () => IsValidUnits());
            this.AddPropertyValidation(() => CrtrestDate, () => IsValidDate());
        }

        /// <summary>
        /// A date is required only for the date-of-construction type. For every other type, any
        /// date passes.
        /// </summary>
        private string IsValidDate()
        {
            if (CrtRstId == CertificateRestrictionTypes.DateofConstruction.GetKeyValue() && !CrtrestDate.HasValue)
            {
                return "Date cannot be blank.";
            }
            return string.Empty;
        }

        /// <summary>
        /// For every type except date of construction, including a null type, units must be present
        /// and positive. For example, 0 gives "Value should be greater than 0.", while null units
        /// with the date-of-construction type pass.
        /// </summary>
        private string IsValidUnits()
        {
            if (CrtRstId != CertificateRestrictionTypes.DateofConstruction.GetKeyValue())
            {
                if (!Units.HasValue)
                {
                    return "Value cannot be blank.";
                }
                else if (Units <= 0)
                {
                    return "Value should be greater than 0.";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Hooks called by the pass-through setters. A Changing hook takes the value by ref and can
        /// replace it before the comparison.
        /// </summary>
        partial void OnCrtIdChanging(ref string value);
        partial void OnCrtIdChanged();
        partial void OnCrtRestIdChanging(ref string value);
        partial void OnCrtRestIdChanged();
        /// <summary>
        /// OnCrtRstIdChanged is declared and implemented above, together with its body.
        /// </summary>
        partial void OnCrtRstIdChanging(ref string value);
        partial void OnOperatorChanging(ref string value);
        partial void OnOperatorChanged();
        partial void OnVtyIdChanging(ref string value);
        partial void OnVtyIdChanged();
        partial void OnVgtIdChanging(ref string value);
        partial void OnVgtIdChanged();
        partial void OnCrtRestDeleteChanging(ref bool? value);
        partial void OnCrtRestDeleteChanged();
        partial void OnUnitsChanging(ref decimal? value);
        partial void OnUnitsChanged();
        partial void OnCrtrestDateChanging(ref DateTime? value);
        partial void OnCrtrestDateChanged();
    }
}
