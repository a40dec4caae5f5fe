/*
 * Exposes the WrkId field of a CrewMonthHistoryRequest entity as a bindable view-model property.
 * The getter falls back to null when there is no entity. The setter writes only to an existing
 * entity, calls AddConditionalIsDirty only on an actual change, and raises property-changed on
 * every write while an entity exists. The constructors wrap a given request or create a fresh one,
 * and forward to the base wrapper with validation on property change switched on.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMonthHistoryRequestViewModel : BaseEntityWrapper<CrewMonthHistoryRequest>
    {
        #region [Private Variables]


        #endregion [Private Variables]
        #region [Public Properties]

        #region DB field properties

        public string WrkId
        {
            get { return Entity != null ? Entity.WrkId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals copes with null on either side, so writing the same string
                    // again, or null over null, skips the dirty call but still raises the
                    // notification below.
                    if (!object.Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        #endregion

        #region Non DB field properties

        #endregion

        #endregion [Public Properties]

        #region CONSTRUCTORS

        /// <summary>
        /// This defaults isStartMarkingDirty to true and passes false as the base's third argument
        /// because the entity already exists.
        /// </summary>
        public CrewMonthHistoryRequestViewModel(CrewMonthHistoryRequest entity, INavigationContext context) : this(entity, context, true) { }
        public CrewMonthHistoryRequestViewModel(CrewMonthHistoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged: true) { }

        public CrewMonthHistoryRequestViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// This builds an empty CrewMonthHistoryRequest and passes true as the base's third
        /// argument, in contrast to the overloads that take an existing entity.
        /// </summary>
        public CrewMonthHistoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMonthHistoryRequest() { }, context, true, isStartMarkingDirty, validateOnPropertyChanged: true) { }

        /// <summary>
        /// This leaves Entity to the base's parameterless constructor. If that is null, WrkId reads
        /// null and ignores writes.
        /// </summary>
        public CrewMonthHistoryRequestViewModel()
        { }

        #endregion CONSTRUCTORS

        #region DATAGRID COLLECTIONS


        #endregion

        #region CRUD COMMANDS


        #endregion CRUD COMMANDS

        #region CUSTOM COMMANDS


        #endregion CUSTOM COMMANDS

        #region VALIDATION RULES


        #endregion VALIDATION RULES

        #region CUSTOM METHODS

        #endregion
        #region SERVICE METHODS

        #endregion
    }
}
