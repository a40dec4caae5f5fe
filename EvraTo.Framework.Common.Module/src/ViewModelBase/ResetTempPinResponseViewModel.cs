/*
 * Wraps a ResetUserPinResponse for binding. UserPinId and TempPin write through to the entity with
 * partial hooks around the store: the Changing hook may rewrite the value by ref before the
 * comparison, and the Changed hook runs only after a real change and the dirty mark. The crew
 * display properties keep their values in wrapper fields, are not dirty-tracked and raise a notice
 * on every set. The constructors mirror the entity and context pairs, plus a parameterless one
 * that relies on the base default constructor.
 */
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ResetTempPinResponseViewModel : BaseEntityWrapper<ResetUserPinResponse>
    {
        /// <summary>
        /// The partial OnUserPinIdChanging hook runs before the comparison and may replace the
        /// incoming value by ref. The Changed hook fires only when the stored value really changes.
        /// </summary>
        public string UserPinId
        {
            get => Entity == null ? null : Entity.UserPinId;
            set
            {
                if (Entity != null)
                {
                    OnUserPinIdChanging(ref value);
                    if (!Equals(Entity.UserPinId, value))
                    {
                        Entity.UserPinId = value;
                        AddConditionalIsDirty();
                        // OnUserPinIdChanged runs after the entity holds the new value and the
                        // dirty mark is added, so it can read Entity.UserPinId; a set that leaves
                        // the value equal skips it.
                        OnUserPinIdChanged();
                    }
                    
                    RaisePropertyChanged(() => UserPinId);
                }
            }
        }

        public string TempPin
        {
            get => Entity == null ? null : Entity.TempPin;
            set
            {
                if (Entity != null)
                {
                    // The dirty check uses the value after OnTempPinChanging has run, so a hook
                    // that turns the input back into the current value stops the dirty mark but
                    // not the change notice.
                    OnTempPinChanging(ref value);
                    if (!Equals(Entity.TempPin, value))
                    {
                        Entity.TempPin = value;
                        AddConditionalIsDirty();
                        OnTempPinChanged();
                    }
                    
                    RaisePropertyChanged(() => TempPin);
                }
            }
        }

        /// <summary>
        /// These crew display fields are declared here; their use is not shown in this part of the
        /// class.
        /// </summary>
        private string _crewId;
        private string _crewName;
        private string _crewRank;
        private string _departmentName;
        private string _pcnNumber;
        /// <summary>
        /// Partial methods without an implementing declaration are removed along with their calls,
        /// so with no implementation the Changing hooks leave value untouched and both setters
        /// reduce to the plain compare, store and notify pattern.
        /// </summary>
        partial void OnUserPinIdChanging(ref string value);
        partial void OnUserPinIdChanged();
        partial void OnTempPinChanging(ref string value);
        partial void OnTempPinChanged();
        public string CrewRank
        {
            get { return _crewRank; }
            set
            {
                // These wrapper-field properties skip the equality check and the dirty mark: every
                // set, even to the same rank, stores the value and raises CrewRank's notice, and
                // none of them touch the entity.
                _crewRank = value;
                RaisePropertyChanged(() => CrewRank);
            }
        }

        public string CrewId
        {
            get { return _crewId; }
            set
            {
                _crewId = value;
                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewName
        {
            get { return _crewName; }
            set
            {
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        public string DepartmentName
        {
            get { return _departmentName; }
            set
            {
                _departmentName = value;
                RaisePropertyChanged(() => DepartmentName);
            }
        }

        public string PcnNumber
        {
            get { return _pcnNumber; }
            set
            {
                _pcnNumber = value;
                RaisePropertyChanged(() => PcnNumber);
            }
        }

        #region Constructors

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, the default when only an entity and a
        /// context are given.
        /// </summary>
        public ResetTempPinResponseViewModel(ResetUserPinResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public ResetTempPinResponseViewModel(ResetUserPinResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ResetTempPinResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a new ResetUserPinResponse instead of a caller's entity and passes true where
        /// the entity constructor passes false as the third base argument.
        /// </summary>
        public ResetTempPinResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ResetUserPinResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base constructor with no arguments, so this class supplies no entity or
        /// context here.
        /// </summary>
        public ResetTempPinResponseViewModel()
        {
        }

        #endregion
    }
}
