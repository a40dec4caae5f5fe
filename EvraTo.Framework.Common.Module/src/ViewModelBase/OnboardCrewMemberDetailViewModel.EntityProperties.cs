/*
 * Exposes the fields of an OnboardCrewMemberDetail as bindable string properties on a partial
 * view-model class, plus a selection flag that belongs to the view model rather than the entity.
 * Every entity property has the same setter shape: do nothing when no entity is wrapped, write and
 * call AddConditionalIsDirty only when the new string differs from the stored one, then raise a
 * change notification. The constructors choose between wrapping a supplied entity and creating a
 * fresh one, and hand that choice and the dirty-marking flag to BaseEntityWrapper. IsSelected sits
 * outside that path: it changes no entity field and marks nothing dirty, but it calls the
 * OnSelected callback.
 */
using System;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardCrewMemberDetailViewModel : BaseEntityWrapper<OnboardCrewMemberDetail>
    {
        public String WrkId
        {
            // Returns null when no entity is wrapped, the same as when the entity holds no WrkId.
            get => Entity?.WrkId;
            set
            {
                // With no wrapped entity the assignment is dropped and no notification is raised,
                // so the value passed in is lost.
                if (Entity != null)
                {
                    // Equal values skip both the write and the dirty call. Stored "A" with value
                    // "A" does nothing here, while stored null with value "A" evaluates null ??
                    // false, negated to true, so the write happens. The comparison is ordinal and
                    // case-sensitive, so "a" replacing "A" counts as a change.
                    if (!(Entity.WrkId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners can receive
                    // notifications that carry no new data.
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }

        public String RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.RnkId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public String FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.FirstName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    // The notification goes out after the write, so a handler that reads FirstName
                    // sees the new value.
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public String MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.MiddleName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public String LastName
        {
            get => Entity?.LastName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.LastName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public String RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.RankDescription?.Equals(value) ?? value == default(string)))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public String RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.RankShortCode?.Equals(value) ?? value == default(string)))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public String DepartmentShortCode
        {
            get => Entity?.DepartmentShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.DepartmentShortCode?.Equals(value) ?? value == default(string)))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public String DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.DepartmentName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public String SetId
        {
            get => Entity?.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.SetId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public String SvlId
        {
            get => Entity?.SvlId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.SvlId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        public String TeamName
        {
            get => Entity?.TeamName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.TeamName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TeamName);
                }
            }
        }

        public String CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.CrewId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public String CrewIdTp
        {
            get => Entity?.CrewIdTp;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.CrewIdTp?.Equals(value) ?? value == default(string)))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity; this two-argument form forwards true for isStartMarkingDirty.
        /// </summary>
        public OnboardCrewMemberDetailViewModel(OnboardCrewMemberDetail entity, INavigationContext context) : this(entity, context, true)
        {

        }

        public OnboardCrewMemberDetailViewModel(OnboardCrewMemberDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public OnboardCrewMemberDetailViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Creates a blank OnboardCrewMemberDetail and passes true as the base's third argument,
        /// where the entity-taking constructors pass false.
        /// </summary>
        public OnboardCrewMemberDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OnboardCrewMemberDetail(), context, true, isStartMarkingDirty)
        {

        }

        /// <summary>
        /// Nothing here assigns an entity, so every setter above stays inert and every getter
        /// returns null until the base holds one.
        /// </summary>
        public OnboardCrewMemberDetailViewModel()
        {
        }
        /// <summary>
        /// Selection state for this item, kept in _isSelected rather than the entity, so selecting
        /// never calls AddConditionalIsDirty.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set stores the value in _isSelected; OnSelected below runs on every assignment,
                // including one that repeats the current value, because the call does not depend
                // on Set's result.
                Set(() => IsSelected, ref _isSelected, value);
                // The null check lets the flag be set when no handler is attached; OnSelected
                // receives no arguments, so a handler has to read IsSelected itself.
                if (OnSelected != null)
                {
                    OnSelected();
                }
            }
        }
    }
}
