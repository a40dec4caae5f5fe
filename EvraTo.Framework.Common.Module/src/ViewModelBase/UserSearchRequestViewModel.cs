/*
 * Exposes the nullable IsDeleted criterion of a wrapped UserSearchRequest as a bindable property.
 * It reads null without an entity and marks the wrapper dirty only when the value changes.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
	/// Wrapper (ViewModel) for UserSearchRequest
	/// </summary>
    public partial class UserSearchRequestViewModel : BaseEntityWrapper<UserSearchRequest>
    {
        public bool? IsDeleted
        {
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    // null, true and false are distinct, so switching between null and false
                    // counts as an edit.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
    }
}
