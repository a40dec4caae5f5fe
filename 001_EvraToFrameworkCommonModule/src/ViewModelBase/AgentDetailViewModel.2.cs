using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Security;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an AgentDetail record for editing. Entity properties write through to the record and
    /// mark it dirty. AddressTrim, AgentTypeList and the owner's-agent lookup live only on this
    /// screen model.
    /// </summary>
    public class AgentDetailViewModel : BaseEntityWrapper<Contracts.Custom.VoyageReporting.AgentDetail>
    {
        #region Custom Properties

        private SpecialisedObservableCollection<VesselAgentType> _agentTypeList;
        private CompanyLookupControlViewModel _ownersAgentLookupControl;
        private string _adressTrim;

        #endregion Custom Properties

        #region Entity Properties

        /// <summary>
        /// Setters do nothing while Entity is null. The record is marked dirty only on a real
        /// change, but PropertyChanged is raised on every assignment so bindings refresh either
        /// way.
        /// </summary>
        public string AgentId
        {
            get => Entity?.AgentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgentId, value))
                    {
                        Entity.AgentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AgentId);
                }
            }
        }

        public VesselAgentType? AgentType
        {
            get => Entity?.AgentType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgentType, value))
                    {
                        Entity.AgentType = value;
                        AddConditionalIsDirty();
                        // Of the entity setters, only the agent type raises ValuesChanged
                        // directly. The lookup callback raises it once, after it has set all four
                        // fields.
                        OnAgentTypeChanged();
                    }
                    RaisePropertyChanged(() => AgentType);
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
                    // This runs before the equality check, so AddressTrim follows every non-null
                    // assignment, even one equal to the stored address.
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
        public AgentDetailViewModel(AgentDetail entity, INavigationContext context) : this(entity, context, true)
        {

        }
        /// <summary>
        /// The third base argument is false here and true when a new AgentDetail is created.
        /// </summary>
        public AgentDetailViewModel(AgentDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AgentDetailViewModel(INavigationContext context) : this(context, true)
        {

        }
        public AgentDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AgentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no validation rules are registered and AddressTrim stays null.
        /// </summary>
        public AgentDetailViewModel()
        {

        }

        #endregion

        #region Initialise
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(AgentAddress))
            {
                // Only Environment.NewLine is removed, with no separator put in its place, so
                // "Quay 4\r\nRotterdam" becomes "Quay 4Rotterdam" on Windows. A lone "\n" stays.
                AddressTrim = AgentAddress.Replace(Environment.NewLine, "");
            }

            AddPropertyValidation();
        }

        #endregion

        #region Events
        private void OnAgentTypeChanged()
        {
            RaiseValueChanged();
        }

        private void OnAgentAddressChanging(ref string value)
        {
            if (value != null)
            {
                AddressTrim = value.Replace(Environment.NewLine, "");
            }
        }

        #endregion Events

        #region CustomProperties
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

        /// <summary>
        /// A call with just an entity and a context binds to the overload without optional
        /// parameters. The lookup control and the agent type list are built only when this overload
        /// is chosen.
        /// </summary>
        public AgentDetailViewModel(AgentDetail entity, INavigationContext navigationContext, CompanySearchResponse selectedCompany = null, bool isStartMarkingDirty = true) : this(entity, navigationContext, isStartMarkingDirty)
        {
            // The lookup is limited to Client companies. Picking one copies its id, name, address
            // and telephone into this record.
            OwnersAgentLookupControl = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { SelectedItem = selectedCompany, CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum>(){ CompanyTypeEnum.Client } }, OwnerLookupControl_SelectedItemChanged, false);
            InitialiseAgentType();
        }

        private void AddPropertyValidation()
        {
            AddPropertyValidation(() => AgentId, () => !string.IsNullOrWhiteSpace(AgentId) ? null : "Agent name cannot be blank.");
            AddPropertyValidation(() => AgentType, () => AgentType.HasValue ? null : "Agent type cannot be blank.");
        }
        private void InitialiseAgentType()
        {
            if (AgentTypeList == null)
            {
                AgentTypeList = new SpecialisedObservableCollection<VesselAgentType>();
            }
            // The list is cleared before filling, so a repeated call never duplicates the two
            // offered types.
            AgentTypeList.Clear();
            AgentTypeList.Add(VesselAgentType.LocalAgent);
            AgentTypeList.Add(VesselAgentType.General);
        }

        private void OwnerLookupControl_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedAgent)
        {
            if (selectedAgent != null && selectedAgent.Entity != null)
            {
                AgentId = selectedAgent.Entity.CompanyId;
                AgentName = selectedAgent.Entity.CompanyName;
                AgentAddress = selectedAgent.Entity.Address;
                Telephone = selectedAgent.Entity.Telephone;
            }
            else
            {
                AgentId = null;
                AgentName = null;
                AgentAddress = null;
                Telephone = null;
            }

            RaiseValueChanged();
        }

        public Action ValuesChanged;
        private void RaiseValueChanged()
        {
            if (ValuesChanged != null)
                ValuesChanged();
        }

        /// <summary>
        /// Children are cleaned up before base.Cleanup. Setting ValuesChanged to null releases any
        /// subscriber the owning screen attached.
        /// </summary>
        public override void Cleanup()
        {
            if (AgentTypeList != null)
            {
                AgentTypeList.Cleanup();
                AgentTypeList = null;
            }

            if (OwnersAgentLookupControl != null)
            {
                OwnersAgentLookupControl.Cleanup();
                OwnersAgentLookupControl = null;
            }

            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }

            base.Cleanup();
        }
    }
}
