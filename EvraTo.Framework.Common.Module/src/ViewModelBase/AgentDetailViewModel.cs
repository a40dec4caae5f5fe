/*
 * Wraps an AgentDetail entity for editing. It pairs a company lookup limited to agent companies
 * with an agent type chosen from a fixed two-item list. Picking a company in the lookup copies its
 * id, name, address and telephone onto the entity, then fires ValuesChanged so an owning view can
 * react. The address is also kept in a single-line form, refreshed at initialisation and whenever
 * a new address arrives. Validation rules require an agent id and an agent type, and Cleanup
 * releases the list, the lookup and the callback.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AgentDetailViewModel : BaseEntityWrapper<AgentDetail>
    {
        /// <summary>
        /// Optional listener called after each lookup selection, whether a company was picked or
        /// cleared; Cleanup sets it back to null.
        /// </summary>
        public Action ValuesChanged;

        private SpecialisedObservableCollection<VesselAgentType> _agentTypeList;
        private CompanyLookupControlViewModel _ownersAgentLookupControl;
        private string _adressTrim;

        #region properties
        /// <summary>
        /// Reads and writes go straight to the entity; with no entity the getter yields null and
        /// the setter does nothing. Only a real change marks the wrapper dirty and runs
        /// OnAgentTypeChanged, yet the notification is raised on every assignment.
        /// </summary>
        public VesselAgentType? AgentType
        {
            get { return this.Entity?.AgentType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AgentType, value))
                    {
                        this.Entity.AgentType = value;
                        this.AddConditionalIsDirty();
                        this.OnAgentTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.AgentType);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the single-line address first, then registers the validation rules.
        /// </summary>
        private void OnInitialised()
        {
            // Removes every Environment.NewLine sequence, so on Windows "1 Quay St\r\nPort"
            // becomes "1 Quay StPort"; a blank or whitespace address leaves AddressTrim untouched.
            if (!string.IsNullOrWhiteSpace(this.AgentAddress))
            {
                this.AddressTrim = this.AgentAddress.Replace(Environment.NewLine, "");
            }

            this.AddPropertyValidation();
        }

        /// <summary>
        /// Applies the same newline removal to the incoming address; a null value keeps the
        /// previous AddressTrim.
        /// </summary>
        private void OnAgentAddressChanging(ref string value)
        {
            if (value != null) this.AddressTrim = value.Replace(Environment.NewLine, "");
        }

        public AgentDetailViewModel(AgentDetail entity, INavigationContext navigationContext, CompanySearchResponse selectedCompany = null, bool isStartMarkingDirty = true)
            : this(entity, navigationContext, isStartMarkingDirty)
        {
            // The lookup searches only agent companies, starts on selectedCompany when one is
            // given, and reports each selection to OwnerLookupControl_SelectedItemChanged.
            this.OwnersAgentLookupControl = new CompanyLookupControlViewModel(this.NavigationContext, new CompanyLookupParameters()
            {
                SelectedItem = selectedCompany,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Agent }
            }, this.OwnerLookupControl_SelectedItemChanged, false);

            this.InitialiseAgentType();
        }

        private void AddPropertyValidation()
        {
            // AgentId, not AgentName, is the value checked: null, empty or whitespace gives the
            // message.
            AddPropertyValidation(() => this.AgentId, () =>
            {
                return !string.IsNullOrWhiteSpace(this.AgentId) ? null : "Agent name cannot be blank.";
            });

            AddPropertyValidation(() => this.AgentType, () =>
            {
                return this.AgentType != null ? null : "Agent type cannot be blank.";
            });
        }

        /// <summary>
        /// Creates the list when missing and clears it first, so repeated calls always leave
        /// exactly Local then Owners.
        /// </summary>
        private void InitialiseAgentType()
        {
            if (this.AgentTypeList == null) this.AgentTypeList = new SpecialisedObservableCollection<VesselAgentType>();
            this.AgentTypeList.Clear();

            this.AgentTypeList.Add(VesselAgentType.Local);
            this.AgentTypeList.Add(VesselAgentType.Owners);
        }

        private void OwnerLookupControl_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedAgent)
        {
            // A null item, or an item without an entity, clears all four fields, which leaves
            // AgentId null and so fails its validation rule.
            if (selectedAgent != null && selectedAgent.Entity != null)
            {
                // set the search sagent and the details
                this.AgentId = selectedAgent.Entity.CompanyId;
                this.AgentName = selectedAgent.Entity.CompanyName;
                this.AgentAddress = selectedAgent.Entity.Address;
                this.Telephone = selectedAgent.Entity.Telephone;
            }
            else
            {
                this.AgentId = null;
                this.AgentName = null;
                this.AgentAddress = null;
                this.Telephone = null;
            }

            // Raised only after the fields are set, so the listener sees the new values.
            this.RaiseValueChanged();
        }

        private void RaiseValueChanged()
        {
            if (this.ValuesChanged != null) this.ValuesChanged();
        }

        public override void Cleanup()
        {
            if (this.AgentTypeList != null)
            {
                this.AgentTypeList.Cleanup();
                this.AgentTypeList = null;
            }

            if (this.OwnersAgentLookupControl != null)
            {
                this.OwnersAgentLookupControl.Cleanup();
                this.OwnersAgentLookupControl = null;
            }

            // Dropping the callback means this view model no longer holds a reference to its
            // listener.
            if (this.ValuesChanged != null) this.ValuesChanged = null;
            base.Cleanup();
        }
    }
}
