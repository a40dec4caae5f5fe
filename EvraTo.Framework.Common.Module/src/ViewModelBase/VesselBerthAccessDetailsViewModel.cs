/*
 * Wraps a vessel berth access record so a screen can edit it, with a company lookup that fills in
 * the record's third-party agent. Each property setter writes through to the wrapped entity. It
 * marks the record dirty only when the value really changes, and raises a change notification
 * whenever an entity is present. OnInitialised builds the lookup, restricted to three company
 * types, and shows the saved company for existing records. It then registers a validation rule on
 * CompanyId. Picking a company in the lookup copies its id and name into CompanyId and
 * CompanyName. The duplicate check is left to whoever handles CompanyIdValidating, and Cleanup
 * releases the lookup and drops every subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselBerthAccessDetailsViewModel : BaseEntityWrapper<VesselBerthAccessDetails>
    {
        /// <summary>
        /// Backing field for IsSelected, written by UpdateIsSelectedInternally so the value changes
        /// without raising IsSelectedChanged.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Created in OnInitialised and released and set to null in Cleanup, so it is null before
        /// initialisation and after cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _thirdPartyAgentLookup;
        #region properties
        /// <summary>
        /// Every property here follows one pattern. With no entity, the getter returns null or
        /// false and the setter does nothing, not even a notification. With an entity, the value is
        /// stored and the record marked dirty only when object.Equals finds a difference, but
        /// PropertyChanged is raised either way. For example, setting "A" over "A" notifies without
        /// marking dirty.
        /// </summary>
        public string VesselBerthAccessDetailsId
        {
            get { return this.Entity != null ? this.Entity.VesselBerthAccessDetailsId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselBerthAccessDetailsId, value))
                    {
                        this.Entity.VesselBerthAccessDetailsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselBerthAccessDetailsId);
                }
            }
        }
        public string BerthId
        {
            get { return this.Entity != null ? this.Entity.BerthId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BerthId, value))
                    {
                        this.Entity.BerthId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BerthId);
                }
            }
        }
        /// <summary>
        /// Set by OnSelectedTPAChanges when a company is picked, and the property the validation
        /// rule in CreateValidationRules is attached to.
        /// </summary>
        public string CompanyId
        {
            get { return this.Entity != null ? this.Entity.CompanyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyId, value))
                    {
                        this.Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }
        /// <summary>
        /// Kept alongside CompanyId; both must be non-blank for OnInitialised to show the saved
        /// company in the lookup.
        /// </summary>
        public string CompanyName
        {
            get { return this.Entity != null ? this.Entity.CompanyName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }
        public bool IsClient
        {
            get { return this.Entity != null ? this.Entity.IsClient : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsClient, value))
                    {
                        this.Entity.IsClient = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsClient);
                }
            }
        }
        public bool IsTPA
        {
            get { return this.Entity != null ? this.Entity.IsTPA : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsTPA, value))
                    {
                        this.Entity.IsTPA = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsTPA);
                }
            }
        }
        public bool AllowCrewChange
        {
            get { return this.Entity != null ? this.Entity.AllowCrewChange : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AllowCrewChange, value))
                    {
                        this.Entity.AllowCrewChange = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AllowCrewChange);
                }
            }
        }
        public bool AllowCrewPlan
        {
            get { return this.Entity != null ? this.Entity.AllowCrewPlan : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AllowCrewPlan, value))
                    {
                        this.Entity.AllowCrewPlan = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AllowCrewPlan);
                }
            }
        }
        public bool AllowApproveRejectCrew
        {
            get { return this.Entity != null ? this.Entity.AllowApproveRejectCrew : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AllowApproveRejectCrew, value))
                    {
                        this.Entity.AllowApproveRejectCrew = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AllowApproveRejectCrew);
                }
            }
        }
        public bool IsCancelled
        {
            get { return this.Entity != null ? this.Entity.IsCancelled : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCancelled, value))
                    {
                        this.Entity.IsCancelled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCancelled);
                }
            }
        }

        #endregion

        #region methods
        private void OnInitialised()
        {
            // The lookup offers only AgentCrewing, TechnicalManagement and Corporate companies;
            // each Enum.Parse turns the member's number back into that same member, so the list
            // holds exactly these three values.
            CompanyLookupParameters thirdPartyAgentParameter = new CompanyLookupParameters()
            {
                CompanyTypes = new List<CompanyTypeEnum>
                {
                     (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), ((int)CompanyTypeEnum.AgentCrewing).ToString()),
                      (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), ((int)CompanyTypeEnum.TechnicalManagement).ToString()),
                       (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), ((int)CompanyTypeEnum.Corporate).ToString())
                }
            };

            // OnSelectedTPAChanges is handed to the lookup as its selection callback, which is how
            // a picked company reaches CompanyId and CompanyName.
            ThirdPartyAgentLookup = new CompanyLookupControlViewModel(this.NavigationContext, thirdPartyAgentParameter, OnSelectedTPAChanges, false);
            // Only an existing record with both a stored id and name gets a preselected item,
            // built from those two stored values so the lookup shows the saved company.
            if (!IsNew && Entity != null && !string.IsNullOrWhiteSpace(CompanyName) && !string.IsNullOrWhiteSpace(CompanyId))
            {
                ThirdPartyAgentLookup.SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse>(new EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse() { CompanyId = CompanyId, CompanyName = CompanyName }, this.NavigationContext);
            }
            // The CompanyId rule is added last, after the lookup and any preselection are in
            // place.
            this.CreateValidationRules();
        }

        #endregion
        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Subscribers decide whether the chosen company is acceptable for this row; a false result
        /// makes the CompanyId rule report a duplicate.
        /// </summary>
        public event Predicate<VesselBerthAccessDetailsViewModel> CompanyIdValidating;
        /// <summary>
        /// True when nobody subscribes; with several subscribers, invoking the multicast predicate
        /// returns only the last handler's result.
        /// </summary>
        public bool IsCompanyValid
        {
            get
            {
                return CompanyIdValidating != null ? CompanyIdValidating(this) : true;
            }
        }

        /// <summary>
        /// A cleared selection, or an item without an entity, sets both values to null, which the
        /// validation rule then reports as a blank company.
        /// </summary>
        private void OnSelectedTPAChanges(BaseScrollItem<CompanySearchResponse> selectedTPA)
        {
            CompanyId = selectedTPA != null && selectedTPA.Entity != null ? selectedTPA.Entity.CompanyId : null;
            CompanyName = selectedTPA != null && selectedTPA.Entity != null ? selectedTPA.Entity.CompanyName  : null;
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A null CompanyId gives the blank message, and a non-blank id that IsCompanyValid rejects
        /// gives the duplicate message. Any other case returns null, meaning valid. For example, an
        /// id of "" is not null and is blank, so neither message applies and the rule passes.
        /// </summary>
        private void CreateValidationRules()
        {
            base.AddPropertyValidation(() => this.CompanyId, () =>
            {
                if (CompanyId == null)
                    return  "Company cannot be blank.";
                else if (!string.IsNullOrWhiteSpace(CompanyId) && IsCompanyValid==false)
                    return "TPA name already exists";

                return null;
            });
        }

        /// <summary>
        /// Sets the field directly and raises only PropertyChanged for IsSelected, so
        /// IsSelectedChanged listeners are not told.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => this.IsSelected);
        }

        /// <summary>
        /// Releases the lookup first, then removes every handler from both events, then runs the
        /// base cleanup, so this object keeps no references to its subscribers afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (ThirdPartyAgentLookup != null)
            {
                ThirdPartyAgentLookup.Cleanup();
                ThirdPartyAgentLookup = null;
            }
            if (IsSelectedChanged != null)
            {
                // GetInvocationList returns a fixed array, so removing handlers while looping over
                // it is allowed.
                foreach (EventHandler del in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= del;
                }
                IsSelectedChanged = null;
            }
            if (CompanyIdValidating != null)
            {
                foreach (Predicate<VesselBerthAccessDetailsViewModel> del in CompanyIdValidating.GetInvocationList())
                {
                    CompanyIdValidating -= del;
                }
                CompanyIdValidating = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Raises a notification on every assignment, including the null set in Cleanup, so bound
        /// views drop the lookup.
        /// </summary>
        public CompanyLookupControlViewModel ThirdPartyAgentLookup
        {
            get { return _thirdPartyAgentLookup; }
            set
            {
                _thirdPartyAgentLookup = value;
                RaisePropertyChanged(() => ThirdPartyAgentLookup);
            }
        }
    }
}
