/*
 * Wraps a SearchCrewRankResponse entity for display in a rank search list, adding selection and
 * drag support. Its six rank text fields are forwarded to the entity with the same change check
 * and AddConditionalIsDirty call used elsewhere. Selection state lives in a field of this class,
 * not in the entity. When IsSelected changes, the callback passed to the three-argument
 * constructor runs so the owner can react. DragTitle supplies the rank description for drag
 * operations, and IsSelectionEnable is a separate flag that starts true.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SearchCrewRankResponseViewModel : BaseEntityWrapper<SearchCrewRankResponse>, IDragData
    {
        #region Properties
        /// <summary>
        /// A public field that can be replaced after construction; when it is null, no callback
        /// runs on selection changes.
        /// </summary>
        public Action RaiseSelectionChange;
        /// <summary>
        /// Starts true, so items are selectable until told otherwise.
        /// </summary>
        private bool _isSelectionEnable = true;
        private bool _isSelected;
        public string RankId 
		{
			get 
			{ 
			    return Entity == null ? null : Entity.RankId; 
			} 
			set 
			{
			    if (Entity != null)
				{ 
                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankId);
				}
			}
		}
		public string RankDescription 
		{
			get 
			{ 
			    return Entity == null ? null : Entity.RankDescription; 
			} 
			set 
			{
			    if (Entity != null)
				{ 
                if (!Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankDescription);
				}
			}
		}
		public string RankDepartment 
		{
			get 
			{ 
			    return Entity == null ? null : Entity.RankDepartment; 
			} 
			set 
			{
			    if (Entity != null)
				{ 
                if (!Equals(Entity.RankDepartment, value))
                {
                    Entity.RankDepartment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankDepartment);
				}
			}
		}
		public string RankCategory 
		{
			get 
			{ 
			    return Entity == null ? null : Entity.RankCategory; 
			} 
			set 
			{
			    if (Entity != null)
				{ 
                if (!Equals(Entity.RankCategory, value))
                {
                    Entity.RankCategory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankCategory);
				}
			}
		}
		public string RankShortCode 
		{
			get 
			{ 
			    return Entity == null ? null : Entity.RankShortCode; 
			} 
			set 
			{
			    if (Entity != null)
				{ 
                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankShortCode);
				}
			}
		}
		public string DepartmentId 
		{
			get 
			{ 
			    return Entity == null ? null : Entity.DepartmentId; 
			} 
			set 
			{
			    if (Entity != null)
				{ 
                if (!Equals(Entity.DepartmentId, value))
                {
                    Entity.DepartmentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepartmentId);
				}
			}
		}

        #endregion

        /// <summary>
        /// Builds a fresh entity and passes true in the third base position, unlike the
        /// constructors that wrap a given entity, which pass false.
        /// </summary>
        public SearchCrewRankResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchCrewRankResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes false for the slot that the isStartMarkingDirty constructor fills, and keeps the
        /// callback that IsSelected invokes.
        /// </summary>
        public SearchCrewRankResponseViewModel(SearchCrewRankResponse entity, INavigationContext navigationContext, Action action)
            : base(entity, navigationContext, false, false)
        {
            this.RaiseSelectionChange = action;
        }

        #region Implementation of IDragData
        public string DragTitle
        {
            get
            {
                // Reads Entity without the null check the other getters use, so an entity must be
                // attached before a drag asks for its title.
                return Entity.RankDescription;
            }
        }
        #endregion

        /// <summary>
        /// Uses the base's two-argument form, which leaves the remaining options to that overload.
        /// </summary>
        public SearchCrewRankResponseViewModel(SearchCrewRankResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps an existing search result; the caller decides whether edits start out being
        /// tracked as dirty.
        /// </summary>
        public SearchCrewRankResponseViewModel(SearchCrewRankResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public override bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The callback runs only when Set reports a change, so setting true on an already
                // selected item triggers nothing further.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (RaiseSelectionChange != null)
                    {
                        RaiseSelectionChange();
                    }
                }
            }
        }

        public bool IsSelectionEnable
        {
            get { return _isSelectionEnable; }
            set
            {
                // Stored and announced on every write with no equality check, so writing the same
                // value still notifies.
                _isSelectionEnable = value;
                RaisePropertyChanged(() => IsSelectionEnable);
            }
        }
    }
}
