/*
 * Wraps a CommentHistoryResponse entity for binding and exposes WktId and two bool flags,
 * IsErrorCount and IsCommentCount, as properties that read and write the wrapped entity. Every
 * setter ignores the value when no entity is present. Otherwise it calls the base dirty hook only
 * on a real change and then raises a change notification. The constructors either wrap a supplied
 * response or create a new empty one for the base.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    
    public partial class CommentHistoryResponseViewModel : BaseEntityWrapper<CommentHistoryResponse> {
        
        public string WktId {
            get { return this.Entity == null ? default(string) : this.Entity.WktId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.WktId, value)) {
                        this.Entity.WktId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => WktId);
                }
            }
        }
        
        /// <summary>
        /// object.Equals boxes both bools and compares their values, so assigning true over true
        /// leaves the model clean. Without an entity the getter reports false rather than failing.
        /// </summary>
        public bool IsErrorCount {
            get { return this.Entity == null ? default(bool) : this.Entity.IsErrorCount; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.IsErrorCount, value)) {
                        this.Entity.IsErrorCount = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<bool>(() => IsErrorCount);
                }
            }
        }

     /// <summary>
     /// Follows the same rule as IsErrorCount. The getter returns false when no entity is present,
     /// and the dirty hook runs only when the flag flips between false and true.
     /// </summary>
     public bool IsCommentCount {
            get { return this.Entity == null ? default(bool) : this.Entity.IsCommentCount; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.IsCommentCount, value)) {
                        this.Entity.IsCommentCount = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<bool>(() => IsCommentCount);
                }
            }
        }

        public CommentHistoryResponseViewModel(CommentHistoryResponse entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public CommentHistoryResponseViewModel(CommentHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public CommentHistoryResponseViewModel(INavigationContext context) : this(context, true) { 
        }
        
        /// <summary>
        /// Creates an empty CommentHistoryResponse and passes true as the base's third argument,
        /// unlike the entity-taking overload, which passes false.
        /// </summary>
        public CommentHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CommentHistoryResponse(), context, true, isStartMarkingDirty, true) {
        }
        
        public CommentHistoryResponseViewModel() {
        }
    }
}
