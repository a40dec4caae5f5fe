/*
 * Wraps an appraisal scale mark entity for editing: each property reads from and writes to the
 * wrapped entity, and edits mark the wrapper dirty. Validation rules are registered through
 * OnInitialised, which every constructor path reaches exactly once. The rules reject a blank
 * description, colour, value or sequence number. For colour, value and sequence number they also
 * ask three delegates, assigned by the owner, whether another mark repeats the field. Until the
 * owner assigns those delegates, every mark counts as repeated.
 */
using System;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AppraisalScaleFactorViewModel : BaseEntityWrapper<AppraisalScaleFactor>
    {
       //-For checking for mark with duplicate value.
        public Func<AppraisalScaleFactorViewModel, bool> CheckForDuplicateValue;
        //-ForChecking for mark with duplicate sequence number.
        public Func<AppraisalScaleFactorViewModel, bool> CheckForDuplicateSequenceNumber;
        //-ForChecking for mark with duplicate color.
        public Func<AppraisalScaleFactorViewModel, bool> CheckForDuplicateColor;
        #region Properties
        [TrackThisProperty]
        public string AslId
        {
            get => Entity?.AslId;
            // Every setter in this class has this shape: with no entity the value is dropped and
            // nothing is raised; otherwise dirty is added only on a real change, but
            // PropertyChanged is raised either way.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AslId, value))
                    {
                        Entity.AslId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AslId);
                }
            }
        }
        public string AfmId
        {
            get => Entity?.AfmId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public int? Value
        {
            get => Entity?.Value;
            set
            {
                if (Entity != null)
                {
                    // Equals compares boxed nullable ints by value, so setting 3 over 3, or null
                    // over null, leaves dirty untouched and only raises PropertyChanged.
                    if (!Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public int? SequenceNumber
        {
            get => Entity?.SequenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public string Color
        {
            get => Entity?.Color;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Color, value))
                    {
                        Entity.Color = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Color);
                }
            }
        }

        public bool? IsMandatory
        {
            get => Entity?.IsMandatory;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMandatory, value))
                    {
                        Entity.IsMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMandatory);
                }
            }
        }

        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base gets a new, empty AppraisalScaleFactor, so Value and SequenceNumber start as
        /// null and their rules give the blank messages until they are set.
        /// </summary>
        public AppraisalScaleFactorViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new AppraisalScaleFactor(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// With no checker attached this reports a repeat, so a mark not yet hooked into a list
        /// fails validation until the owner sets the delegate.
        /// </summary>
        public bool IsValueRepeated
        {
            // The checker receives this instance, and its answer is returned unchanged once it is
            // attached.
            get { return CheckForDuplicateValue == null || CheckForDuplicateValue(this); }
        }
        /// <summary>
        /// Treats a missing checker as repeated, like IsValueRepeated.
        /// </summary>
        public bool IsSequenceRepeated
        {
            get { return CheckForDuplicateSequenceNumber == null || CheckForDuplicateSequenceNumber(this); }
        }

        /// <summary>
        /// Treats a missing checker as repeated, like IsValueRepeated.
        /// </summary>
        public bool IsColorRepeated
        {
            get { return CheckForDuplicateColor == null || CheckForDuplicateColor(this); }
        }

        #region Validation
        /// <summary>
        /// Reached once from the two-argument context constructor (the one-argument overload chains
        /// into it) and once from the entity constructor, so rules are never registered twice.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Blank is tested before repeated, so an empty field shows the blank message and the
        /// duplicate checker is never called with it empty.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : null);
            // Trace: Color " " gives "Color cannot be blank."; Color "Red" with a checker
            // returning true gives "Color cannot be repeated."; only a non-blank colour the
            // checker clears, or one checked by a checker returning false, yields null.
            AddPropertyValidation(() => Color, () => string.IsNullOrWhiteSpace(Color) ? "Color cannot be blank." :
            IsColorRepeated ? "Color cannot be repeated."
            : null);
            // The duplicate check runs only here, when this property's validation runs; changing a
            // sibling does not revalidate this item.
            AddPropertyValidation(() => Value, () => !Value.HasValue ? "Value cannot be blank." :
            IsValueRepeated ? "Value cannot be repeated."
            : null);
            // Blank here means null only, since HasValue is tested: SequenceNumber 0 counts as set
            // and moves on to the repeat check, and the same holds for Value.
            AddPropertyValidation(() => SequenceNumber, () => !SequenceNumber.HasValue ? "Sequence number cannot be blank."
                : IsSequenceRepeated ? "Sequence cannot be repeated."
                : null);
        }
        #endregion Validation

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty set to true, so the new
        /// entity is marked dirty from the start.
        /// </summary>
        public AppraisalScaleFactorViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Unlike the context-only constructors, this passes false as the base's third argument and
        /// fixes the dirty-marking flag to true; no overload lets a caller choose that flag for an
        /// existing entity.
        /// </summary>
        public AppraisalScaleFactorViewModel(AppraisalScaleFactor entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
    }
}
