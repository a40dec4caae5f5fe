/*
 * Exposes a NoonReportComment to bindings. Each stored field reads through Entity and writes back
 * only while an entity is wrapped, and the wrapper is marked dirty through AddConditionalIsDirty
 * only when the value actually differs. The three selection and list properties live in backing
 * fields and go through Set, so they never reach the entity. The constructors that take a context
 * hand the base either the caller's entity or a new NoonReportComment, then register validations
 * through OnInitialised.
 */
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
    public partial class NoonReportCommentViewModel : BaseEntityWrapper<NoonReportComment>
    {
        /// <summary>
        /// This setter makes no AddConditionalIsDirty call, so replacing the reason list never
        /// marks the comment dirty.
        /// </summary>
        public List<Lookup> Reasons
        {
            get { return _reasons; }
            set
            {
                Set(() => Reasons, ref _reasons, value);
            }
        }
        /// <summary>
        /// This setter does not touch PlkIdCommentCategory. Choosing a category here changes
        /// nothing stored until PlkIdCommentCategory is assigned separately.
        /// </summary>
        public VoyageAttributeLookup SelectedCommentCategory
        {
            get { return _selectedCommentCategory; }
            set
            {
                Set(() => SelectedCommentCategory, ref _selectedCommentCategory, value);
            }
        }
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
                // Reads null while no entity is wrapped, so bindings show an empty field rather
                // than failing.
                return Entity == null ? default(string) : Entity.PncId;
            }
            set
            {
                // With no entity the setter returns without raising PropertyChanged; every wrapped
                // property below follows this rule.
                if (Entity == null) return;
                // object.Equals compares strings by value and treats two nulls as equal. Assigning
                // the same text again, or null over null, leaves the dirty state as it was.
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
                // Re-assigning the same category id runs neither the dirty marking nor the change
                // hook. Only a real change does.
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
                // With no entity this reads false, which looks the same as a comment that is not
                // deleted.
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity == null) return;
                // Both bools are boxed and compared by value. Setting true on a comment already
                // marked deleted is not a change, but it still notifies.
                if (!object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

 
        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so dirty tracking starts at once.
        /// </summary>
        public NoonReportCommentViewModel(NoonReportComment entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument. The context-only
        /// form wraps a new NoonReportComment and passes true.
        /// </summary>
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

        /// <summary>
        /// Supplies a newly constructed, empty NoonReportComment as the wrapped entity.
        /// </summary>
        public NoonReportCommentViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NoonReportComment(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public NoonReportCommentViewModel()
        {
        }

        /// <summary>
        /// Runs after the base constructor has stored the entity, so the validations it adds can
        /// read the wrapped properties.
        /// </summary>
        void OnInitialised()
        {
            AddValidations();
        }
     }
}
