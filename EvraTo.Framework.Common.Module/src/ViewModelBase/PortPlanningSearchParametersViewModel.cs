/*
 * Wraps a PortPlanningSearchParameters entity for search-screen binding and turns it into a
 * PortPlanningOverviewRequest. Entity-backed setters mark the wrapper dirty only when a value
 * really changes, while template fields and the visibility flags live only in this view model. The
 * caller fills CountryList and then calls SetCountriesVisibilities, AddDistinctCountries,
 * SetDisplayTextVisibilities and SetViewPortMode or SetEditPortMode to refresh derived state
 * before binding. SetFilterNode rebuilds the selected vessel node from Entity.VesselTreeObject,
 * GetRequest reads the country list and entity at request time, and Cleanup releases the country
 * view models and the node.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Interfaces;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningSearchParametersViewModel : BaseEntityWrapper<PortPlanningSearchParameters>
    {
        #region Public Events
        /// <summary>
        /// Forwarded from every country view model once SetViewPortMode has run; it is cleared in
        /// Cleanup so the owner is not held after teardown.
        /// </summary>
        public Action OnSelectionPortOpen;
        #endregion Public Events

        #region Private Variables
        private String _templateId;
        private String _templateName;
        private Boolean _isCreateTemplate;
        private Boolean _isUpdateTemplate;
        private Boolean _isContinueWithoutUpdate;
        private Boolean _canUpdateTemplate;
        /// <summary>
        /// Filled either by the SelectedUserMenuItem setter or by SetFilterNode, which assigns this
        /// field directly without a change notification.
        /// </summary>
        private FilterItemTree<EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem> _selectedUserMenuItem;
        private List<CountryListViewModel> _countryList= null;
        private List<CountryListViewModel> _distinctCountries;
        private Boolean _hasDisplayText = false;
        private Boolean _hasMultipleCountries = false;        
        #endregion Private Variables

        #region Constructors
        public PortPlanningSearchParametersViewModel()
        {
        }

        /// <summary>
        /// Wraps saved search parameters (e.g. a loaded template).
        /// </summary>
        public PortPlanningSearchParametersViewModel(PortPlanningSearchParameters entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// New, empty search parameters.
        /// </summary>
        public PortPlanningSearchParametersViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new PortPlanningSearchParameters(), context, true, isStartMarkingDirty)
        {
        }
        #endregion Constructors

        #region Template
        /// <summary>
        /// Gets or sets the identifier of the search template the parameters come from or are saved to.
        /// </summary>
        public String TemplateId
        {
            // Template values are held only here, not on Entity, so setting them never calls
            // AddConditionalIsDirty and every set raises a change notification.
            get { return _templateId; }
            set
            {
                _templateId = value;
                RaisePropertyChanged(() => TemplateId);
            }
        }

        /// <summary>
        /// Gets or sets the name of the search template.
        /// </summary>
        public String TemplateName
        {
            get { return _templateName; }
            set
            {
                _templateName = value;
                RaisePropertyChanged(() => TemplateName);
            }
        }

        /// <summary>
        /// Gets or sets the vessel tree node the search is made for.
        /// </summary>
        public FilterItemTree<EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem> SelectedUserMenuItem
        {
            get { return _selectedUserMenuItem; }
            set
            {
                _selectedUserMenuItem = value;
                RaisePropertyChanged(() => SelectedUserMenuItem);
            }
        }
        #endregion Template

        #region Public Properties

        #region Menu Type
        public String MenuType
        {
            get
            {
                // Entity-backed properties follow one pattern: the getter yields null or default
                // when there is no Entity, the setter ignores writes without an Entity, marks
                // dirty only on a real change and raises the notification even for an unchanged
                // value.
                return Entity?.MenuType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MenuType, value))
                    {
                        Entity.MenuType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuType);
                }
            }
        }
        #endregion Menu Type

        #region Identifier
        public String Identifier
        {
            get
            {
                return Entity?.Identifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        #endregion Identifier     
        
        #region VesselIdentifier
        public String VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion VesselIdentifier

        #region VesselTreeText
        public String VesselTreeText
        {
            get
            {
                return Entity?.VesselTreeText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTreeText, value))
                    {
                        Entity.VesselTreeText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTreeText);
                }
            }
        }
        #endregion VesselTreeText

        #region Filter properties
        public DateTime FromDate
        {
            get
            {
                // The ?? gives DateTime.MinValue when Entity is null, and GetRequest then sends
                // that value as the start date.
                return Entity?.FromDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime ToDate
        {
            get
            {
                return Entity?.ToDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public Boolean? HasHighPortAlerts
        {
            get
            {
                // Nullable, so null, true and false are three distinct states; Equals on the boxed
                // values treats null to false as a change.
                return Entity?.HasHighPortAlerts;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasHighPortAlerts, value))
                    {
                        Entity.HasHighPortAlerts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasHighPortAlerts);
                }
            }
        }
        #endregion Filter properties

        #endregion Public Properties

        #region Methods
        public void SetCountriesVisibilities()
        {
            // True for any non-empty list, including a single entry: one country gives true and an
            // empty list gives false.
            _hasMultipleCountries = _countryList != null && _countryList.Any();
            RaisePropertyChanged(() => HasMultipleCountries);
        }
        public void AddDistinctCountries()
        {
            // Reset first so that a null or empty CountryList leaves DistinctCountries null rather
            // than holding a stale list.
            DistinctCountries = null;
            if (_countryList != null && _countryList.Any())
            {
                // Keeps the first entry per CountryId in list order, then sorts by id; entries
                // NO(port A), DE, NO(port B) become DE, NO(port A).
                DistinctCountries = _countryList
                                               .GroupBy(country => country.CountryId)
                                               .Select(country => country.FirstOrDefault())
                                               .OrderBy(country => country.CountryId)
                                               .ToList();
            }
        }
        public void SetDisplayTextVisibilities()
        {
            // Whitespace-only tree text counts as no text, so "  " gives false.
            _hasDisplayText = !String.IsNullOrWhiteSpace(VesselTreeText);
            RaisePropertyChanged(() => HasDisplayText);
        }

        public void SetViewPortMode()
        {
            if(_countryList!=null && _countryList.Any())
            {
                // Each country's callback goes through RaiseOnSelectionPortOpen rather than the
                // current delegate, so a handler attached to OnSelectionPortOpen later is still
                // reached.
                _countryList.ForEach(country => { country.IsInViewMode = true; country.OnSelectionPortOpen = RaiseOnSelectionPortOpen; });
            }
        }
        private void RaiseOnSelectionPortOpen()
        {
            // Checked at call time because the event may not have a subscriber, or may have been
            // cleared by Cleanup.
            if (OnSelectionPortOpen != null)
            {
                OnSelectionPortOpen();
            }
        }
        public void SetEditPortMode()
        {
            if (_countryList != null && _countryList.Any())
            {
                // Only the view-mode flag is reset; the forwarding callback set by SetViewPortMode
                // stays attached.
                _countryList.ForEach(country => country.IsInViewMode = false);
            }
        }

        /// <summary>
        /// Builds the overview request from the current entity and country list; with a null
        /// CountryList both id lists stay empty rather than null.
        /// </summary>
        public Contracts.Custom.PortPlanning.PortPlanningOverviewRequest GetRequest()
        {
            var request = new Contracts.Custom.PortPlanning.PortPlanningOverviewRequest();
            // .Date drops the time of day, so 14:30 on a given day is sent as midnight of that
            // day.
            request.FromDate = FromDate.Date;
            request.ToDate = ToDate.Date;
            request.PortId = new List<string>();
            request.CountryId = new List<string>();
            request.AlertPriority = Entity?.AlertPriority;
            if (_countryList != null)
            {
                // Country entries for which HasPortIds() is false are sent by country id and
                // replace the empty list; for example, entry DE with no ports yields CountryId
                // [DE].
                if (_countryList.Any(country => !country.IsPort && !country.HasPortIds()))
                {
                    request.CountryId = CountryList.Where(country => !country.IsPort && !country.HasPortIds())
                                                    .Select(country => country.CountryId)
                                                    .ToList();
                }
                if (_countryList.Any(country => !country.IsPort && country.HasPortIds()))
                {
                    // Country entries that do have port ids contribute every id in their PortList
                    // as is, with no duplicate check between countries.
                    foreach (var country in CountryList.Where(c => !c.IsPort && c.HasPortIds()))
                    {
                        request.PortId.AddRange(country.PortList);
                    }
                }
                if (_countryList.Any(country => country.IsPort))
                {
                    foreach (var port in _countryList.Where(country => country.IsPort))
                    {
                        // Port entries are added only if their id is not already present, so NO
                        // with PortList [P1, P2] plus port entry P2 gives PortId [P1, P2].
                        if (!request.PortId.Any(id => id == port.PortId))
                        {
                            request.PortId.Add(port.PortId);
                        }
                    }
                }
            }
            request.VesselId = VesselId;
            request.Identifier = Identifier;
            request.MenuType = MenuType;
            return request;
        }
        /// <summary>
        /// The Is*Template change handlers are used like radio buttons: when the changed option
        /// becomes true, the other two backing values are cleared and their notifications raised,
        /// while turning an option off clears nothing.
        /// </summary>
        private void OnIsUpdateTemplateChanged()
        {
            if (_isUpdateTemplate)
            {
                _isContinueWithoutUpdate = false;
                _isCreateTemplate = false;
                // The fields are written directly instead of through the properties, so clearing
                // them does not re-enter the other handlers.
                RaisePropertyChanged(() => IsContinueWithoutUpate);
                RaisePropertyChanged(() => IsCreateTemplate);
            }
        }
        private void OnIsCreateTemplateChanged()
        {
            if (_isCreateTemplate)
            {
                _isUpdateTemplate = false;
                _isContinueWithoutUpdate = false;
                RaisePropertyChanged(() => IsUpdateTemplate);
                RaisePropertyChanged(() => IsContinueWithoutUpate);
            }
        }
        private void OnIsContinueWithoutUpateChanged()
        {
            if (_isContinueWithoutUpdate)
            {
                _isUpdateTemplate = false;
                _isCreateTemplate = false;
                RaisePropertyChanged(() => IsUpdateTemplate);
                RaisePropertyChanged(() => IsCreateTemplate);
            }
        }
        public void SetFilterNode()
        {
            if (Entity != null && Entity.VesselTreeObject != null && Entity.VesselTreeObject.Any())
            {
                // Works on a copy so that removing consumed items leaves Entity.VesselTreeObject
                // untouched.
                var userMenuItems = Entity.VesselTreeObject.ToList();
                var isFirstItem = true;
                while (userMenuItems.Any())
                {
                    // Items are taken from the front, so the list is read in order from first to
                    // last.
                    var userMenuItem = userMenuItems.FirstOrDefault();
                    if (isFirstItem)
                    {
                        // The first item gets null as its second constructor argument; each later
                        // item gets the node built just before it, so the final field holds the
                        // node built from the last item.
                        _selectedUserMenuItem = new FilterItemTree<EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>(NavigationContext, null, null, null, null, userMenuItem, false);
                        isFirstItem = false;
                    }
                    else
                    {
                        _selectedUserMenuItem = new FilterItemTree<EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>(NavigationContext, _selectedUserMenuItem, null, null, null, userMenuItem, false);
                    }
                    // Removing the consumed item ends the loop; with items A, B, C this runs three
                    // times and ends on the node built from C.
                    userMenuItems.Remove(userMenuItem);
                }
            }
        }
        public override void Cleanup()
        {
            // Each country view model is cleaned before the list is cleared and dropped, then the
            // distinct list gets the same treatment.
            if (_countryList != null)
            {
                if (_countryList.Any())
                {
                    _countryList.ForEach(country => country.Cleanup());
                }
                _countryList.Clear();
                _countryList = null;
            }
            if (_distinctCountries != null)
            {
                if (_distinctCountries.Any())
                {
                    _distinctCountries.ForEach(country => country.Cleanup());
                }
                _distinctCountries.Clear();
                _distinctCountries = null;
            }
            if(_selectedUserMenuItem!=null)
            {
                _selectedUserMenuItem.Cleanup();
                _selectedUserMenuItem = null;
            }
            // Detached before base.Cleanup so that no callback left on a country can reach the
            // owner after teardown.
            OnSelectionPortOpen = null;
            base.Cleanup();
        }
        #endregion Methods

        public Boolean IsCreateTemplate
        {
            get { return _isCreateTemplate; }
            set
            {
                // MvvmLight's Set stores the value and raises the notification only when the value
                // differs, so the exclusive handler runs only on a real change.
                if (Set(() => IsCreateTemplate, ref _isCreateTemplate, value))
                {
                    OnIsCreateTemplateChanged();
                }
            }
        }

        public Boolean IsUpdateTemplate
        {
            get { return _isUpdateTemplate; }
            set
            {
                if (Set(() => IsUpdateTemplate, ref _isUpdateTemplate, value))
                {
                    OnIsUpdateTemplateChanged();
                }
            }
        }

        public List<CountryListViewModel> CountryList
        {
            get { return _countryList; }
            set
            {
                // Replacing the list does not refresh HasMultipleCountries, DistinctCountries or
                // the port modes; the Set* and AddDistinctCountries methods must be called again.
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        public List<CountryListViewModel> DistinctCountries
        {
            get { return _distinctCountries; }
            set
            {
                _distinctCountries = value;
                RaisePropertyChanged(() => DistinctCountries);
            }
        }

        public Boolean HasDisplayText
        {
            get { return _hasDisplayText; }
            set
            {
                // The public setters allow direct overrides, but the Set*Visibilities methods
                // write the fields and raise notifications themselves.
                _hasDisplayText = value;
                RaisePropertyChanged(() => HasDisplayText);
            }
        }

        public Boolean HasMultipleCountries
        {
            get { return _hasMultipleCountries; }
            set
            {
                _hasMultipleCountries = value;
                RaisePropertyChanged(() => HasMultipleCountries);
            }
        }

        public bool IsContinueWithoutUpate
        {
            // Unlike the other two template options, this one lives on Entity, so changing it also
            // marks the wrapper dirty.
            get { return Entity != null ? Entity.IsContinueWithoutUpate : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContinueWithoutUpate, value))
                    {
                        Entity.IsContinueWithoutUpate = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change to the entity value; an unchanged value
                        // still raises the notification below.
                        OnIsContinueWithoutUpateChanged();
                    }
                    RaisePropertyChanged(() => this.IsContinueWithoutUpate);
                }
            }
        }
    }
}
