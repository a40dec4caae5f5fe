/*
 * Exposes a SeempTargetDetail entity to a WPF view as bindable properties, each of which reads
 * from and writes through to the wrapped Entity. Setters change the entity and mark the wrapper
 * dirty only when the value differs, yet raise PropertyChanged on every assignment. With no
 * Entity, getters return null, false or default and setters do nothing. Changes to TargetTypeId,
 * Target and Comment run private handlers that invoke the OnValueChanged callback, and a
 * TargetTypeId change also resets Target and recomputes IsTargetNumeric and TargetTypeName.
 * SubCategoryNameUnit, IsTargetNumeric and TargetNumeric live outside the entity and are not
 * dirty-tracked.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeempTargetDetailViewModel : BaseEntityWrapper<SeempTargetDetail>
    {
        /// <summary>
        /// Same pattern as every entity-backed property below: the static object Equals compares
        /// values null-safely, so assigning an unchanged value skips AddConditionalIsDirty but
        /// still raises PropertyChanged.
        /// </summary>
        public string StmId
        {
            get
            {
                return Entity == null ? null : Entity.StmId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StmId, value))
                    {
                        Entity.StmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StmId);
                }
            }
        }

        /// <summary>
        /// A missing Entity reads as default(DateTime), which is DateTime.MinValue, not as an
        /// absent date.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        public string TargetTypeId
        {
            get
            {
                return Entity == null ? null : Entity.TargetTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TargetTypeId, value))
                    {
                        Entity.TargetTypeId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new id, so the handler's numeric
                        // check sees the new value.
                        this.OnTargetTypeIdChanged();
                    }

                    RaisePropertyChanged(() => this.TargetTypeId);
                }
            }
        }

        public string TargetTypeName
        {
            get
            {
                return Entity == null ? null : Entity.TargetTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TargetTypeName, value))
                    {
                        Entity.TargetTypeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TargetTypeName);
                }
            }
        }

        public string Target
        {
            get
            {
                return Entity == null ? null : Entity.Target;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Target, value))
                    {
                        Entity.Target = value;
                        AddConditionalIsDirty();
                        // Fires only on an actual change; assigning the same text again does not
                        // invoke OnValueChanged.
                        this.OnTargetChanged();
                    }

                    RaisePropertyChanged(() => this.Target);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string ScaIdSubCategory
        {
            get
            {
                return Entity == null ? null : Entity.ScaIdSubCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScaIdSubCategory, value))
                    {
                        Entity.ScaIdSubCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ScaIdSubCategory);
                }
            }
        }

        public string SubCategoryName
        {
            get
            {
                return Entity == null ? null : Entity.SubCategoryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubCategoryName, value))
                    {
                        Entity.SubCategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SubCategoryName);
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return Entity == null ? null : Entity.CategoryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        public string Comment
        {
            get
            {
                return Entity == null ? null : Entity.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        this.OnCommentChanged();
                    }

                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public bool IsNumeric
        {
            get
            {
                // Read by OnInitialised to force the numeric target type.
                return Entity == null ? false : Entity.IsNumeric;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNumeric, value))
                    {
                        Entity.IsNumeric = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsNumeric);
                }
            }
        }

        public string Unit
        {
            get
            {
                return Entity == null ? null : Entity.Unit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Unit);
                }
            }
        }

        /// <summary>
        /// Callback set by the owner to hear about edits to Target, Comment or TargetTypeId; being
        /// a public field it may be null, so each call site checks it first.
        /// </summary>
        public Action OnValueChanged;
        private string _subCategoryNameUnit;
        private bool _isTargetAvailble;
        private bool _isTargetNumeric;
        private string _targetNumeric;

        /// <summary>
        /// Derives view-only state from the loaded entity. When IsNumeric is set and the stored
        /// TargetTypeId differs from the numeric key, the assignment goes through the setter, so
        /// OnTargetTypeIdChanged clears Target and the wrapper is marked dirty; when it already
        /// matches, only PropertyChanged is raised.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null && IsNumeric)
            {
                this.TargetTypeId = EnumsHelper.GetKeyValue(SEEMPTargetType.Numeric);
            }
            // A blank or whitespace id counts as non-numeric.
            this.IsTargetNumeric = !string.IsNullOrWhiteSpace(TargetTypeId) && TargetTypeId == EnumsHelper.GetKeyValue(SEEMPTargetType.Numeric);

            // Example: SubCategoryName "Fuel" and Unit "t" give "Fuel (t)"; a blank Unit leaves
            // just the name, and a null name with Unit "t" gives " (t)".
            SubCategoryNameUnit = SubCategoryName;
            if (!string.IsNullOrWhiteSpace(Unit))
            {
                SubCategoryNameUnit = SubCategoryNameUnit + " (" + Unit + ")";
            }
        }
        /// <summary>
        /// Resets dependent state when the target type changes. Target is cleared first because a
        /// value entered for the old type may not suit the new one; that assignment calls
        /// OnValueChanged through OnTargetChanged when Target was not already null, so the callback
        /// can run twice for one type change.
        /// </summary>
        private void OnTargetTypeIdChanged()
        {
            Target = null;
            this.IsTargetNumeric = !string.IsNullOrWhiteSpace(TargetTypeId) && TargetTypeId == EnumsHelper.GetKeyValue(SEEMPTargetType.Numeric);
            // Any type other than numeric, including a blank id, gets the fixed text label.
            TargetTypeName = IsTargetNumeric ? EnumsHelper.GetDescription(SEEMPTargetType.Numeric) : "Target In Text";
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
            RaisePropertyChanged(() => TargetTypeName);
        }
        private void OnTargetChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }
        private void OnCommentChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }
        private void CreateValidations()
        {
            // The error text is returned only when a type has been chosen but Target is blank;
            // with no TargetTypeId an empty Target passes. An empty string means no error.
            this.AddPropertyValidation(() => this.Target, () => (!string.IsNullOrWhiteSpace(TargetTypeId) && string.IsNullOrWhiteSpace(Target)) ? "Target connot be blank." : string.Empty);
        }

        #region Target Value Types
        /// <summary>
        /// Copies a non-blank TargetNumeric into Target through Target's setter, so dirty tracking
        /// and OnValueChanged apply; a blank value leaves Target as it was rather than clearing it.
        /// </summary>
        private void OnTargetNumericChanged()
        {
            if (!string.IsNullOrWhiteSpace(TargetNumeric))
            {
                Target = TargetNumeric;
            }
        }

        /// <summary>
        /// Drops the OnValueChanged reference before base cleanup, so the wrapper no longer holds
        /// the subscriber's delegate and later property changes invoke nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Display text built in OnInitialised; it is not stored on the entity and does not follow
        /// later edits to SubCategoryName or Unit.
        /// </summary>
        public string SubCategoryNameUnit
        {
            get { return _subCategoryNameUnit; }
            set
            {
                _subCategoryNameUnit = value;
                RaisePropertyChanged(() => SubCategoryNameUnit);
            }
        }

        /// <summary>
        /// Recomputed whenever TargetTypeId changes or the wrapper is initialised; writing it
        /// directly does not change TargetTypeId.
        /// </summary>
        public bool IsTargetNumeric
        {
            get { return _isTargetNumeric; }
            set
            {
                _isTargetNumeric = value;
                RaisePropertyChanged(() => IsTargetNumeric);
            }
        }

        /// <summary>
        /// Holds the numeric entry apart from Target; setting it only raises PropertyChanged, and
        /// Target is updated from it by OnTargetNumericChanged.
        /// </summary>
        public string TargetNumeric
        {
            get { return _targetNumeric; }
            set
            {
                _targetNumeric = value;
                RaisePropertyChanged(() => TargetNumeric);
            }
        }
    }
}
