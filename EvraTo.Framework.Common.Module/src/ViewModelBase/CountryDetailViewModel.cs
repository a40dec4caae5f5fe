/*
 * Wraps a CountryDetail record for an editing screen. Each public property reads through to
 * Entity; on a real change the setter writes the value back and flags the wrapper dirty before
 * raising a change notification. Construction builds an empty CountryDetail, defaults the PSC
 * high-risk flag to false and seeds the yes/no flags from it. It then creates the company lookup
 * and registers blank checks for four required text fields. Choosing a company in the lookup
 * copies its id and name into CrewManagementOfficeId and NearestCrewManagementOffice. Saving goes
 * through the maintainer data service, and Cleanup tears down the lookup before the base wrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Contracts.Custom.Maintainer;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    #endregion Using Directives

    public partial class CountryDetailViewModel : BaseEntityWrapper<CountryDetail>
    {
        #region Variables
        /// <summary>
        /// Lookup created in OnInitialised and released in Cleanup; its selection callback feeds
        /// the two crew management office fields.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// Mirror of IsPscHighRisk for the "yes" choice, set from the entity once in OnInitialised;
        /// the public setter below changes only this field.
        /// </summary>
        private bool _isPscHighRiskYes;
        /// <summary>
        /// Mirror of IsPscHighRisk for the "no" choice; right after OnInitialised it holds the
        /// inverse of _isPscHighRiskYes.
        /// </summary>
        private bool _isPscHighRiskNo;
        #endregion Variables

        #region Properties
        #region CountryId
        /// <summary>
        /// Every entity-backed property in this class follows this pattern: the getter returns
        /// null, false or the type default while Entity is null, and the setter does nothing at all
        /// in that case.
        /// </summary>
        public string CountryId
        {
            get { return this.Entity != null ? this.Entity.CountryId : null; }

            set
            {
                // With no Entity the assignment is dropped silently and no notification is raised.
                if (this.Entity != null)
                {
                    // Object.Equals compares stored and new value, with two nulls counting as
                    // equal, so assigning the same text again does not mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        // Reached only when the value actually changed; an identical assignment
                        // leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound controls refresh on every
                    // assignment made while Entity exists.
                    this.RaisePropertyChanged(() => CountryId);
                }
            }
        }
        #endregion

        #region Continent
        public string Continent
        {
            get { return this.Entity != null ? this.Entity.Continent : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Continent, value))
                    {
                        this.Entity.Continent = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Continent);
                }
            }
        }
        #endregion

        #region WorldRegion
        public string WorldRegion
        {
            get { return this.Entity != null ? this.Entity.WorldRegion : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WorldRegion, value))
                    {
                        this.Entity.WorldRegion = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => WorldRegion);
                }
            }
        }
        #endregion

        #region CountryName
        public string CountryName
        {
            get { return this.Entity != null ? this.Entity.CountryName : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryName, value))
                    {
                        this.Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CountryName);
                }
            }
        }
        #endregion

        #region OwningCountry
        public string OwningCountry
        {
            get { return this.Entity != null ? this.Entity.OwningCountry : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OwningCountry, value))
                    {
                        this.Entity.OwningCountry = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => OwningCountry);
                }
            }
        }
        #endregion

        #region CrewManagementOfficeId
        /// <summary>
        /// Written by CompanyLookupSelectionChanged together with NearestCrewManagementOffice;
        /// BindCompanyLookup reads both to preselect the lookup.
        /// </summary>
        public string CrewManagementOfficeId
        {
            get { return this.Entity != null ? this.Entity.CrewManagementOfficeId : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewManagementOfficeId, value))
                    {
                        this.Entity.CrewManagementOfficeId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CrewManagementOfficeId);
                }
            }
        }
        #endregion

        #region NearestCrewManagementOffice
        /// <summary>
        /// Holds the selected company's name and is kept paired with CrewManagementOfficeId by the
        /// lookup callback.
        /// </summary>
        public string NearestCrewManagementOffice
        {
            get { return this.Entity != null ? this.Entity.NearestCrewManagementOffice : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NearestCrewManagementOffice, value))
                    {
                        this.Entity.NearestCrewManagementOffice = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => NearestCrewManagementOffice);
                }
            }
        }
        #endregion

        #region IsRequiredFlagCertificate
        /// <summary>
        /// For value-type properties both sides are boxed for Object.Equals, which still compares
        /// by value, so setting true over true counts as unchanged.
        /// </summary>
        public bool IsRequiredFlagCertificate
        {
            get { return this.Entity != null ? this.Entity.IsRequiredFlagCertificate : false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsRequiredFlagCertificate, value))
                    {
                        this.Entity.IsRequiredFlagCertificate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsRequiredFlagCertificate);
                }
            }
        }
        #endregion

        #region IsEUMember
        public bool IsEUMember
        {
            get { return this.Entity != null ? this.Entity.IsEUMember : false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsEUMember, value))
                    {
                        this.Entity.IsEUMember = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsEUMember);
                }
            }
        }
        #endregion

        #region NationDescription
        public string NationDescription
        {
            get { return this.Entity != null ? this.Entity.NationDescription : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NationDescription, value))
                    {
                        this.Entity.NationDescription = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => NationDescription);
                }
            }
        }
        #endregion

        #region VATText
        public string VATText
        {
            get { return this.Entity != null ? this.Entity.VATText : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VATText, value))
                    {
                        this.Entity.VATText = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VATText);
                }
            }
        }
        #endregion

        #region IsActive
        public bool IsActive
        {
            get { return this.Entity != null ? this.Entity.IsActive : false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsActive);
                }
            }
        }
        #endregion

        #region TelexComminication
        public string TelexComminication
        {
            get { return this.Entity != null ? this.Entity.TelexComminication : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TelexComminication, value))
                    {
                        this.Entity.TelexComminication = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => TelexComminication);
                }
            }
        }
        #endregion

        #region TelexSTD
        public string TelexSTD
        {
            get { return this.Entity != null ? this.Entity.TelexSTD : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TelexSTD, value))
                    {
                        this.Entity.TelexSTD = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => TelexSTD);
                }
            }
        }
        #endregion

        #region LocalPrefix
        public string LocalPrefix
        {
            get { return this.Entity != null ? this.Entity.LocalPrefix : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LocalPrefix, value))
                    {
                        this.Entity.LocalPrefix = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => LocalPrefix);
                }
            }
        }
        #endregion

        #region ISOA3
        public string ISOA3
        {
            get { return this.Entity != null ? this.Entity.ISOA3 : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ISOA3, value))
                    {
                        this.Entity.ISOA3 = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ISOA3);
                }
            }
        }
        #endregion

        #region ISONum3
        public string ISONum3
        {
            get { return this.Entity != null ? this.Entity.ISONum3 : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ISONum3, value))
                    {
                        this.Entity.ISONum3 = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ISONum3);
                }
            }
        }
        #endregion

        #region RowIdentifier
        /// <summary>
        /// Object.Equals on two Guid? values compares the Guids and treats two nulls as equal, so
        /// reassigning null never marks the wrapper dirty.
        /// </summary>
        public Guid? RowIdentifier
        {
            get { return this.Entity != null ? this.Entity.RowIdentifier : default(Guid?); }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RowIdentifier, value))
                    {
                        this.Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }
        #endregion

        #region IsPscHighRisk
        /// <summary>
        /// Three-state flag on the entity; OnInitialised turns null into false, and
        /// IsPscHighRiskYes and IsPscHighRiskNo are derived from it only at that point.
        /// </summary>
        public bool? IsPscHighRisk
        {
            get { return this.Entity != null ? this.Entity.IsPscHighRisk : default(bool?); }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsPscHighRisk, value))
                    {
                        this.Entity.IsPscHighRisk = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsPscHighRisk);
                }
            }
        }
        #endregion

        #region CntLocalPrefix
        public string CntLocalPrefix
        {
            get { return this.Entity != null ? this.Entity.CntLocalPrefix : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CntLocalPrefix, value))
                    {
                        this.Entity.CntLocalPrefix = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CntLocalPrefix);
                }
            }
        }
        #endregion

        #region IsoA2
        public string IsoA2
        {
            get { return this.Entity != null ? this.Entity.IsoA2 : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsoA2, value))
                    {
                        this.Entity.IsoA2 = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsoA2);
                }
            }
        }
        #endregion
        #endregion Properties

        #region Constructor
        /// <summary>
        /// The base wrapper receives a fresh CountryDetail; OnInitialised runs last, after the base
        /// constructor has finished.
        /// </summary>
        public CountryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CountryDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// The PSC default has to be applied before the yes/no flags are derived, otherwise a null
        /// value would leave both flags false.
        /// </summary>
        private void OnInitialised()
        {
            // A new CountryDetail can carry null here; it is replaced with false so the pair
            // starts with the "no" choice selected.
            if(this.IsPscHighRisk == null)
            {
                // Written straight to Entity rather than through the IsPscHighRisk setter, so this
                // default calls no AddConditionalIsDirty and raises no IsPscHighRisk notification.
                this.Entity.IsPscHighRisk = false;
            }

            // After the default above the value is non-null, so the flags are seeded here; for
            // example a stored false gives Yes = false and No = true.
            if (this.IsPscHighRisk != null)
            {
                // Convert.ToBoolean on the boxed bool? returns the stored value; the backing
                // fields are set directly and each notification is raised by hand.
                _isPscHighRiskYes = Convert.ToBoolean(IsPscHighRisk);
                this.RaisePropertyChanged(() => this.IsPscHighRiskYes);

                _isPscHighRiskNo = !Convert.ToBoolean(IsPscHighRisk);
                this.RaisePropertyChanged(() => this.IsPscHighRiskNo);
            }

            // Assigned through the property so the view receives a CompanyLookup change
            // notification.
            this.CompanyLookup = this.BindCompanyLookup();

            // Registers the required-field rules defined in CreateValidation.
            this.CreateValidation();
        }

        /// <summary>
        /// Sends the entity to the maintainer service with updateLowLevelProperties set; the
        /// cancellation token handed on comes from CreateCurrentCancelationToken rather than from
        /// the token argument.
        /// </summary>
        protected async override Task<UpdateResponse<CountryDetail>> ExecuteSave(CountryDetail entity, CancellationToken token)
        {
            return await this.VMService.DataService.MaintainerService.SaveCountryDetail(entity, updateLowLevelProperties: true, token: this.CreateCurrentCancelationToken());
        }

        /// <summary>
        /// Builds the confirmation text after a create: CountryName "France" gives "Country
        /// 'France' create successfully.", and a null entity or blank name gives "Country create
        /// successfully."
        /// </summary>
        protected override string GetSuccessCreateMessage(CountryDetail entity)
        {
            // A null entity and a whitespace-only name both collapse to an empty name, so no empty
            // quotes are added.
            var name = entity != null && !string.IsNullOrWhiteSpace(entity.CountryName) ? entity.CountryName : string.Empty;

            var result = "Country";
            if (!string.IsNullOrWhiteSpace(name))
            {
                result = result + " '" + name + "'";
            }

            result = result + " create successfully.";

            return result;
        }

        /// <summary>
        /// Same construction as the create message with a different ending; for example CountryName
        /// "Peru" gives "Country 'Peru' saved successfully."
        /// </summary>
        protected override string GetSuccessSaveMessage(CountryDetail entity)
        {
            var name = entity != null && !string.IsNullOrWhiteSpace(entity.CountryName) ? entity.CountryName : string.Empty;

            var result = "Country";
            if (!string.IsNullOrWhiteSpace(name))
            {
                result = result + " '" + name + "'";
            }

            result = result + " saved successfully.";

            return result;
        }

        /// <summary>
        /// Each rule returns a message for null, empty or whitespace-only input and an empty string
        /// when the value is acceptable; CountryId is reported to the user as the ISO code.
        /// </summary>
        private void CreateValidation()
        {
            this.AddPropertyValidation(() => CountryId, () => string.IsNullOrWhiteSpace(CountryId) ? "ISO code cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => Continent, () => string.IsNullOrWhiteSpace(Continent) ? "Continent cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => WorldRegion, () => string.IsNullOrWhiteSpace(WorldRegion) ? "World region cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => CountryName, () => string.IsNullOrWhiteSpace(CountryName) ? "Country name cannot be blank." : string.Empty);
        }
        #endregion Private Methods

        #region Lookup Controls

        #region Crew Management Office
        /// <summary>
        /// The setter ignores the instance it already holds, so repeated assignment raises no
        /// notification; assigning null in Cleanup does raise one.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get
            {
                return _companyLookup;
            }
            set
            {
                if (value != _companyLookup)
                {
                    _companyLookup = value;
                    this.RaisePropertyChanged(() => this.CompanyLookup);
                }
            }
        }

        /// <summary>
        /// Creates the company lookup preselected with the office already on the entity, limited to
        /// technical managers and manning agents and using full-text search.
        /// </summary>
        private CompanyLookupControlViewModel BindCompanyLookup()
        {
            CompanySearchResponse companySearchResponse = null;
            {
                // Without Entity the seed stays null, and the lookup is then given a
                // BaseScrollItem wrapping null as its selection.
                if (this.Entity != null)
                {
                    // Built from the entity's stored id and name, so a country with no office yet
                    // produces a response whose CompanyId and CompanyName are null.
                    companySearchResponse = new CompanySearchResponse() { CompanyId = this.Entity.CrewManagementOfficeId, CompanyName = this.Entity.NearestCrewManagementOffice };
                }
            }

            var parameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.TechnicalManager, CompanyTypeEnum.ManningAgent },
                SelectedItem = companySearchResponse,
                IsFullTextSearch = true
            };

            // CompanyLookupSelectionChanged is passed as the selection callback; the last argument
            // is forwarded as false.
            var companyLookup = new CompanyLookupControlViewModel(this.NavigationContext, parameters, this.CompanyLookupSelectionChanged, false)
            {
                SelectedItem = new BaseScrollItem<CompanySearchResponse>(companySearchResponse)
            };

            return companyLookup;
        }

        /// <summary>
        /// Keeps the two office fields in step with the lookup: a selection with a non-blank
        /// CompanyId copies its id and name, anything else clears both. Each assignment goes
        /// through the property setters, so a changed value marks the wrapper dirty.
        /// </summary>
        private void CompanyLookupSelectionChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null &&
                !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                this.CrewManagementOfficeId = selectedItem.Entity.CompanyId;
                this.NearestCrewManagementOffice = selectedItem.Entity.CompanyName;
            }
            else
            {
                // A cleared lookup, a null wrapper, a null entry or an entry whose CompanyId is
                // blank all end up here.
                this.CrewManagementOfficeId = null;
                this.NearestCrewManagementOffice = null;
            }
        }
        #endregion

        #endregion

        #region Cleanup
        /// <summary>
        /// The lookup is cleaned and dropped before base.Cleanup runs; the null check skips that
        /// step on a second call.
        /// </summary>
        public override void Cleanup()
        {
            if (this.CompanyLookup != null)
            {
                this.CompanyLookup.Cleanup();
                this.CompanyLookup = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Bound flag for the "yes" choice, seeded from IsPscHighRisk in OnInitialised; this setter
        /// stores only the local field and neither writes to Entity nor marks the wrapper dirty.
        /// </summary>
        public bool IsPscHighRiskYes
        {
            get { return _isPscHighRiskYes; }
            set
            {
                _isPscHighRiskYes = value;
                RaisePropertyChanged(() => IsPscHighRiskYes);
            }
        }

        /// <summary>
        /// Counterpart for the "no" choice; nothing in this setter keeps it the inverse of
        /// IsPscHighRiskYes.
        /// </summary>
        public bool IsPscHighRiskNo
        {
            get { return _isPscHighRiskNo; }
            set
            {
                _isPscHighRiskNo = value;
                RaisePropertyChanged(() => IsPscHighRiskNo);
            }
        }
    }
}
