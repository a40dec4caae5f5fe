/*
 * Wraps a SeempVesselMasterComment entity for binding: entity-backed properties read and write
 * straight through to it, while a second group of plain properties holds display text worked out
 * once. The two constructors that take an entity run OnInitialised after the base constructor. It
 * first decides from the entity's sub-category comments whether a comment is required, then fixes
 * the display unit and builds the target, EEDI and certificate EEDI strings, and last registers
 * the comment rule. That rule depends on the ValidateComments delegate the owner assigns, which is
 * evaluated each time the rule runs. The parameterless constructor wraps a fresh entity and skips
 * OnInitialised, so the derived strings stay null and this class adds no comment rule.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Ship;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Native;
using Enums = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for <see cref="SeempVesselMasterComment"/>.
    /// </summary>
    public partial class SeempVesselMasterCommentViewModel : BaseEntityWrapper<SeempVesselMasterComment>
    {
        /// <summary>
        /// Set by the owner: whether the master's comment is required.
        /// </summary>
        public System.Func<bool> ValidateComments;

        #region Fields
        private string _targetValueWithUnit;
        private string _totalSludgeValue;
        private string _measuredValueWithUnit;
        private string _rollingAverageUnit;
        private string _totalConsumptionValue;
        private string _expectedSludgeValue;
        private bool _isCommentRequired;
        /// <summary>
        /// _isEEDI and _showEEDICertificate start false and only OnInitialised can turn them on;
        /// nothing here turns them back off.
        /// </summary>
        private bool _isEEDI;
        private string _newUnit;
        private string _eediUnit;
        private bool _showEEDICertificate;
        private string _eediCertificateUnit;
        #endregion

        /// <summary>
        /// As with every entity-backed property in this class, a missing Entity makes the getter
        /// return the default and the setter a silent no-op. Otherwise an equal value skips
        /// AddConditionalIsDirty but PropertyChanged is still raised.
        /// </summary>
        public string SpcId
        {
            get => this.Entity != null ? this.Entity.SpcId : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SpcId, value))
                    {
                        this.Entity.SpcId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpcId);
                }
            }
        }

        public string SphId
        {
            get => this.Entity != null ? this.Entity.SphId : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SphId, value))
                    {
                        this.Entity.SphId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SphId);
                }
            }
        }

        public string ScaId
        {
            get => this.Entity != null ? this.Entity.ScaId : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ScaId, value))
                    {
                        this.Entity.ScaId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ScaId);
                }
            }
        }

        public string ParentId
        {
            get => this.Entity != null ? this.Entity.ParentId : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentId, value))
                    {
                        this.Entity.ParentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentId);
                }
            }
        }

        public string Comment
        {
            get => this.Entity != null ? this.Entity.Comment : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public bool Delete
        {
            get => this.Entity != null ? this.Entity.Delete : default(bool);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Delete, value))
                    {
                        this.Entity.Delete = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Delete);
                }
            }
        }

        public string CategoryName
        {
            get => this.Entity != null ? this.Entity.CategoryName : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        public string TargetValue
        {
            get => this.Entity != null ? this.Entity.TargetValue : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TargetValue, value))
                    {
                        this.Entity.TargetValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TargetValue);
                }
            }
        }

        public string TargetComment
        {
            get => this.Entity != null ? this.Entity.TargetComment : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TargetComment, value))
                    {
                        this.Entity.TargetComment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TargetComment);
                }
            }
        }

        /// <summary>
        /// Equals boxes both nullable floats, so assigning null over null counts as unchanged and
        /// leaves the dirty flag alone, while 0 over null counts as a change.
        /// </summary>
        public float? RollingAverage
        {
            get => this.Entity != null ? this.Entity.RollingAverage : default(float?);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RollingAverage, value))
                    {
                        this.Entity.RollingAverage = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RollingAverage);
                }
            }
        }

        public float? MeasuredValue
        {
            get => this.Entity != null ? this.Entity.MeasuredValue : default(float?);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MeasuredValue, value))
                    {
                        this.Entity.MeasuredValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeasuredValue);
                }
            }
        }

        /// <summary>
        /// Read only in OnInitialised to decide whether the unit is appended to the target, so
        /// flipping it later does not rebuild TargetValueWithUnit.
        /// </summary>
        public bool IsNumeric
        {
            get => this.Entity != null ? this.Entity.IsNumeric : default(bool);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsNumeric, value))
                    {
                        this.Entity.IsNumeric = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNumeric);
                }
            }
        }

        /// <summary>
        /// The entity's Unit plays no part in the display strings built in OnInitialised; those use
        /// NewUnit instead.
        /// </summary>
        public string Unit
        {
            get => this.Entity != null ? this.Entity.Unit : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Unit, value))
                    {
                        this.Entity.Unit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Unit);
                }
            }
        }

        /// <summary>
        /// EEDIUnit and IsEEDI are derived from this value only once, in OnInitialised, so later
        /// assignments leave both showing the old result.
        /// </summary>
        public decimal? EEDI
        {
            get => this.Entity != null ? this.Entity.EEDI : default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EEDI, value))
                    {
                        this.Entity.EEDI = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EEDI);
                }
            }
        }

        /// <summary>
        /// As with EEDI, ShowEEDICertificate and EEDICertificateUnit are derived from this only in
        /// OnInitialised.
        /// </summary>
        public decimal? EEDICertificate
        {
            get => this.Entity != null ? this.Entity.EEDICertificate : default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EEDICertificate, value))
                    {
                        this.Entity.EEDICertificate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EEDICertificate);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="BaseEntityWrapper{TEntity}.Initialised"/> event.
        /// </summary>
        private void OnInitialised()
        {
            // Runs first so IsCommentRequired reflects the sub-category comments before any
            // display values are derived.
            CheckCommentRequired();
            // The unit is fixed here, so the non-empty checks on NewUnit below always pass after
            // this assignment.
            NewUnit = "gCO2/tnm";
            // Non-numeric targets are shown as the raw text with no unit appended.
            TargetValueWithUnit = TargetValue;
            // Both IsNumeric and a non-blank target are needed. A numeric flag with a
            // whitespace-only target leaves that whitespace as the display text, and a non-numeric
            // "high" stays "high".
            if (IsNumeric && !string.IsNullOrWhiteSpace(TargetValue) && !string.IsNullOrWhiteSpace(NewUnit))
            {
                // For a numeric target "4.5" this gives "4.5 gCO2/tnm"; a blank target is left as
                // is so no lone unit appears.
                TargetValueWithUnit = TargetValueWithUnit + " " + NewUnit;
            }
            // Category names are compared by exact, case-sensitive text, so any other spelling
            // never shows the EEDI figure.
            if ((CategoryName == "EEOI" || CategoryName == "Energy Efficiency") && EEDI != null)
            {
                // Set before the unit check, so the EEDI figure is flagged for display even if the
                // unit were blank and EEDIUnit stayed null.
                IsEEDI = true;
                if (!string.IsNullOrWhiteSpace(NewUnit))
                {
                    // The format always gives two decimals, so an EEDI of 5.1 becomes "5.10
                    // gCO2/tnm".
                    EEDIUnit = string.Format("{0:0.00}", EEDI);
                    EEDIUnit = EEDIUnit + " " + NewUnit;
                }
            }
            // Checked separately from EEDI. Category "EEOI" with a null EEDI and a certificate
            // value of 7 shows only the certificate, as "7 gCO2/tnm".
            if ((CategoryName == "EEOI" || CategoryName == "Energy Efficiency") && EEDICertificate != null)
            {
                ShowEEDICertificate = true;
                if (!string.IsNullOrWhiteSpace(NewUnit))
                {
                    // Unlike EEDI above, the certificate value is not formatted, so it shows with
                    // the decimal's own scale; 5.1 stays "5.1 gCO2/tnm".
                    EEDICertificateUnit = EEDICertificate.ToString();
                    // Both EEDI strings are formatted with the current culture, so the decimal
                    // separator follows the machine settings, e.g. "5,10" under a comma-decimal
                    // culture.
                    EEDICertificateUnit = EEDICertificateUnit + " " + NewUnit;
                }
            }

            // The comment rule is registered only here, so an instance made with the parameterless
            // constructor carries no comment rule from this class.
            CreateValidations();
        }

        /// <summary>
        /// With no ValidateComments delegate assigned the comment is never validated, so a blank
        /// comment passes.
        /// </summary>
        public bool IsCommentNeedToValidate
        {
            // The delegate is called on every read, not cached, so the answer can change over the
            // object's life as the owner's state changes; an exception thrown by the delegate
            // comes out of this getter.
            get => ValidateComments != null && ValidateComments();
        }

        /// <summary>
        /// Evaluated once from OnInitialised. Entries "" and "ok" make it not required, entries ""
        /// and "  " make it required, and later edits to the list do not update it.
        /// </summary>
        private void CheckCommentRequired()
        {
            // A comment is required only when a SubCategoryComment list exists and none of its
            // entries has non-blank text; an empty list also counts as required, while a null list
            // or missing Entity does not.
            IsCommentRequired = Entity?.SubCategoryComment != null && !Entity.SubCategoryComment.Any(x => !string.IsNullOrWhiteSpace(x.Comment));
        }

        /// <summary>
        /// The rule looks only at IsCommentNeedToValidate and the comment text; IsCommentRequired
        /// is not consulted, so the two flags can disagree.
        /// </summary>
        private void CreateValidations()
        {
            // The rule returns an empty string when valid, so validation only fails when
            // validation is switched on and the comment is blank or whitespace.
            AddPropertyValidation(() => Comment, () => IsCommentNeedToValidate && string.IsNullOrWhiteSpace(Comment) ? "Comment cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Set the default value to be displayed in the comment box
        /// </summary>
        public void SetDefaultComment(string comment)
        {
            // With no Entity nothing is stored and no notification is raised.
            if (Entity != null)
            {
                // Writes the entity directly rather than through the Comment setter, so
                // AddConditionalIsDirty is not called and filling in a default does not mark the
                // row as changed.
                Entity.Comment = comment;
                // Notification is still raised so bound controls pick up the new text.
                RaisePropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// This and the following plain properties live only in the view model. Setting them raises
        /// PropertyChanged but never touches the entity or the dirty flag.
        /// </summary>
        public string TargetValueWithUnit
        {
            get { return _targetValueWithUnit; }
            set
            {
                _targetValueWithUnit = value;
                RaisePropertyChanged(() => TargetValueWithUnit);
            }
        }

        /// <summary>
        /// Shown to the user but not used by the comment rule; whether a blank comment fails
        /// depends on ValidateComments alone.
        /// </summary>
        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            set
            {
                _isCommentRequired = value;
                RaisePropertyChanged(() => IsCommentRequired);
            }
        }

        public bool IsEEDI
        {
            get { return _isEEDI; }
            set
            {
                _isEEDI = value;
                RaisePropertyChanged(() => IsEEDI);
            }
        }

        /// <summary>
        /// Reassigning the unit after initialisation does not rebuild TargetValueWithUnit, EEDIUnit
        /// or EEDICertificateUnit, which already contain the old text.
        /// </summary>
        public string NewUnit
        {
            get { return _newUnit; }
            set
            {
                _newUnit = value;
                RaisePropertyChanged(() => NewUnit);
            }
        }

        public bool ShowEEDICertificate
        {
            get { return _showEEDICertificate; }
            set
            {
                _showEEDICertificate = value;
                RaisePropertyChanged(() => ShowEEDICertificate);
            }
        }

        /// <summary>
        /// The EEDI value with its unit, for display.
        /// </summary>
        public string EEDIUnit
        {
            get { return _eediUnit; }
            set
            {
                _eediUnit = value;
                RaisePropertyChanged(() => EEDIUnit);
            }
        }

        /// <summary>
        /// The certificate EEDI value with its unit, for display.
        /// </summary>
        public string EEDICertificateUnit
        {
            get { return _eediCertificateUnit; }
            set
            {
                _eediCertificateUnit = value;
                RaisePropertyChanged(() => EEDICertificateUnit);
            }
        }
        /// <summary>
        /// Unlike the display strings above, this and the next four properties are stored on the
        /// entity, so a real change marks it dirty.
        /// </summary>
        public string ExpectedSludgeValue
        {
            get { return Entity == null ? default(string) : Entity.ExpectedSludgeValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpectedSludgeValue, value))
                    {
                        Entity.ExpectedSludgeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedSludgeValue);
                }
            }
        }

        /// <summary>
        /// Taken from the entity as given; this class never builds it from MeasuredValue and a
        /// unit.
        /// </summary>
        public string MeasuredValueWithUnit
        {
            get { return Entity == null ? default(string) : Entity.MeasuredValueWithUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasuredValueWithUnit, value))
                    {
                        Entity.MeasuredValueWithUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasuredValueWithUnit);
                }
            }
        }

        public string RollingAverageUnit
        {
            get { return Entity == null ? default(string) : Entity.RollingAverageUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RollingAverageUnit, value))
                    {
                        Entity.RollingAverageUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RollingAverageUnit);
                }
            }
        }

        public string TotalConsumptionValue
        {
            get { return Entity == null ? default(string) : Entity.TotalConsumptionValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalConsumptionValue, value))
                    {
                        Entity.TotalConsumptionValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalConsumptionValue);
                }
            }
        }

        public string TotalSludgeValue
        {
            get { return Entity == null ? default(string) : Entity.TotalSludgeValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalSludgeValue, value))
                    {
                        Entity.TotalSludgeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalSludgeValue);
                }
            }
        }

        /// <summary>
        /// Passes a new entity, no navigation context and isNew true to the base. OnInitialised is
        /// not run, so IsCommentRequired stays false and no comment rule is registered.
        /// </summary>
        public SeempVesselMasterCommentViewModel()
            : base(new SeempVesselMasterComment(), null, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor has stored the entity, which the derived
        /// values and the comment check read from.
        /// </summary>
        public SeempVesselMasterCommentViewModel(SeempVesselMasterComment entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the two-argument form, but lets the caller say whether the wrapped entity is
        /// new.
        /// </summary>
        public SeempVesselMasterCommentViewModel(SeempVesselMasterComment entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
