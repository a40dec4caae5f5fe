/*
 * Wraps an InspectionTemplateScaleDetail entity so that each bound property reads from and writes
 * to the underlying entity, marking the wrapper dirty only when a value actually changes.
 * Duplicate checks are handed in from outside as delegates; the owner assigns them, and the
 * matching IsXxxRepeated properties evaluate them against this row. The IsRiskRating flag chooses
 * between two rule sets. Risk-rating rows are validated on a From/To score range. Other rows are
 * validated on a whole-number Value and a Sequence. Each property validation reports the first
 * failure it finds, in this order: blank, repeated, then out of range.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionTemplateScaleDetailViewModel : BaseEntityWrapper<InspectionTemplateScaleDetail>
    {
        /// <summary>
        /// Each predicate receives this row and returns true when another row already holds the
        /// same value; the owner assigns them, since a single row cannot see its siblings.
        /// </summary>
        public Func<InspectionTemplateScaleDetailViewModel, bool> CheckForDuplicateScaleValue;
        public Func<InspectionTemplateScaleDetailViewModel, bool> CheckForDuplicateScaleSequence;
        public Func<InspectionTemplateScaleDetailViewModel, bool> CheckForDuplicateColor;

        /// <summary>
        /// Used only when IsRiskRating is set, for the range bounds of a risk-rating scale.
        /// </summary>
        public Func<InspectionTemplateScaleDetailViewModel, bool> CheckForDuplicateScaleToValue;
        public Func<InspectionTemplateScaleDetailViewModel, bool> CheckForDuplicateScaleFromValue;

        /// <summary>
        /// The same setter pattern applies to every entity-backed property. With no Entity, the
        /// assignment is dropped and no change notification is raised. An equal value (compared
        /// with object.Equals, so nullable values compare by content) skips AddConditionalIsDirty
        /// but still raises PropertyChanged.
        /// </summary>
        public string SclId { get => Entity?.SclId; set { if(Entity != null) { if (!Equals(Entity.SclId, value)) { Entity.SclId = value; AddConditionalIsDirty();}; RaisePropertyChanged(() => SclId); } } }
        public string TplId { get => Entity?.TplId; set { if (Entity != null) { if (!Equals(Entity.TplId, value)) { Entity.TplId = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => TplId); } } }
        public string ScaleDescription { get => Entity?.ScaleDescription; set { if (Entity != null) { if (!Equals(Entity.ScaleDescription, value)) { Entity.ScaleDescription = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => ScaleDescription); } } }
        public string IALScaleDescription { get => Entity?.IALScaleDescription; set { if (Entity != null) { if (!Equals(Entity.IALScaleDescription, value)) { Entity.IALScaleDescription = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => IALScaleDescription); } } }
        public string IALGradingScaleType { get => Entity?.IALGradingScaleType; set { if (Entity != null) { if (!Equals(Entity.IALGradingScaleType, value)) { Entity.IALGradingScaleType = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => IALGradingScaleType); } } }

        public string IALScaleType { get => Entity?.IALScaleType; set { if (Entity != null) { if (!Equals(Entity.IALScaleType, value)) { Entity.IALScaleType = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => IALScaleType); } } }



        public int? ScaleValue { get => Entity?.ScaleValue; set { if (Entity != null) { if (!Equals(Entity.ScaleValue, value)) { Entity.ScaleValue = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ScaleValue); } } }

        public decimal? ScaleSequence { get => Entity?.ScaleSequence; set { if (Entity != null) { if (!Equals(Entity.ScaleSequence, value)) { Entity.ScaleSequence = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ScaleSequence); } } }
        /// <summary>
        /// The bool getters return false when there is no Entity, rather than propagating null as
        /// the string and nullable getters do.
        /// </summary>
        public bool IsFindingRequired { get => Entity != null && Entity.IsFindingRequired; set { if (Entity != null) { if (!Equals(Entity.IsFindingRequired, value)) { Entity.IsFindingRequired = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsFindingRequired); } } }
        public bool IsCommentRequired { get => Entity != null && Entity.IsCommentRequired; set { if (Entity != null) { if (!Equals(Entity.IsCommentRequired, value)) { Entity.IsCommentRequired = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsCommentRequired); } } }
        public bool IsDeleted { get => Entity != null && Entity.IsDeleted; set { if (Entity != null) { if (!Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsDeleted); } } }
        public string ColorId { get => Entity?.ColorId; set { if (Entity != null) { if (!Equals(Entity.ColorId, value)) { Entity.ColorId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ColorId); } } }
        public string ColorDescription { get => Entity?.ColorDescription; set { if (Entity != null) { if (!Equals(Entity.ColorDescription, value)) { Entity.ColorDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ColorDescription); } } }

        public decimal? ScaleToValue { get => Entity?.ScaleToValue; set { if (Entity != null) { if (!Equals(Entity.ScaleToValue, value)) { Entity.ScaleToValue = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ScaleToValue); } } }
        public decimal? ScaleFromValue { get => Entity?.ScaleFromValue; set { if (Entity != null) { if (!Equals(Entity.ScaleFromValue, value)) { Entity.ScaleFromValue = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ScaleFromValue); } } }

        /// <summary>
        /// Starts from a fresh, empty InspectionTemplateScaleDetail and passes isStartMarkingDirty
        /// through to the base, then runs OnInitialised.
        /// </summary>
        public InspectionTemplateScaleDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionTemplateScaleDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedColor;
        InspectionMaintainerAttributeDetail _selectedScaleType;

        /// <summary>
        /// This is a plain field, so setting it raises no change notification. It is read by the
        /// validation rules each time they run, choosing between Value/Sequence checks (false) and
        /// From/To checks (true).
        /// </summary>
        public bool IsRiskRating;

        /// <summary>
        /// When no checker delegate has been assigned, this returns true, so the row reports the
        /// value as repeated.
        /// </summary>
        public bool IsValueRepeated
        {
            get
            {
                return CheckForDuplicateScaleValue == null || CheckForDuplicateScaleValue(this);
            }
        }
        public bool IsSequenceRepeated
        {
            get
            {
                return CheckForDuplicateScaleSequence == null || CheckForDuplicateScaleSequence(this);
            }
        }
        public bool IsColorRepeated
        {
            get
            {
                return CheckForDuplicateColor == null || CheckForDuplicateColor(this);
            }
        }

        public bool IsToValueRepeated
        {
            get
            {
                return CheckForDuplicateScaleToValue == null || CheckForDuplicateScaleToValue(this);
            }
        }

        public bool IsFromValueRepeated
        {
            get
            {
                return CheckForDuplicateScaleFromValue == null || CheckForDuplicateScaleFromValue(this);
            }
        }

        /// <summary>
        /// Registers one rule per bound property; a rule returns an error message or null when the
        /// property is valid.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ScaleDescription, () => string.IsNullOrWhiteSpace(ScaleDescription) ? "Description cannot be blank." : null);
            // Color is validated in both modes: blank is reported before a repeat.
            AddPropertyValidation(() => ColorId, () => string.IsNullOrWhiteSpace(ColorId) ? "Color cannot be blank." : IsColorRepeated ? "Color cannot be repeated." : null);
            // Value and Sequence are required only for non-risk-rating rows; risk-rating rows
            // always pass both rules.
            AddPropertyValidation(() => ScaleValue, () => !IsRiskRating ? (!ScaleValue.HasValue ? "Value cannot be blank." : (IsValueRepeated ? "Value cannot be repeated." : null)) : null);
            AddPropertyValidation(() => ScaleSequence, () => !IsRiskRating ?(!ScaleSequence.HasValue  ? "Sequence number cannot be blank." : (IsSequenceRepeated ? "Sequence cannot be repeated." : null)) : null);
            // The range comparison runs only when both bounds are present. For example, From 5 and
            // To 3 fails here with the less-than message, while From 5 and To 5 passes, since
            // equal bounds are allowed.
            AddPropertyValidation(() => ScaleToValue, () => IsRiskRating ? (!ScaleToValue.HasValue ? "To score cannot be blank." : (IsToValueRepeated ? "To score cannot be repeated." : (ScaleFromValue.HasValue && ScaleToValue.Value < ScaleFromValue.Value ? "To score cannot be less than from score." : null))) : null);
            // This mirrors the To rule, so an inverted range puts an error on both properties:
            // From 5 with To 3 yields "From score cannot be greater than to score."
            AddPropertyValidation(() => ScaleFromValue, () => IsRiskRating ? (!ScaleFromValue.HasValue ? "From score cannot be blank." : (IsFromValueRepeated ? "From score cannot be repeated." : (ScaleToValue.HasValue && ScaleFromValue.Value > ScaleToValue.Value ? "From score cannot be greater than to score." : null))) : null);
        }
    }
}
