/*
 * Exposes the fields of a wrapped RegimeDetail entity as bindable properties that read through to
 * the entity, mark the wrapper dirty only when a value actually changes, and raise change
 * notifications. Entity-based and context-only constructors both hand the wrapper to the base
 * class and then set up validation rules through OnInitialised. RegimeStartOnDate is the
 * exception: it is held on the view model itself rather than on the entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RegimeDetailViewModel : BaseEntityWrapper<RegimeDetail>
    {
        #region Properties

        public string RegimeId
        {
            get { return Entity != null ? Entity.RegimeId : null; }
            // With no Entity the assignment is dropped and no notification is raised. Otherwise
            // the object.Equals check means setting "A" over "A" skips AddConditionalIsDirty,
            // while PropertyChanged is still raised for RegimeId. The same pattern repeats for
            // each entity-backed property below.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeId, value))
                    {
                        Entity.RegimeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RegimeName
        {
            get { return Entity != null ? Entity.RegimeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeName, value))
                    {
                        Entity.RegimeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeName);
                }
            }
        }

        public string RegimeDescription
        {
            get { return Entity != null ? Entity.RegimeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeDescription, value))
                    {
                        Entity.RegimeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeDescription);
                }
            }
        }

        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults isStartMarkingDirty to true and passes false as the base's third argument, the
        /// opposite of the context-only constructors that supply a new RegimeDetail.
        /// </summary>
        public RegimeDetailViewModel(RegimeDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public RegimeDetailViewModel(RegimeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,
            false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RegimeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh RegimeDetail for the base and passes true where the entity-based
        /// constructor passes false.
        /// </summary>
        public RegimeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new RegimeDetail(), context, true,
            isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so an instance built this way has no rules from
        /// CreateValidationRules.
        /// </summary>
        public RegimeDetailViewModel()
            : base()
        { }
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        #endregion

        /// <summary>
        /// Stored in _regimeStartOnDate and not on Entity, so changes never reach the wrapped
        /// RegimeDetail or call AddConditionalIsDirty.
        /// </summary>
        public DateTime? RegimeStartOnDate
        {
            get => _regimeStartOnDate;
            set => Set(() => RegimeStartOnDate, ref _regimeStartOnDate, value);
        }
    }
}
