/*
 * Exposes the fields of a wrapped agent-detail entity as bindable properties, and adds list,
 * lookup and text properties kept in this view model's own fields. Each entity property reads
 * through the null-conditional Entity. Its setter acts only when an entity exists: it writes and
 * calls AddConditionalIsDirty only on a real change, and it raises a change notification either
 * way. The constructors either wrap a supplied entity or create a new one, and both routes run
 * OnInitialised after the base constructor.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AgentDetailViewModel : BaseEntityWrapper<Contracts.Custom.VoyageReporting.AgentDetail>
    {

        #region Custom Properties

        #endregion Custom Properties

        #region Entity Properties

        public string AgentId
        {
            // Returns null while Entity is null.
            get => Entity?.AgentId;
            set
            {
                if (Entity != null)
                {
                    // The static Equals compares string contents and accepts null on either side,
                    // so setting null over null, or "a" over "a", skips both the write and the
                    // dirty call.
                    if (!Equals(Entity.AgentId, value))
                    {
                        Entity.AgentId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, but only while
                    // an entity exists; with a null Entity the whole setter does nothing.
                    RaisePropertyChanged(() => AgentId);
                }
            }
        }

        public string AgentAddress
        {
            get => Entity?.AgentAddress;
            set
            {
                if (Entity != null)
                {
                    // This runs before the comparison and receives the value by reference, so
                    // whatever it leaves in value is what gets compared, stored and marked dirty.
                    OnAgentAddressChanging(ref value);

                    if (!Equals(Entity.AgentAddress, value))
                    {
                        Entity.AgentAddress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AgentAddress);
                }
            }
        }

        public string Telephone
        {
            get => Entity?.Telephone;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }

        public string AgentName
        {
            get => Entity?.AgentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgentName, value))
                    {
                        Entity.AgentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentName);
                }
            }
        }

        #endregion Entity Properties

        #region Constructors
        /// <summary>
        /// Wraps an existing entity and turns dirty marking on by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public AgentDetailViewModel(AgentDetail entity, INavigationContext context) : this(entity, context, true)
        {

        }
        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the new-entity
        /// constructor passes true; OnInitialised runs only after the base constructor has received
        /// the entity.
        /// </summary>
        public AgentDetailViewModel(AgentDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AgentDetailViewModel(INavigationContext context) : this(context, true)
        {

        }
        /// <summary>
        /// Creates a fresh AgentDetail to wrap, so Entity is set and the property setters take
        /// effect.
        /// </summary>
        public AgentDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AgentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Nothing here sets Entity or calls OnInitialised; while Entity is null the getters return
        /// null and the setters do nothing.
        /// </summary>
        public AgentDetailViewModel()
        {

        }

        #endregion
        #region Initialise

        #endregion

        #region Events
        private void OnAgentTypeChanged()
        {
            RaiseValueChanged();
        }

        #endregion Events

        #region CustomProperties
        /// <summary>
        /// Unlike the entity properties, these are stored in fields of this view model rather than
        /// in Entity, and they never call AddConditionalIsDirty.
        /// </summary>
        public SpecialisedObservableCollection<VesselAgentType> AgentTypeList
        {
            get => _agentTypeList;
            set => Set(() => AgentTypeList, ref _agentTypeList, value);
        }

        public CompanyLookupControlViewModel OwnersAgentLookupControl 
        {
            get => _ownersAgentLookupControl;
            set => Set(() => OwnersAgentLookupControl, ref _ownersAgentLookupControl, value);
        }

        public string AddressTrim
        {
            get => _adressTrim;
            set => Set(() => AddressTrim, ref _adressTrim, value);
        }

        #endregion CustomProperties
    }
}
