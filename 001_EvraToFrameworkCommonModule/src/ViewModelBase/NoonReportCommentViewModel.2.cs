using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a NoonReportComment. SelectedCommentCategory, SelectedReason and Reasons are view
    /// state only and are never written to the entity; NcrId and PlkIdCommentCategory are the
    /// stored values.
    /// </summary>
    public class NoonReportCommentViewModel : BaseEntityWrapper<NoonReportComment>
    {
        /// <summary>
        /// Raised only when PlkIdCommentCategory really changes, after the reason has already been
        /// cleared.
        /// </summary>
        public event EventHandler PlkIdCommentCategoryChanged;

        private List<Lookup> _reasons;
        public List<Lookup> Reasons
        {
            get { return _reasons; }
            set
            {
                Set(() => Reasons, ref _reasons, value);
            }
        }

        private VoyageAttributeLookup _selectedCommentCategory;
        public VoyageAttributeLookup SelectedCommentCategory
        {
            get { return _selectedCommentCategory; }
            set
            {
                Set(() => SelectedCommentCategory, ref _selectedCommentCategory, value);
            }
        }

        private Lookup _selectedReason;
        public Lookup SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                Set(() => SelectedReason, ref _selectedReason, value);
            }
        }

        public string PncId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PncId;
            }
            set
            {
                // With no entity the setter returns without raising PropertyChanged; every wrapped
                // property below follows this rule.
                if (Entity == null) return;
                if (!object.Equals(Entity.PncId, value))
                {
                    Entity.PncId = value;
                    AddConditionalIsDirty();
                }
                // Raised even when the value is unchanged, so bindings are notified on every
                // assignment.
                RaisePropertyChanged(() => PncId);
            }
        }

        public string PosId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PosId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PosId, value))
                {
                    Entity.PosId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PosId);
            }
        }

        public string VesId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        public string SpaId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SpaId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.SpaId, value))
                {
                    Entity.SpaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SpaId);
            }
        }

        public string PlkIdCommentCategory
        {
            get
            {
                return Entity == null ? default(string) : Entity.PlkIdCommentCategory;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PlkIdCommentCategory, value))
                {
                    Entity.PlkIdCommentCategory = value;
                    AddConditionalIsDirty();
                    // Runs after the entity holds the new category, so subscribers see the new
                    // category and an empty reason.
                    OnPlkIdCommentCategoryChanged();
                }
                RaisePropertyChanged(() => PlkIdCommentCategory);
            }
        }

        public string NcrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.NcrId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.NcrId, value))
                {
                    Entity.NcrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NcrId);
            }
        }

        public string Comment
        {
            get
            {
                return Entity == null ? default(string) : Entity.Comment;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Comment);
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Supplied by the owner, which can see sibling comments. When left null, the duplicate
        /// check is skipped.
        /// </summary>
        public Func<NoonReportCommentViewModel, Boolean> IsDuplicateReason;

 
        public NoonReportCommentViewModel(NoonReportComment entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public NoonReportCommentViewModel(NoonReportComment entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validations are registered only in the constructors that take a context. The
            // parameterless constructor registers none.
            OnInitialised();
        }

        public NoonReportCommentViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public NoonReportCommentViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NoonReportComment(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public NoonReportCommentViewModel()
        {
        }

        void OnInitialised()
        {
            AddValidations();
        }

        /// <summary>
        /// Reason IDs belong to one category, so the old reason is cleared before subscribers run.
        /// Clearing NcrId also marks the entity dirty if it held a value.
        /// </summary>
        void OnPlkIdCommentCategoryChanged()
        {      
            SelectedReason = null;
            NcrId = null;
            if (PlkIdCommentCategoryChanged != null)
            {
                PlkIdCommentCategoryChanged(this, System.EventArgs.Empty);
            }
        }

        void AddValidations()
        {
            this.AddPropertyValidation(() => PlkIdCommentCategory, () =>
            {
                if (string.IsNullOrWhiteSpace(PlkIdCommentCategory))
                {
                  // Null, empty and whitespace-only values all fail.
                  return "Comment type cannot be blank";
                }
              
                return null;
            });

            this.AddPropertyValidation(() => NcrId, () =>
            {
                // The blank check comes first, so IsDuplicateReason is only called for a non-blank
                // reason.
                if (string.IsNullOrWhiteSpace(NcrId))
                {
                    return "Reason cannot be blank.";
                }
                else if (IsDuplicateReason != null && IsDuplicateReason(this))
                {
                    return "Same Reason already exist.";
                }

                return null;
            });
        }      

        /// <summary>
        /// Leaves SelectedReason unchanged when Reasons is null or empty or NcrId is blank. If no
        /// item matches NcrId, it becomes null.
        /// </summary>
        public void UpdateSelctedReason()
        {
            if (Reasons != null && Reasons.Any() && !string.IsNullOrWhiteSpace(NcrId))
            {
                SelectedReason = Reasons.FirstOrDefault(obj => obj.Identifier == NcrId);
            }
        }

        /// <summary>
        /// Same rule as UpdateSelctedReason: no change on a null or empty list or a blank category,
        /// and null when no PlkId matches.
        /// </summary>
        public void UpdateSelctedCategory(List<VoyageAttributeLookup> categoryList)
        {
            if (categoryList != null && categoryList.Any() && !string.IsNullOrWhiteSpace(PlkIdCommentCategory))
            {
                SelectedCommentCategory = categoryList.FirstOrDefault(obj => obj.PlkId == PlkIdCommentCategory);
            }
        }

        public override void Cleanup()
        {
            if (PlkIdCommentCategoryChanged != null)
            {
                // Each handler is removed before the field is nulled, so subscribers are no longer
                // reachable from this view model after cleanup.
                foreach (var d in PlkIdCommentCategoryChanged.GetInvocationList()) PlkIdCommentCategoryChanged -= (EventHandler)d;
                PlkIdCommentCategoryChanged = null;
            }

            base.Cleanup();
        }
     }
}
