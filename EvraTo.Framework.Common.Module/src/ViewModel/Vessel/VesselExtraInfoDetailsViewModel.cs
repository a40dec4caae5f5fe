/*
 * Wraps a VesselExtraInfoDetails entity for data binding. Each entity field is exposed through a
 * setter that does nothing when no entity is wrapped, runs a Changing hook that may alter the
 * value, stores it and marks dirty only on a real change, and then always raises PropertyChanged.
 * Four float measurements are rounded to two places right after they are stored, and three sets of
 * validation rules are registered by public methods that callers invoke per tab.
 * InitialiseInsuranceTabDetails builds four company lookups seeded from stored company IDs and
 * details, and their selection callbacks write the chosen company ID back through the setters,
 * with the PI club going to the nested Vessel wrapper. ExecuteSave rounds the insurance amounts
 * and sends the entity to the marine API, and Cleanup releases the lookups and the list before the
 * base cleanup runs.
 */
#region <<Namespaces>>
using System;
using System.Threading;
using System.Threading.Tasks;

using CommonServiceLocator;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    /// <summary>
    /// View Model for Extra Details in Vessel Details.
    /// </summary>
    public partial class VesselExtraInfoDetailsViewModel : BaseEntityWrapper<VesselExtraInfoDetails>
    {
        #region Private Member Variables
        /// <summary>
        /// Options for who placed the insurance. It stays null until InitialiseInsuranceTabDetails
        /// assigns a collection holding exactly two members, and Cleanup empties and nulls it
        /// again.
        /// </summary>
        private SpecialisedObservableCollection<VesselInsurancePlacedBy> _insurancePlacedByList;
        /// <summary>
        /// Broker lookup. This and the three lookup fields below stay null until BindLookControls
        /// creates them, and Cleanup cleans each up and sets it back to null.
        /// </summary>
        private CompanyLookupControlViewModel _brokerLookup;
        private CompanyLookupControlViewModel _hullLookup;
        /// <summary>
        /// Both the PI club lookup and the FDD club lookup search INSURANCE companies, but they
        /// store their results in different places: the PI club on the nested vessel, the FDD club
        /// on this entity.
        /// </summary>
        private CompanyLookupControlViewModel _pIClubLookup;
        private CompanyLookupControlViewModel _fDDClubLookup;
        /// <summary>
        /// Within this file it is only read, by the LmrId rule from
        /// CreateGeneralTabValidationRules, so a caller must set it before that rule can demand a
        /// reason.
        /// </summary>
        private bool _isVesselLeavingManagement;
        /// <summary>
        /// Assigned on every construction path by OnInitialised. It is a blank wrapper when the
        /// entity carries no vessel, so later code can read it without a null check, although the
        /// shown code still checks.
        /// </summary>
        private VesselDetailViewModel _vessel;
        /// <summary>
        /// Nullable enum mirror of the VesInsBy string key. A null here means nothing is selected,
        /// which is what the required-field rule tests for.
        /// </summary>
        private VesselInsurancePlacedBy? _vesInsByEnum;
        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<VesselInsurancePlacedBy> InsurancePlacedByList
        {
            get { return _insurancePlacedByList; }
            // These view-model-only properties keep their state in private fields rather than on
            // Entity, and their setters do not call AddConditionalIsDirty the way the wrapper
            // properties below do.
            set => Set(() => InsurancePlacedByList, ref _insurancePlacedByList, value);
        }

        public CompanyLookupControlViewModel BrokerLookup
        {
            get { return _brokerLookup; }
            // Replaced each time BindLookControls runs; the new instance carries its own selection
            // callback.
            set => Set(() => BrokerLookup, ref _brokerLookup, value);
        }

        public CompanyLookupControlViewModel HullLookup
        {
            get { return _hullLookup; }
            set => Set(() => HullLookup, ref _hullLookup, value);
        }

        public CompanyLookupControlViewModel PIClubLookup
        {
            get { return _pIClubLookup; }
            set => Set(() => PIClubLookup, ref _pIClubLookup, value);
        }

        public CompanyLookupControlViewModel FDDClubLookup
        {
            get { return _fDDClubLookup; }
            set => Set(() => FDDClubLookup, ref _fDDClubLookup, value);
        }

        /// <summary>
        /// A plain flag with no entity backing. Changing it does not touch the entity or its dirty
        /// state.
        /// </summary>
        public bool IsVesselLeavingManagement
        {
            get { return _isVesselLeavingManagement; }
            set { Set(() => IsVesselLeavingManagement, ref _isVesselLeavingManagement, value); }
        }

        /// <summary>
        /// Lets the PI club lookup reach VesPiclub and InsuranceCompany, which live on the vessel
        /// record rather than on the extra info entity.
        /// </summary>
        public VesselDetailViewModel Vessel
        {
            get { return _vessel; }
            set { Set(() => Vessel, ref _vessel, value); }
        }

        public VesselInsurancePlacedBy? VesInsByEnum
        {
            get { return _vesInsByEnum; }
            set
            {
                // Set reports true only when the stored enum actually changes, so re-selecting the
                // same option leaves VesInsBy untouched.
                if (Set(() => VesInsByEnum, ref _vesInsByEnum, value))
                {
                    // GetValueOrDefault turns a cleared (null) selection into the enum's default
                    // member, so clearing writes that member's key into VesInsBy rather than null.
                    // The write goes through the VesInsBy setter, so its hooks and dirty marking
                    // run as well.
                    VesInsBy = _vesInsByEnum.GetValueOrDefault().GetKeyValue();
                }
            }
        }
        #endregion

        #region Wrapper Properties

        /// <summary>
        /// Gets or sets the VesId property.
        /// </summary>
        public string VesId
        {
            // Every wrapper property below follows this pattern: the getter returns the type's
            // default when no entity is wrapped, and the setter silently ignores the value in that
            // case.
            get { return this.Entity != null ? this.Entity.VesId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook receives the value by ref and may replace it before the
                    // equality check, so the stored value can differ from what the binding sent.
                    OnVesIdChanging(ref value);
                    // object.Equals boxes both sides, so null equals null and equal nullable
                    // values match. Only a real change stores the value, calls
                    // AddConditionalIsDirty and then runs the Changed hook, in that order.
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // This is raised even when nothing changed, so a bound control rereads the
                    // stored value, for instance after a Changing hook replaced the input.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesKeelMasthead property.
        /// </summary>
        public float? VesKeelMasthead
        {
            // Validated by GenerateValidationRules to lie between 1 and 164 inclusive when
            // present.
            get { return this.Entity != null ? this.Entity.VesKeelMasthead : default(float?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesKeelMastheadChanging(ref value);
                    if (!object.Equals(this.Entity.VesKeelMasthead, value))
                    {
                        // The value is stored unrounded here. OnVesKeelMastheadChanged then rounds
                        // it in place to two decimals, and the RaisePropertyChanged that follows
                        // lets the UI show the rounded figure.
                        this.Entity.VesKeelMasthead = value;
                        AddConditionalIsDirty();
                        OnVesKeelMastheadChanged();
                    }
                    RaisePropertyChanged(() => VesKeelMasthead);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesKeelHatchcover property.
        /// </summary>
        public float? VesKeelHatchcover
        {
            // Rounded to two places by OnVesKeelHatchcoverChanged. Validation requires 0.01
            // through 999999 and, unlike the consumption fields, gives zero no exemption.
            get { return this.Entity != null ? this.Entity.VesKeelHatchcover : default(float?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesKeelHatchcoverChanging(ref value);
                    if (!object.Equals(this.Entity.VesKeelHatchcover, value))
                    {
                        this.Entity.VesKeelHatchcover = value;
                        AddConditionalIsDirty();
                        OnVesKeelHatchcoverChanged();
                    }
                    RaisePropertyChanged(() => VesKeelHatchcover);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesSpeedLoad property.
        /// </summary>
        public float? VesSpeedLoad
        {
            // Rounded to two places on change. Its rule accepts null, zero, or 0.01 through 99.
            get { return this.Entity != null ? this.Entity.VesSpeedLoad : default(float?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesSpeedLoadChanging(ref value);
                    if (!object.Equals(this.Entity.VesSpeedLoad, value))
                    {
                        this.Entity.VesSpeedLoad = value;
                        AddConditionalIsDirty();
                        OnVesSpeedLoadChanged();
                    }
                    RaisePropertyChanged(() => VesSpeedLoad);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesConsFo property.
        /// </summary>
        public float? VesConsFo
        {
            // Rounded to two places on change. Its rule accepts null, zero, or 0.01 through 999.
            get { return this.Entity != null ? this.Entity.VesConsFo : default(float?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesConsFoChanging(ref value);
                    if (!object.Equals(this.Entity.VesConsFo, value))
                    {
                        this.Entity.VesConsFo = value;
                        AddConditionalIsDirty();
                        OnVesConsFoChanged();
                    }
                    RaisePropertyChanged(() => VesConsFo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesGeneratorPerDayConsumption property.
        /// </summary>
        public decimal? VesGeneratorPerDayConsumption
        {
            // This decimal and the two per-day consumption values after it are stored exactly as
            // entered. No rounding or range rule is applied to them in this file.
            get { return this.Entity != null ? this.Entity.VesGeneratorPerDayConsumption : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesGeneratorPerDayConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.VesGeneratorPerDayConsumption, value))
                    {
                        this.Entity.VesGeneratorPerDayConsumption = value;
                        AddConditionalIsDirty();
                        OnVesGeneratorPerDayConsumptionChanged();
                    }
                    RaisePropertyChanged(() => VesGeneratorPerDayConsumption);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesBoilerPerDayConsumption property.
        /// </summary>
        public decimal? VesBoilerPerDayConsumption
        {
            get { return this.Entity != null ? this.Entity.VesBoilerPerDayConsumption : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesBoilerPerDayConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.VesBoilerPerDayConsumption, value))
                    {
                        this.Entity.VesBoilerPerDayConsumption = value;
                        AddConditionalIsDirty();
                        OnVesBoilerPerDayConsumptionChanged();
                    }
                    RaisePropertyChanged(() => VesBoilerPerDayConsumption);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInertGasPerDayConsumption property.
        /// </summary>
        public decimal? VesInertGasPerDayConsumption
        {
            get { return this.Entity != null ? this.Entity.VesInertGasPerDayConsumption : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInertGasPerDayConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.VesInertGasPerDayConsumption, value))
                    {
                        this.Entity.VesInertGasPerDayConsumption = value;
                        AddConditionalIsDirty();
                        OnVesInertGasPerDayConsumptionChanged();
                    }
                    RaisePropertyChanged(() => VesInertGasPerDayConsumption);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesConversionDet property.
        /// </summary>
        public string VesConversionDet
        {
            // Free text that is compared by value; an empty string and null count as different, so
            // changing one to the other marks the entity dirty.
            get { return this.Entity != null ? this.Entity.VesConversionDet : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesConversionDetChanging(ref value);
                    if (!object.Equals(this.Entity.VesConversionDet, value))
                    {
                        this.Entity.VesConversionDet = value;
                        AddConditionalIsDirty();
                        OnVesConversionDetChanged();
                    }
                    RaisePropertyChanged(() => VesConversionDet);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsBy property.
        /// </summary>
        public string VesInsBy
        {
            // Holds the key text of the placed-by choice and is normally written through
            // VesInsByEnum. OnInitialised reads it once to rebuild the enum, but setting it
            // directly later does not update VesInsByEnum.
            get { return this.Entity != null ? this.Entity.VesInsBy : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsByChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsBy, value))
                    {
                        this.Entity.VesInsBy = value;
                        AddConditionalIsDirty();
                        OnVesInsByChanged();
                    }
                    RaisePropertyChanged(() => VesInsBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsBroker property.
        /// </summary>
        public string VesInsBroker
        {
            // Company ID of the broker. BrokerLookupOnSelectedItemChanged writes it, and
            // BindLookControls reads it to seed the broker lookup.
            get { return this.Entity != null ? this.Entity.VesInsBroker : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsBrokerChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsBroker, value))
                    {
                        this.Entity.VesInsBroker = value;
                        AddConditionalIsDirty();
                        OnVesInsBrokerChanged();
                    }
                    RaisePropertyChanged(() => VesInsBroker);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsHmlead property.
        /// </summary>
        public string VesInsHmlead
        {
            // Company ID of the hull and machinery lead. The hull lookup callback writes it, and
            // BindLookControls reads it to seed that lookup.
            get { return this.Entity != null ? this.Entity.VesInsHmlead : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsHmleadChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsHmlead, value))
                    {
                        this.Entity.VesInsHmlead = value;
                        AddConditionalIsDirty();
                        OnVesInsHmleadChanged();
                    }
                    RaisePropertyChanged(() => VesInsHmlead);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsFddclub property.
        /// </summary>
        public string VesInsFddclub
        {
            // Company ID for the FDD club. The FDD club lookup callback writes it, and
            // BindLookControls reads it to seed that lookup.
            get { return this.Entity != null ? this.Entity.VesInsFddclub : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsFddclubChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsFddclub, value))
                    {
                        this.Entity.VesInsFddclub = value;
                        AddConditionalIsDirty();
                        OnVesInsFddclubChanged();
                    }
                    RaisePropertyChanged(() => VesInsFddclub);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsHmAmount property.
        /// </summary>
        public decimal? VesInsHmAmount
        {
            // This amount and the six decimal amounts after it may hold any precision while
            // editing. ExecuteSave turns a null amount into 0 and rounds each one to two places
            // before sending.
            get { return this.Entity != null ? this.Entity.VesInsHmAmount : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsHmAmountChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsHmAmount, value))
                    {
                        this.Entity.VesInsHmAmount = value;
                        AddConditionalIsDirty();
                        OnVesInsHmAmountChanged();
                    }
                    RaisePropertyChanged(() => VesInsHmAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsIncrValue property.
        /// </summary>
        public decimal? VesInsIncrValue
        {
            // Edited freely here. Rounding to two places happens only in ExecuteSave, and only on
            // the entity being saved.
            get { return this.Entity != null ? this.Entity.VesInsIncrValue : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsIncrValueChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsIncrValue, value))
                    {
                        this.Entity.VesInsIncrValue = value;
                        AddConditionalIsDirty();
                        OnVesInsIncrValueChanged();
                    }
                    RaisePropertyChanged(() => VesInsIncrValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsTlv property.
        /// </summary>
        public decimal? VesInsTlv
        {
            get { return this.Entity != null ? this.Entity.VesInsTlv : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsTlvChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsTlv, value))
                    {
                        this.Entity.VesInsTlv = value;
                        AddConditionalIsDirty();
                        OnVesInsTlvChanged();
                    }
                    RaisePropertyChanged(() => VesInsTlv);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsHmDeduct property.
        /// </summary>
        public decimal? VesInsHmDeduct
        {
            // Decimal deduction; compare VesInsLhDeduct, which is a whole number and so gets no
            // rounding at save.
            get { return this.Entity != null ? this.Entity.VesInsHmDeduct : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsHmDeductChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsHmDeduct, value))
                    {
                        this.Entity.VesInsHmDeduct = value;
                        AddConditionalIsDirty();
                        OnVesInsHmDeductChanged();
                    }
                    RaisePropertyChanged(() => VesInsHmDeduct);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsWarRisk property.
        /// </summary>
        public decimal? VesInsWarRisk
        {
            get { return this.Entity != null ? this.Entity.VesInsWarRisk : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsWarRiskChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsWarRisk, value))
                    {
                        this.Entity.VesInsWarRisk = value;
                        AddConditionalIsDirty();
                        OnVesInsWarRiskChanged();
                    }
                    RaisePropertyChanged(() => VesInsWarRisk);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsLhAmount property.
        /// </summary>
        public decimal? VesInsLhAmount
        {
            get { return this.Entity != null ? this.Entity.VesInsLhAmount : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsLhAmountChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsLhAmount, value))
                    {
                        this.Entity.VesInsLhAmount = value;
                        AddConditionalIsDirty();
                        OnVesInsLhAmountChanged();
                    }
                    RaisePropertyChanged(() => VesInsLhAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsLhDaily property.
        /// </summary>
        public decimal? VesInsLhDaily
        {
            // Also rounded to two places at save time, like the other decimal insurance amounts.
            get { return this.Entity != null ? this.Entity.VesInsLhDaily : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsLhDailyChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsLhDaily, value))
                    {
                        this.Entity.VesInsLhDaily = value;
                        AddConditionalIsDirty();
                        OnVesInsLhDailyChanged();
                    }
                    RaisePropertyChanged(() => VesInsLhDaily);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsLhDays property.
        /// </summary>
        public int? VesInsLhDays
        {
            // A whole number, so ExecuteSave neither reads nor rounds it; the same holds for
            // VesInsLhDeduct below.
            get { return this.Entity != null ? this.Entity.VesInsLhDays : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsLhDaysChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsLhDays, value))
                    {
                        this.Entity.VesInsLhDays = value;
                        AddConditionalIsDirty();
                        OnVesInsLhDaysChanged();
                    }
                    RaisePropertyChanged(() => VesInsLhDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsLhDeduct property.
        /// </summary>
        public int? VesInsLhDeduct
        {
            get { return this.Entity != null ? this.Entity.VesInsLhDeduct : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsLhDeductChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsLhDeduct, value))
                    {
                        this.Entity.VesInsLhDeduct = value;
                        AddConditionalIsDirty();
                        OnVesInsLhDeductChanged();
                    }
                    RaisePropertyChanged(() => VesInsLhDeduct);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesInsValid property.
        /// </summary>
        public DateTime? VesInsValid
        {
            // Required by CreateValidationRules. A null date produces the blank valid-on message.
            get { return this.Entity != null ? this.Entity.VesInsValid : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesInsValidChanging(ref value);
                    if (!object.Equals(this.Entity.VesInsValid, value))
                    {
                        this.Entity.VesInsValid = value;
                        AddConditionalIsDirty();
                        OnVesInsValidChanged();
                    }
                    RaisePropertyChanged(() => VesInsValid);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CompanyFDDClub property.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyFDDClub
        {
            // Company details for the FDD club. BindLookControls uses its ID, name, address and
            // country to show the current selection, while the lookup callback itself only writes
            // the ID string VesInsFddclub.
            get { return this.Entity != null ? this.Entity.CompanyFDDClub : default(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails); }
            set
            {
                if (this.Entity != null)
                {
                    OnCompanyFDDClubChanging(ref value);
                    if (!object.Equals(this.Entity.CompanyFDDClub, value))
                    {
                        this.Entity.CompanyFDDClub = value;
                        AddConditionalIsDirty();
                        OnCompanyFDDClubChanged();
                    }
                    RaisePropertyChanged(() => CompanyFDDClub);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CompanyHullMachineryLead property.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyHullMachineryLead
        {
            // Company details for the hull and machinery lead, used by BindLookControls both for
            // the seed name and for the explicit SelectedItem of HullLookup.
            get { return this.Entity != null ? this.Entity.CompanyHullMachineryLead : default(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails); }
            set
            {
                if (this.Entity != null)
                {
                    OnCompanyHullMachineryLeadChanging(ref value);
                    if (!object.Equals(this.Entity.CompanyHullMachineryLead, value))
                    {
                        this.Entity.CompanyHullMachineryLead = value;
                        AddConditionalIsDirty();
                        OnCompanyHullMachineryLeadChanged();
                    }
                    RaisePropertyChanged(() => CompanyHullMachineryLead);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CompanyInsuranceBroker property.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyInsuranceBroker
        {
            // Company details for the broker, used by BindLookControls both for the seed name and
            // for the explicit SelectedItem of BrokerLookup.
            get { return this.Entity != null ? this.Entity.CompanyInsuranceBroker : default(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails); }
            set
            {
                if (this.Entity != null)
                {
                    OnCompanyInsuranceBrokerChanging(ref value);
                    if (!object.Equals(this.Entity.CompanyInsuranceBroker, value))
                    {
                        this.Entity.CompanyInsuranceBroker = value;
                        AddConditionalIsDirty();
                        OnCompanyInsuranceBrokerChanged();
                    }
                    RaisePropertyChanged(() => CompanyInsuranceBroker);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LmrId property.
        /// </summary>
        public string LmrId
        {
            // Reason for leaving management. CreateGeneralTabValidationRules requires it only
            // while IsVesselLeavingManagement is true.
            get { return this.Entity != null ? this.Entity.LmrId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnLmrIdChanging(ref value);
                    if (!object.Equals(this.Entity.LmrId, value))
                    {
                        this.Entity.LmrId = value;
                        AddConditionalIsDirty();
                        OnLmrIdChanged();
                    }
                    RaisePropertyChanged(() => LmrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesComponentDualModeApplicable property.
        /// </summary>
        public bool? VesComponentDualModeApplicable
        {
            // Nullable flag, so three states are possible: true, false or unset. Moving from null
            // to false counts as a change and marks the entity dirty.
            get { return this.Entity != null ? this.Entity.VesComponentDualModeApplicable : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesComponentDualModeApplicableChanging(ref value);
                    if (!object.Equals(this.Entity.VesComponentDualModeApplicable, value))
                    {
                        this.Entity.VesComponentDualModeApplicable = value;
                        AddConditionalIsDirty();
                        OnVesComponentDualModeApplicableChanged();
                    }
                    RaisePropertyChanged(() => VesComponentDualModeApplicable);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesIceclass property.
        /// </summary>
        public bool? VesIceclass
        {
            get { return this.Entity != null ? this.Entity.VesIceclass : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesIceclassChanging(ref value);
                    if (!object.Equals(this.Entity.VesIceclass, value))
                    {
                        this.Entity.VesIceclass = value;
                        AddConditionalIsDirty();
                        OnVesIceclassChanged();
                    }
                    RaisePropertyChanged(() => VesIceclass);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesIwsDate property.
        /// </summary>
        public DateTime? VesIwsDate
        {
            // Nullable date with no rule attached in this file; a null value is accepted as is.
            get { return this.Entity != null ? this.Entity.VesIwsDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesIwsDateChanging(ref value);
                    if (!object.Equals(this.Entity.VesIwsDate, value))
                    {
                        this.Entity.VesIwsDate = value;
                        AddConditionalIsDirty();
                        OnVesIwsDateChanged();
                    }
                    RaisePropertyChanged(() => VesIwsDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesShipsureVesrion property.
        /// </summary>
        public string VesShipsureVesrion
        {
            get { return this.Entity != null ? this.Entity.VesShipsureVesrion : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    OnVesShipsureVesrionChanging(ref value);
                    if (!object.Equals(this.Entity.VesShipsureVesrion, value))
                    {
                        this.Entity.VesShipsureVesrion = value;
                        AddConditionalIsDirty();
                        OnVesShipsureVesrionChanged();
                    }
                    RaisePropertyChanged(() => VesShipsureVesrion);
                }
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Creates a view model over a new, empty entity, with isStartMarkingDirty defaulting to
        /// true.
        /// </summary>
        public VesselExtraInfoDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VesselExtraInfoDetailsViewModel class
        /// </summary>
        public VesselExtraInfoDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselExtraInfoDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only on this new-entity path, and before OnInitialised; the
            // constructors that wrap an existing entity skip it.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public VesselExtraInfoDetailsViewModel(VesselExtraInfoDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselExtraInfoDetailsViewModel(VesselExtraInfoDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The base receives false as its third argument here, against true on the new-entity
            // path. That flag, the entity passed and the missing OnCreated call are the only
            // differences between the two paths.
            OnInitialised();
        }

        #endregion

        #region WrapperOverrides

        /// <summary>
        /// Performs initialization functionalities after the entity is wrapped.
        /// </summary>
        private void OnInitialised()
        {
            // Reads this.Entity.Vessel directly, so it depends on the base constructor having
            // stored a non-null Entity. A vessel present on the entity is wrapped; otherwise a
            // blank vessel wrapper is created, so Vessel is never null afterwards.
            if (this.Entity.Vessel != null)
            {
                Vessel = new VesselDetailViewModel(this.Entity.Vessel, this.NavigationContext);
            }
            else
            {
                Vessel = new VesselDetailViewModel(this.NavigationContext);
            }
            // A blank or whitespace-only key is skipped, leaving VesInsByEnum null so the
            // required-field rule reports it. For a real key, assigning the enum makes its setter
            // write GetKeyValue back into VesInsBy, and the equality check in that setter means
            // nothing is marked dirty when the key equals the stored text.
            if (!string.IsNullOrWhiteSpace(VesInsBy))
            {
                VesInsByEnum = VesInsBy.GetEnumById<VesselInsurancePlacedBy>();
            }
        }

        /// <summary>
        /// Method invoked after the VesKeelMasthead property has changed.
        /// </summary>
        private void OnVesKeelMastheadChanged()
        {
            // The rounding writes straight to Entity rather than through the property setter, so
            // it neither recurses nor marks dirty a second time. Math.Round on a float goes
            // through double: 3.14159 becomes 3.14 and is then cast back to float, which can only
            // approximate some two-decimal values.
            if (this.Entity.VesKeelMasthead != null)
            {
                this.Entity.VesKeelMasthead = (float)Math.Round((float)this.Entity.VesKeelMasthead, 2);
            }
        }

        /// <summary>
        /// Method invoked after the VesKeelHatchcover property has changed.
        /// </summary>
        private void OnVesKeelHatchcoverChanged()
        {
            if (this.Entity.VesKeelHatchcover != null)
            {
                // Same in-place rounding. An entry of 0.004 becomes 0, which the hatchcover range
                // rule then rejects.
                this.Entity.VesKeelHatchcover = (float)Math.Round((float)this.Entity.VesKeelHatchcover, 2);
            }
        }

        /// <summary>
        /// Method invoked after the VesSpeedLoad property has changed.
        /// </summary>
        private void OnVesSpeedLoadChanged()
        {
            if (this.Entity.VesSpeedLoad != null)
            {
                // Same in-place rounding. An entry of 12.3456 becomes 12.35 before the 0.01 to 99
                // rule sees it.
                this.Entity.VesSpeedLoad = (float)Math.Round((float)this.Entity.VesSpeedLoad, 2);
            }
        }

        /// <summary>
        /// Method invoked after the VesConsFo property has changed.
        /// </summary>
        private void OnVesConsFoChanged()
        {
            if (this.Entity.VesConsFo != null)
            {
                // Same in-place rounding. Any positive entry under 0.005 becomes 0, which the
                // consumption rule accepts because zero is exempt.
                this.Entity.VesConsFo = (float)Math.Round((float)this.Entity.VesConsFo, 2);
            }
        }

        /// <summary>
        /// Performs the creation of validation rules.
        /// </summary>
        public void CreateValidationRules()
        {
            // Each rule returns its message when it fails and string.Empty when it passes. The
            // placed-by rule fails while no option is selected, including after OnInitialised
            // found a blank VesInsBy.
            this.AddPropertyValidation(() => VesInsByEnum, () => !VesInsByEnum.HasValue ? "Insurance placed by cannot not be blank." : string.Empty);
            this.AddPropertyValidation(() => VesInsValid, () => !VesInsValid.HasValue ? "Insurance details valid on cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Performs the creation of General tab validation rules.
        /// </summary>
        public void CreateGeneralTabValidationRules()
        {
            // Both conditions must hold. With IsVesselLeavingManagement false, any LmrId passes;
            // with it true, a null, empty or whitespace-only LmrId fails.
            this.AddPropertyValidation(() => LmrId, () =>
               IsVesselLeavingManagement
               && string.IsNullOrWhiteSpace(LmrId)
               ? "Reason for leaving management is required." : string.Empty);
        }

        /// <summary>
        /// Performs the generation of validation rules.
        /// </summary>
        public void GenerateValidationRules()
        {
            // Range rules for the four rounded float measurements. Each reads the property after
            // its Changed handler has rounded it, and each treats null as valid.
            this.AddPropertyValidation(
                () => VesKeelMasthead,
                () =>
                {
                    // Bounds are inclusive and null passes, so 1 and 164 pass while 0.5 and 164.5
                    // fail.
                    return VesKeelMasthead != null && ((VesKeelMasthead < 1) || (VesKeelMasthead > 164)) ? string.Format("{0} should be between {1} and {2}.", "Keel to masthead height", "1", "164") : string.Empty;
                }
                );

            this.AddPropertyValidation(
                () => VesKeelHatchcover,
                () =>
                {
                    // No zero exemption here, unlike the two rules below: 0 fails, while 0.01 and
                    // 999999 pass.
                    return VesKeelHatchcover != null && ((VesKeelHatchcover < 0.01f) || (VesKeelHatchcover > 999999f)) ? string.Format("{0} should be between {1} and {2}.", "Keel to top hatchcover", "0.01", "999999.00") : string.Empty;
                }
                );
            this.AddPropertyValidation(
                () => VesConsFo,
                () =>
                {
                    // Zero is exempt: 0 passes, 999 passes, and 1000 or any negative value such as
                    // -1 fails.
                    return VesConsFo != null && VesConsFo != 0 && ((VesConsFo < 0.01f) || (VesConsFo > 999f)) ? string.Format("{0} should be between {1} and {2}.", "Design consumption", "0.01", "999.00") : string.Empty;
                }
                );

            this.AddPropertyValidation(
                () => VesSpeedLoad,
                () =>
                {
                    // Same form with an upper bound of 99: 0 and 99 pass, while 99.5 and -1 fail.
                    return VesSpeedLoad != null && VesSpeedLoad != 0 && ((VesSpeedLoad < 0.01f) || (VesSpeedLoad > 99f)) ? string.Format("{0} should be between {1} and {2}.", "Design consumption speed", "0.01", "99.00") : string.Empty;
                }
                );
        }

        /// <summary>
        /// Performs the Initialization of Insurance Tab details.
        /// </summary>
        public void InitialiseInsuranceTabDetails()
        {
            // Reads the current IDs, company details and Vessel, so it belongs after the entity is
            // wrapped. Calling it again builds fresh lookups from whatever values are stored at
            // that moment.
            BindLookControls();
            // A new collection is assigned on each call, holding only the two placed-by members.
            InsurancePlacedByList = new SpecialisedObservableCollection<VesselInsurancePlacedBy>
            {
                VesselInsurancePlacedBy.BYOWNERS,
                VesselInsurancePlacedBy.BYMANAGERMARSH,
            };
        }

        /// <summary>
        /// Binds the Lookup Controls.
        /// </summary>
        private void BindLookControls()
        {
            // A seed for the broker lookup is created only when an ID or company details exist;
            // otherwise it stays null. With only an ID the seed has an ID and no name, and with
            // only details it has a name and no ID.
            CompanySearchResponse brokerResult = null;
            if (!string.IsNullOrWhiteSpace(VesInsBroker) || CompanyInsuranceBroker != null)
                brokerResult = new CompanySearchResponse();

            // brokerResult is non-null here, because a non-blank ID alone was enough to create it
            // above.
            if (!string.IsNullOrWhiteSpace(VesInsBroker))
                brokerResult.CompanyId = VesInsBroker;

            if (CompanyInsuranceBroker != null)
                brokerResult.CompanyName = CompanyInsuranceBroker.CmpName;

            // The seed is passed in the parameters, the search is restricted to BROKER companies,
            // and BrokerLookupOnSelectedItemChanged is registered as the selection callback.
            BrokerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.BROKER, SelectedItem = brokerResult, CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum> { CompanyTypeEnum.BROKER } }, BrokerLookupOnSelectedItemChanged, false);
            if (BrokerLookup != null)
            {
                // SelectedItem is then set explicitly: a full item built from the company details
                // when they exist, otherwise null. An ID without details therefore leaves
                // SelectedItem null even though the seed carried that ID.
                if (CompanyInsuranceBroker != null)
                {
                    BrokerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = CompanyInsuranceBroker.CmpId, CompanyName = CompanyInsuranceBroker.CmpName, Address = CompanyInsuranceBroker.CmpAddr, CountryId = CompanyInsuranceBroker.CntId, Country = CompanyInsuranceBroker.Country != null ? CompanyInsuranceBroker.Country.CntDesc : null });
                }
                else
                {
                    BrokerLookup.SelectedItem = null;
                }
            }

            // The hull and machinery lead follows the same seed-then-select steps as the broker,
            // using VesInsHmlead and CompanyHullMachineryLead.
            CompanySearchResponse hullResult = null;
            if (!string.IsNullOrWhiteSpace(VesInsHmlead) || CompanyHullMachineryLead != null)
                hullResult = new CompanySearchResponse();

            if (!string.IsNullOrWhiteSpace(VesInsHmlead))
                hullResult.CompanyId = VesInsHmlead;

            if (CompanyHullMachineryLead != null)
                hullResult.CompanyName = CompanyHullMachineryLead.CmpName;

            // The search is restricted to HULLMACHINERY companies, with
            // HullLookupOnSelectedItemChanged as the callback.
            HullLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.HULLMACHINERY, SelectedItem = hullResult, CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum> { CompanyTypeEnum.HULLMACHINERY } }, HullLookupOnSelectedItemChanged, false);
            if (HullLookup != null)
            {
                if (CompanyHullMachineryLead != null)
                {
                    HullLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = CompanyHullMachineryLead.CmpId, CompanyName = CompanyHullMachineryLead.CmpName, Address = CompanyHullMachineryLead.CmpAddr, CountryId = CompanyHullMachineryLead.CntId, Country = CompanyHullMachineryLead.Country != null ? CompanyHullMachineryLead.Country.CntDesc : null });
                }
                else
                {
                    HullLookup.SelectedItem = null;
                }
            }

            CompanySearchResponse pIClubResult = null;
            // The PI club lives on the nested vessel as VesPiclub and InsuranceCompany, so its
            // seed is read from the Vessel wrapper rather than from this entity.
            if (Vessel != null)
            {
                if (!string.IsNullOrWhiteSpace(Vessel.VesPiclub) || Vessel.InsuranceCompany != null)
                    pIClubResult = new CompanySearchResponse();
                if (!string.IsNullOrWhiteSpace(Vessel.VesPiclub))
                    pIClubResult.CompanyId = Vessel.VesPiclub;

                if (Vessel.InsuranceCompany != null)
                    pIClubResult.CompanyName = Vessel.InsuranceCompany.CmpName;
            }

            // Searches INSURANCE companies, with PIClubLookupOnSelectedItemChanged as the
            // callback.
            PIClubLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.INSURANCE, SelectedItem = pIClubResult, CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum> { CompanyTypeEnum.INSURANCE } }, PIClubLookupOnSelectedItemChanged, false);
            if (PIClubLookup != null)
            {
                // Vessel is checked again because the seed block above may have been skipped.
                if (Vessel != null && Vessel.InsuranceCompany != null)
                {
                    PIClubLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = Vessel.InsuranceCompany.CmpId, CompanyName = Vessel.InsuranceCompany.CmpName, Address = Vessel.InsuranceCompany.CmpAddr, CountryId = Vessel.InsuranceCompany.CntId, Country = Vessel.InsuranceCompany.Country != null ? Vessel.InsuranceCompany.Country.CntDesc : null });
                }
                else
                {
                    PIClubLookup.SelectedItem = null;
                }
            }

            // The FDD club repeats the broker steps using VesInsFddclub and CompanyFDDClub.
            CompanySearchResponse fDDClubResult = null;
            if (!string.IsNullOrWhiteSpace(VesInsFddclub) || CompanyFDDClub != null)
                fDDClubResult = new CompanySearchResponse();

            if (!string.IsNullOrWhiteSpace(VesInsFddclub))
                fDDClubResult.CompanyId = VesInsFddclub;

            if (CompanyFDDClub != null)
                fDDClubResult.CompanyName = CompanyFDDClub.CmpName;

            // Uses the same INSURANCE company type as the PI club lookup but a separate callback,
            // so each selection lands in its own field.
            FDDClubLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.INSURANCE, SelectedItem = fDDClubResult, CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum> { CompanyTypeEnum.INSURANCE } }, FDDClubLookupOnSelectedItemChanged, false);
            if (FDDClubLookup != null)
            {
                if (CompanyFDDClub != null)
                {
                    FDDClubLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = CompanyFDDClub.CmpId, CompanyName = CompanyFDDClub.CmpName, Address = CompanyFDDClub.CmpAddr, CountryId = CompanyFDDClub.CntId, Country = CompanyFDDClub.Country != null ? CompanyFDDClub.Country.CntDesc : null });
                }
                else
                {
                    FDDClubLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// The chosen company ID is stored through the VesInsBroker setter, so hooks and dirty
        /// marking apply. A null selection, a selection without an entity, or an empty CompanyId
        /// clears the field to null. Nothing happens when no entity is wrapped.
        /// </summary>
        private void BrokerLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (this.Entity != null)
            {
                if (selectedItem != null
                    && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    VesInsBroker = selectedItem.Entity.CompanyId;
                }
                else
                {
                    VesInsBroker = null;
                }
            }
        }

        /// <summary>
        /// Same mapping as the broker callback, writing VesInsHmlead.
        /// </summary>
        private void HullLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (this.Entity != null)
            {
                if (selectedItem != null
                    && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    VesInsHmlead = selectedItem.Entity.CompanyId;
                }
                else
                {
                    VesInsHmlead = null;
                }
            }
        }

        /// <summary>
        /// Same mapping as the broker callback, writing VesInsFddclub.
        /// </summary>
        private void FDDClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (this.Entity != null)
            {
                if (selectedItem != null
                    && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    VesInsFddclub = selectedItem.Entity.CompanyId;
                }
                else
                {
                    VesInsFddclub = null;
                }
            }
        }

        private void PIClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Guarded on the entity's own Vessel rather than on the Vessel wrapper. When the
            // entity was loaded without a vessel, the blank wrapper from OnInitialised is
            // therefore not written.
            if (this.Entity != null && this.Entity.Vessel != null)
            {
                if (selectedItem != null
                    && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                {
                    // The write goes to the VesselDetailViewModel, so any change tracking for the
                    // PI club happens on that wrapper rather than on this one.
                    Vessel.VesPiclub = selectedItem.Entity.CompanyId;
                }
                else
                {
                    Vessel.VesPiclub = null;
                }
            }
        }

        #endregion

        #region Save
        /// <summary>
        /// Performs the execution process of saving the entity.
        /// </summary>
        protected override async Task<UpdateResponse<VesselExtraInfoDetails>> ExecuteSave(VesselExtraInfoDetails entity, CancellationToken token)
        {
            // Returned unchanged when entity is null or the call is cancelled, so the caller
            // receives an empty response in those cases.
            UpdateResponse<VesselExtraInfoDetails> response = new UpdateResponse<VesselExtraInfoDetails>();

            if (entity != null)
            {
                // Amounts are read from this.Entity but written to the entity argument.
                // Convert.ToDecimal receives the nullable as object, so a null amount becomes 0
                // before rounding. Decimal Math.Round rounds midpoints to even: 1234.565 becomes
                // 1234.56 and 1234.575 becomes 1234.58.
                entity.VesInsHmAmount = Math.Round(Convert.ToDecimal(this.Entity.VesInsHmAmount), 2);
                entity.VesInsIncrValue = Math.Round(Convert.ToDecimal(this.Entity.VesInsIncrValue), 2);
                entity.VesInsTlv = Math.Round(Convert.ToDecimal(this.Entity.VesInsTlv), 2);
                entity.VesInsHmDeduct = Math.Round(Convert.ToDecimal(this.Entity.VesInsHmDeduct), 2);
                entity.VesInsWarRisk = Math.Round(Convert.ToDecimal(this.Entity.VesInsWarRisk), 2);
                entity.VesInsLhAmount = Math.Round(Convert.ToDecimal(this.Entity.VesInsLhAmount), 2);
                entity.VesInsLhDaily = Math.Round(Convert.ToDecimal(this.Entity.VesInsLhDaily), 2);
                // The request wraps the rounded entity with RefetchAfterSave set to true.
                VesselInsuranceRequest request = new VesselInsuranceRequest
                {
                    ExtraInfoDetails = entity,
                    RefetchAfterSave = true
                };
                try
                {
                    // Only cancellation is caught; any other exception from the service reaches
                    // the caller.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselInsurance(request, token);
                }
                catch (OperationCanceledException)
                {

                }
            }
            return response;
        }
        #endregion

        #region Service Contract

        /// <summary>
        /// Performs the cleanup of the resouces
        /// </summary>
        public override void Cleanup()
        {
            // Each lookup is cleaned up and then its property set to null. Null lookups are
            // skipped, so Cleanup also runs when the insurance tab was never initialised or when
            // Cleanup already ran.
            if (BrokerLookup != null)
            {
                BrokerLookup.Cleanup();
                BrokerLookup = null;
            }

            if (HullLookup != null)
            {
                HullLookup.Cleanup();
                HullLookup = null;
            }

            if (PIClubLookup != null)
            {
                PIClubLookup.Cleanup();
                PIClubLookup = null;
            }

            if (FDDClubLookup != null)
            {
                FDDClubLookup.Cleanup();
                FDDClubLookup = null;
            }

            // The list's items are cleaned up before it is cleared, and then the collection itself
            // is cleaned up and dropped.
            if (InsurancePlacedByList != null)
            {
                InsurancePlacedByList.CleanupItems();
                InsurancePlacedByList.Clear();
                InsurancePlacedByList.Cleanup();
                InsurancePlacedByList = null;
            }

            // Base cleanup runs last, after this class has released its own lookups and list.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Declarations for the hooks that the wrapper setters call. A void partial method with no
        /// implementing part is removed by the compiler along with every call to it. The four float
        /// Changed handlers are not declared here because ordinary private methods with those names
        /// appear above.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesKeelMastheadChanging(ref float? value);
        partial void OnVesKeelHatchcoverChanging(ref float? value);
        partial void OnVesSpeedLoadChanging(ref float? value);
        partial void OnVesConsFoChanging(ref float? value);
        partial void OnVesGeneratorPerDayConsumptionChanging(ref decimal? value);
        partial void OnVesGeneratorPerDayConsumptionChanged();
        partial void OnVesBoilerPerDayConsumptionChanging(ref decimal? value);
        partial void OnVesBoilerPerDayConsumptionChanged();
        partial void OnVesInertGasPerDayConsumptionChanging(ref decimal? value);
        partial void OnVesInertGasPerDayConsumptionChanged();
        partial void OnVesConversionDetChanging(ref string value);
        partial void OnVesConversionDetChanged();
        partial void OnVesInsByChanging(ref string value);
        partial void OnVesInsByChanged();
        partial void OnVesInsBrokerChanging(ref string value);
        partial void OnVesInsBrokerChanged();
        partial void OnVesInsHmleadChanging(ref string value);
        partial void OnVesInsHmleadChanged();
        partial void OnVesInsFddclubChanging(ref string value);
        partial void OnVesInsFddclubChanged();
        partial void OnVesInsHmAmountChanging(ref decimal? value);
        partial void OnVesInsHmAmountChanged();
        partial void OnVesInsIncrValueChanging(ref decimal? value);
        partial void OnVesInsIncrValueChanged();
        partial void OnVesInsTlvChanging(ref decimal? value);
        partial void OnVesInsTlvChanged();
        partial void OnVesInsHmDeductChanging(ref decimal? value);
        partial void OnVesInsHmDeductChanged();
        partial void OnVesInsWarRiskChanging(ref decimal? value);
        partial void OnVesInsWarRiskChanged();
        partial void OnVesInsLhAmountChanging(ref decimal? value);
        partial void OnVesInsLhAmountChanged();
        partial void OnVesInsLhDailyChanging(ref decimal? value);
        partial void OnVesInsLhDailyChanged();
        partial void OnVesInsLhDaysChanging(ref int? value);
        partial void OnVesInsLhDaysChanged();
        partial void OnVesInsLhDeductChanging(ref int? value);
        partial void OnVesInsLhDeductChanged();
        partial void OnVesInsValidChanging(ref DateTime? value);
        partial void OnVesInsValidChanged();
        partial void OnCompanyFDDClubChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnCompanyFDDClubChanged();
        partial void OnCompanyHullMachineryLeadChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnCompanyHullMachineryLeadChanged();
        partial void OnCompanyInsuranceBrokerChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnCompanyInsuranceBrokerChanged();
        partial void OnLmrIdChanging(ref string value);
        partial void OnLmrIdChanged();
        partial void OnVesComponentDualModeApplicableChanging(ref bool? value);
        partial void OnVesComponentDualModeApplicableChanged();
        partial void OnVesIceclassChanging(ref bool? value);
        partial void OnVesIceclassChanged();
        partial void OnVesIwsDateChanging(ref DateTime? value);
        partial void OnVesIwsDateChanged();
        partial void OnVesShipsureVesrionChanging(ref string value);
        partial void OnVesShipsureVesrionChanged();
    }
}
