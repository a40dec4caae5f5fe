/*
 * Wraps one vessel procurement response entity as an editable row. It exposes the entity's
 * nullable settings, port fields and company fields, cached plain bool copies of its flags, and
 * Yes/No and Y/N texts built from those copies for grid filtering. On construction the base
 * receives the entity, then OnInitialised builds the port and company lookups, registers the
 * validation rules, copies the flags and preloads the lookups from the stored values. The
 * five-argument constructor then attaches the owner callback and the preference lists. Edits made
 * through the entity-backed properties or the lookup callbacks write to the entity, call
 * AddConditionalIsDirty on a real change and reach the owner through the change hooks. Cleanup
 * releases the lookups and references before base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServices;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class VesselProcurementResponseViewModel :
        EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.VesselProcurementResponse>
    {
        /// <summary>
        /// Invoked after every setting or lookup change so the owning screen can re-evaluate its
        /// commands; null-checked at each call because it can be absent and is cleared in Cleanup.
        /// </summary>
        private Action RaisedCommandChanges;

        /// <summary>
        /// Lookup view models created in InitializeLookup and released in Cleanup. Each one writes
        /// its selection back to this row through its own callback: OnPortSelected,
        /// OnSecPortSelected or OnSelectedCompanyChanged.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.PortLookupControlViewModel _portLookupControl;
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.PortLookupControlViewModel _secondaryPortLookupControl;
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel _companyLookup;

        /// <summary>
        /// Cached plain bool copies of the entity flags, filled once in OnInitialised. The
        /// entity-backed setters never write to them, and every filter text reads these copies
        /// rather than the entity.
        /// </summary>
        private bool _splitOrder;
        private bool _marketPlace;
        private bool _isVarianceApproval;
        private bool _isReqFoAuth;
        private bool _warehouseAutomation;
        private bool _excludeBudget;
        /// <summary>
        /// Preference selections are matched by SptId from the caller's lists in the five-argument
        /// constructor. They stay null when no item matches or when the three-argument constructor
        /// is used.
        /// </summary>
        private SparePartType _selectedSparePartPrefrence;
        private SparePartType _selectedConsumablePrefrence;
        private bool _autoSpareReq;
        private bool _autoServiceReq;
        private bool _excludeOpexnonpo;
        /// <summary>
        /// Both type lists are supplied by the caller and can be shared across rows; this class
        /// only drops its own reference in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<SparePartType> _sparePartTypeList;
        private SpecialisedObservableCollection<SparePartType> _consumableTypeList;
        /// <summary>
        /// Cached copies behind the warehouse-detail and fleet-spares filter texts, read from
        /// ShowWHDetails and EnableFleetSpares on the entity.
        /// </summary>
        private bool _isShowWHDetails;
        private bool _isEnableFleetSpares;

        /// <summary>
        /// Entity-backed setting: reads null while there is no entity, and assignments are ignored
        /// until one exists.
        /// </summary>
        public bool? IsSplitOrder
        {
            // Returns the entity's nullable flag unchanged, so an unset flag reads null here even
            // though the cached SplitOrder reads false for the same entity.
            get
            {
                return this.Entity == null ? null : this.Entity.IsSplitOrder;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Only a real change marks the row dirty and notifies the owner, so
                    // re-selecting the same value leaves the dirty state alone.
                    if (!object.Equals(this.Entity.IsSplitOrder, value))
                    {
                        // The value is written straight to the entity. Neither the cached
                        // SplitOrder nor the split-order filter texts are updated by this setter.
                        this.Entity.IsSplitOrder = value;
                        // The dirty call comes before the hook, so the owner callback runs after
                        // the row's dirty state has been handled.
                        this.AddConditionalIsDirty();
                        // Runs only inside the change check, so the owner is notified once per
                        // real change and not on every binding push.
                        this.OnIsSplitOrderChanged();
                    }
                    // Raised even when the value did not change, so a binding that pushed an equal
                    // value is still refreshed.
                    this.RaisePropertyChanged(() => this.IsSplitOrder);
                }
            }
        }

        /// <summary>
        /// Entity-backed in the same way as IsSplitOrder. MarketPlace and its Yes/No texts keep the
        /// value read at construction.
        /// </summary>
        public bool? IsMarketplace
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsMarketplace;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMarketplace, value))
                    {
                        this.Entity.IsMarketplace = value;
                        this.AddConditionalIsDirty();
                        this.OnIsMarketplaceChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsMarketplace);
                }
            }
        }

        /// <summary>
        /// Maps to the entity's VarianceApproval. Its change hook is named
        /// OnIsVarianceApproveChanged, and the cached copy is IsVarianceApproval.
        /// </summary>
        public bool? VarianceApproval
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VarianceApproval;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VarianceApproval, value))
                    {
                        // Only the entity changes here. IsVarianceApprovalFilter reads the cached
                        // IsVarianceApproval, so its text stays as it was.
                        this.Entity.VarianceApproval = value;
                        this.AddConditionalIsDirty();
                        this.OnIsVarianceApproveChanged();
                    }
                    this.RaisePropertyChanged(() => this.VarianceApproval);
                }
            }
        }

        /// <summary>
        /// There are two spellings: ReqFOAuth is this nullable, entity-backed property, while
        /// IsReqFoAuth is the cached bool that the filter texts read.
        /// </summary>
        public bool? ReqFOAuth
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ReqFoAuth;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReqFoAuth, value))
                    {
                        this.Entity.ReqFoAuth = value;
                        this.AddConditionalIsDirty();
                        this.OnIsReqFOAuthChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReqFOAuth);
                }
            }
        }

        /// <summary>
        /// Backed by the entity's IsWarehouseAutomation. The filter texts read the cached
        /// WarehouseAutomation instead.
        /// </summary>
        public bool? IsWarehouseAutomation
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsWarehouseAutomation;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsWarehouseAutomation, value))
                    {
                        this.Entity.IsWarehouseAutomation = value;
                        this.AddConditionalIsDirty();
                        this.OnIsWarehouseAutomationChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsWarehouseAutomation);
                }
            }
        }

        /// <summary>
        /// Backed by the entity's IsExcludeBudget. The cached copy behind the filter texts is
        /// ExcludeBudget.
        /// </summary>
        public bool? IsExcludeBudget
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsExcludeBudget;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsExcludeBudget, value))
                    {
                        this.Entity.IsExcludeBudget = value;
                        this.AddConditionalIsDirty();
                        this.OnIsExcludeBudgetChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsExcludeBudget);
                }
            }
        }

        /// <summary>
        /// Paired with StartDate by the validation rules: setting one without the other makes the
        /// row invalid.
        /// </summary>
        public int? SupplyPeriod
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SupplyPeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplyPeriod, value))
                    {
                        // Example: with StartDate set and this value cleared to null, the
                        // SupplyPeriod rule returns "Supply period is mandatory" and the StartDate
                        // rule returns null.
                        this.Entity.SupplyPeriod = value;
                        this.AddConditionalIsDirty();
                        // Like the other hooks, this one only notifies the owner. Unlike
                        // OnPortIdChanged it does not call Validate.
                        this.OnSupplyPeriodChanged();
                    }
                    this.RaisePropertyChanged(() => this.SupplyPeriod);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                // Reads null both when there is no entity and when no date is stored; the getter
                // does not tell the two cases apart.
                return this.Entity == null ? null : this.Entity.StartDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on the boxed nullable treats null and null as equal, so
                    // clearing an already empty date does not mark the row dirty.
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// Text form for grid filtering: "Yes" only when the flag is true, "No" for false and for
        /// an unset value, and null only when there is no entity.
        /// </summary>
        public string IsMarketPlaceFilter
        {
            // Example: an entity whose IsMarketplace is null gives MarketPlace false in
            // OnInitialised, so this getter returns "No" and IsMarketPlaceFilterExp returns "N".
            get
            {
                if (this.Entity != null)
                {
                    // Reads the cached MarketPlace flag rather than the entity, so it shows the
                    // value copied in OnInitialised until that flag is updated.
                    if (this.MarketPlace == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Single-letter variant of the filter text, "Y" or "N", with null only when there is no
        /// entity.
        /// </summary>
        public string IsMarketPlaceFilterExp
        {
            // Makes the same decision as IsMarketPlaceFilter in a single letter, so the two texts
            // always agree for a given MarketPlace value.
            get
            {
                if (this.Entity != null)
                {
                    if (this.MarketPlace == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached IsVarianceApproval rather than the nullable VarianceApproval property.
        /// </summary>
        public string IsVarianceApprovalFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    // Uses the cached flag; an entity value of null was copied in as false, so it
                    // shows "No".
                    if (this.IsVarianceApproval == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached IsReqFoAuth, not ReqFOAuth, so an entity value of null shows "No".
        /// </summary>
        public string IsReqFOAuthFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsReqFoAuth == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Based on the cached IsShowWHDetails flag, not on the entity-backed ShowWHDetais
        /// property.
        /// </summary>
        public string IsSHowWHDetailsFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsShowWHDetails == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached IsEnableFleetSpares, not the nullable EnableFleetSpares property.
        /// </summary>
        public string EnableFleetSparesFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsEnableFleetSpares == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// One-letter form of IsVarianceApprovalFilter; it returns "Y" only when the cached flag is
        /// true.
        /// </summary>
        public string IsVarianceApprovalFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsVarianceApproval == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        public string IsReqFOAuthFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsReqFoAuth == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        public string ShowWHDetailsFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsShowWHDetails == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        public string EnableFleetSparesFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.IsEnableFleetSpares == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached SplitOrder and returns "Yes" only when it is true; an entity value of
        /// null or false both give "No".
        /// </summary>
        public string IsSplitOrderFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.SplitOrder == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        public string IsSplitOrderFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.SplitOrder == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached ExcludeBudget, which OnInitialised filled from the entity's
        /// IsExcludeBudget.
        /// </summary>
        public string IsExcludeBudgetFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.ExcludeBudget == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        public string IsExcludeBudgetFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.ExcludeBudget == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        /// <summary>
        /// These two names drop the Is prefix that most other filter names carry, so bindings must
        /// use them exactly as written.
        /// </summary>
        public string ExcludeOpexNonPoFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.ExcludeOpexNonPo == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        public string ExcludeOpexNonPoFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.ExcludeOpexNonPo == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached AutoSpareReq; the entity-backed IsAutoSpareReq is not consulted.
        /// </summary>
        public string AutoSpareReqFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.AutoSpareReq == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        public string AutoSpareReqFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.AutoSpareReq == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached AutoServiceReq, which OnInitialised copied from the entity's
        /// IsAutoServiceReq.
        /// </summary>
        public string AutoServiceReqFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.AutoServiceReq == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        public string AutoServiceReqFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.AutoServiceReq == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the cached WarehouseAutomation, so later changes through IsWarehouseAutomation do
        /// not change this text.
        /// </summary>
        public string IsWarehouseAutomationFilter
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.WarehouseAutomation == true) return "Yes"; else return "No";
                }
                return null;
            }
        }

        public string IsWarehouseAutomationFilterExp
        {
            get
            {
                if (this.Entity != null)
                {
                    if (this.WarehouseAutomation == true) return "Y"; else return "N";
                }
                return null;
            }
        }

        /// <summary>
        /// Same pattern as the other entity-backed settings; the filter text uses the cached
        /// AutoSpareReq flag instead.
        /// </summary>
        public bool? IsAutoSpareReq
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsAutoSpareReq;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAutoSpareReq, value))
                    {
                        this.Entity.IsAutoSpareReq = value;
                        this.AddConditionalIsDirty();
                        this.OnIsAutoSpareReqChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsAutoSpareReq);
                }
            }
        }

        /// <summary>
        /// Entity-backed setting whose cached counterpart is AutoServiceReq.
        /// </summary>
        public bool? IsAutoServiceReq
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsAutoServiceReq;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAutoServiceReq, value))
                    {
                        this.Entity.IsAutoServiceReq = value;
                        this.AddConditionalIsDirty();
                        this.OnIsAutoServiceReqChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsAutoServiceReq);
                }
            }
        }

        /// <summary>
        /// Entity-backed setting whose cached counterpart is ExcludeOpexNonPo, held in the field
        /// _excludeOpexnonpo.
        /// </summary>
        public bool? IsExcludeOpexNonPo
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsExcludeOpexNonPo;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsExcludeOpexNonPo, value))
                    {
                        this.Entity.IsExcludeOpexNonPo = value;
                        this.AddConditionalIsDirty();
                        this.OnIsExcludeOpexNonPoChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsExcludeOpexNonPo);
                }
            }
        }

        /// <summary>
        /// The property name is spelled as it stands; bindings depend on it, so renaming it would
        /// break them.
        /// </summary>
        public bool? ShowWHDetais
        {
            // Wraps the entity's ShowWHDetails. The cached counterpart is IsShowWHDetails, whose
            // filter text is IsSHowWHDetailsFilter.
            get
            {
                return this.Entity == null ? null : this.Entity.ShowWHDetails;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShowWHDetails, value))
                    {
                        this.Entity.ShowWHDetails = value;
                        this.AddConditionalIsDirty();
                        this.OnShowWHDetailsChanged();
                    }
                    this.RaisePropertyChanged(() => this.ShowWHDetais);
                }
            }
        }

        /// <summary>
        /// Wraps the entity's EnableFleetSpares. Its filter texts read the cached
        /// IsEnableFleetSpares.
        /// </summary>
        public bool? EnableFleetSpares
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EnableFleetSpares;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnableFleetSpares, value))
                    {
                        this.Entity.EnableFleetSpares = value;
                        this.AddConditionalIsDirty();
                        this.OnEnableFleetSparesChanged();
                    }
                    this.RaisePropertyChanged(() => this.EnableFleetSpares);
                }
            }
        }

        /// <summary>
        /// Only isStartMarkingDirty is passed through to the base; the other base arguments are
        /// fixed. OnInitialised runs after the base constructor has received the entity and
        /// context.
        /// </summary>
        public VesselProcurementResponseViewModel(EvraTo.Framework.Common.Model.Purchasing.VesselProcurementResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Without this call the lookups would stay null, no validation rules would be
            // registered and every cached flag would stay false.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the base-style constructor first, so the entity is attached before the
        /// preference lists and selections are set here.
        /// </summary>
        public VesselProcurementResponseViewModel(EvraTo.Framework.Common.Model.Purchasing.VesselProcurementResponse entity,
            SpecialisedObservableCollection<SparePartType> SparePartList,
            SpecialisedObservableCollection<SparePartType> ConsumabletList,
            EvraTo.Framework.Common.Services.INavigationContext context,
            Action raisedCommandChanges)
            : this(entity, context, true)
        {
            // The callback is assigned after the chained constructor, so changes raised during
            // that construction do not reach the owner.
            this.RaisedCommandChanges = raisedCommandChanges;
            // The lists must be non-null: the lookups below enumerate them without a check.
            this.SparePartTypeList = SparePartList;
            // Both lists are assigned before the selections below, because those queries read the
            // lists through these properties.
            this.ConsumableTypeList = ConsumabletList;
           

            // FirstOrDefault leaves the selection null when the stored id has no match in the
            // list, including when the id is unset.
            this.SelectedConsumablePrefrence = this.ConsumableTypeList.Where(x => x.SptId == entity.ConsumablePrefId).FirstOrDefault();
            // Example: if the entity's SparePartPrefId equals the SptId of one list item, that
            // item becomes the selection. Each query uses only its own list, so the two selections
            // are independent.
            this.SelectedSparePartPrefrence = this.SparePartTypeList.Where(x => x.SptId == entity.SparePartPrefId).FirstOrDefault();
        }


        /// <summary>
        /// Copies each nullable entity flag into its cached bool, with null read as false, and
        /// preloads the lookups with the stored port and company.
        /// </summary>
        private void OnInitialised()
        {
            // The lookups must exist before the stored port and company are pushed into them
            // further down.
            this.InitializeLookup();
            // Both constructors go through OnInitialised, so every instance registers the port,
            // supply-period and start-date rules.
            this.CreateValidationRules();

            // With no entity, the cached flags stay false and the lookups stay empty, while the
            // entity-backed properties read null.
            if (this.Entity != null)
            {
                // GetValueOrDefault turns an unset flag into false, so the cached flag and its
                // Yes/No text show "No" rather than a third state.
                this._splitOrder = this.Entity.IsSplitOrder.GetValueOrDefault();
                // The backing field is set and the change raised by hand instead of using the
                // setter. The effect is the same, because that setter only stores the value and
                // raises.
                this.RaisePropertyChanged(() => this.SplitOrder);
                this._excludeBudget = this.Entity.IsExcludeBudget.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.ExcludeBudget);
                this._marketPlace = this.Entity.IsMarketplace.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.MarketPlace);
                this._warehouseAutomation = this.Entity.IsWarehouseAutomation.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.WarehouseAutomation);
                this._excludeOpexnonpo = this.Entity.IsExcludeOpexNonPo.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.ExcludeOpexNonPo);
                this._autoSpareReq = this.Entity.IsAutoSpareReq.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.AutoSpareReq);
                this._autoServiceReq = this.Entity.IsAutoServiceReq.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.AutoServiceReq);
                // VarianceApproval becomes the cached IsVarianceApproval; the cached name carries
                // an Is prefix that the entity property lacks.
                this._isVarianceApproval = this.Entity.VarianceApproval.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.IsVarianceApproval);
                this._isReqFoAuth = this.Entity.ReqFoAuth.GetValueOrDefault();
                // Both values are assigned before their notifications are raised, so each handler
                // sees the new values.
                this._isShowWHDetails = this.Entity.ShowWHDetails.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.IsShowWHDetails);
                this.RaisePropertyChanged(() => this.IsReqFoAuth);
                // The last flag copied. Its change is raised straight after, like most of the
                // others.
                this._isEnableFleetSpares = this.Entity.EnableFleetSpares.GetValueOrDefault();
                this.RaisePropertyChanged(() => this.IsEnableFleetSpares);

                // A blank or whitespace port id leaves the lookup with no selection instead of a
                // placeholder item.
                if (this.PortLookupControl != null && !string.IsNullOrWhiteSpace(this.PortId))
                {
                    // A stub port built from the stored fields makes the lookup display the saved
                    // port without searching for it.
                    this.PortLookupControl.SelectedItem = new PortLookupWrapper(new PortDetail()
                    {
                        PortIdentifier = this.PortId,
                        PortName = this.PortName,
                        CountryCode = this.CntId
                    });
                }

                // The secondary port is preloaded independently of the primary, so a stored
                // secondary port with no primary is still shown, and the PortId rule reports it.
                if (this.SecondaryPortLookupControl != null && !string.IsNullOrWhiteSpace(this.SecondaryPortId))
                {
                    // CountryCode comes from SecondaryCntId; this stub is the only place here that
                    // reads that value.
                    this.SecondaryPortLookupControl.SelectedItem = new PortLookupWrapper(new PortDetail()
                    {
                        PortIdentifier = this.SecondaryPortId,
                        PortName = this.SecondaryPortName,
                        CountryCode = this.SecondaryCntId
                    });
                }

                // The company lookup is preloaded only when a company id is stored; the name alone
                // is not enough.
                if (this.CompanyLookup != null && !string.IsNullOrWhiteSpace(this.CmpId))
                {
                    // The company item wraps a search response that holds only the stored name and
                    // id; its other fields keep their defaults.
                    this.CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyName = this.CmpName,
                        CompanyId = this.CmpId
                    });
                }
            }
        }

        /// <summary>
        /// Creates the two port lookups and the principal company lookup, each with a callback that
        /// writes the choice back to this row.
        /// </summary>
        private void InitializeLookup()
        {
            // The parameters are built before the lookups so that the company lookup receives them
            // when it is created: currency shown, credit hidden.
            CompanyLookupParameters clp = new CompanyLookupParameters();
            clp.ShowCurrency = true;
            clp.ShowCredit = false;
            // Restricts the company search to principal companies.
            clp.CompanyTypes = new List<CompanyTypeEnum>()
                                {
                                    CompanyTypeEnum.Principal
                                };

            // The primary and secondary port lookups are separate instances with separate
            // callbacks, so each writes to its own id and name.
            this.PortLookupControl = new PortLookupControlViewModel(this.NavigationContext,null,null,this.OnPortSelected);
            // Each lookup is assigned through its property, so every assignment raises its own
            // change and bound controls pick up the new lookup.
            this.CompanyLookup = new CompanyLookupControlViewModel(this.NavigationContext, clp, this.OnSelectedCompanyChanged, false);
            this.SecondaryPortLookupControl = new PortLookupControlViewModel(this.NavigationContext, null, null, this.OnSecPortSelected);
        }

        /// <summary>
        /// Clearing the selection clears both the id and the name, so a stale name cannot remain
        /// next to an empty id.
        /// </summary>
        private void OnPortSelected(PortLookupWrapper selectedItem)
        {
            // selectedItem.Entity is read without a null check, so any wrapper passed in must
            // carry a port.
            if (selectedItem != null)
            {
                this.PortId = selectedItem.Entity.PortIdentifier;
                // PortId is written first, and its setter marks the row dirty and runs
                // OnPortIdChanged, which notifies the owner and validates. A real id change
                // therefore notifies the owner twice, counting the call below.
                this.PortName = selectedItem.Entity.PortName;
            }
            else
            {
                // The chained assignment runs the PortName setter first and then the PortId
                // setter, so validation runs after both fields are null.
                this.PortId = this.PortName = null;
            }

            // The owner is notified even when the selection is cleared.
            if (this.RaisedCommandChanges != null)
            {
                // On a real id change this is the second notification. The first came from
                // OnPortIdChanged through the PortId setter.
                this.RaisedCommandChanges();
            }
        }


        private void OnSecPortSelected(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null)
            {
                // The SecondaryPortId setter runs OnSecondaryPortIdChanged, which notifies the
                // owner, so a real change also notifies twice. Only id and name are written;
                // SecondaryCntId is left as it was.
                this.SecondaryPortId = selectedItem.Entity.PortIdentifier;
                this.SecondaryPortName = selectedItem.Entity.PortName;
            }
            else
            {
                // Clearing the secondary port alone is valid; only a secondary port without a
                // primary fails validation.
                this.SecondaryPortName = this.SecondaryPortId = null;
            }

            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// A null selection clears the stored company id and name together.
        /// </summary>
        private void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
            {
                // CmpId and CmpName have no change hooks, so a company change notifies the owner
                // only once, through the call below.
                this.CmpId = selectedItem.Entity.CompanyId;
                this.CmpName = selectedItem.Entity.CompanyName;
            }
            else
            {
                // The inner assignment runs first: CmpName is cleared, then CmpId. Each setter
                // marks the row dirty only if its value was not already null.
                this.CmpId = this.CmpName = null;
            }
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// Unlike the other change hooks this one also re-runs validation, because the primary-port
        /// rule depends on the port id.
        /// </summary>
        public void OnPortIdChanged()
        {
            // Example: clearing PortId while SecondaryPortId holds a value makes the Validate call
            // below report "Primary port is mandatory to add secondary port" on PortId.
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
            this.Validate();
        }

        /// <summary>
        /// Called from the ShowWHDetais setter only when the value really changes; it only notifies
        /// the owner.
        /// </summary>
        public void OnShowWHDetailsChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnEnableFleetSparesChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// Called from the StartDate setter. It does not validate, so the paired supply-period
        /// message is not recomputed here.
        /// </summary>
        public void OnStartDateChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// Called from the IsMarketplace setter; the cached MarketPlace is not touched here.
        /// </summary>
        public void OnIsMarketplaceChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsSplitOrderChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsVarianceApproveChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsReqFOAuthChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsWarehouseAutomationChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsExcludeBudgetChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// This hook does not re-validate, so the primary-port rule is checked only when PortId
        /// changes or validation runs elsewhere.
        /// </summary>
        public void OnSecondaryPortIdChanged()
        {  
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnSupplyPeriodChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// Like the other hooks, it calls the owner callback when one is attached and does nothing
        /// otherwise.
        /// </summary>
        public void OnSparePartPrefIdChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnConsumablePrefIdChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsAutoSpareReqChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsAutoServiceReqChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        public void OnIsExcludeOpexNonPoChanged()
        {
            if (this.RaisedCommandChanges != null)
            {
                this.RaisedCommandChanges();
            }
        }

        /// <summary>
        /// Rules are registered once during initialisation; each returns null when valid or a
        /// message that is shown against its property.
        /// </summary>
        public void CreateValidationRules()
        {
            // The rule is registered on PortId, so its message appears on the primary port even
            // though a value in the secondary port is what triggers it.
            this.AddPropertyValidation(() => PortId, () =>
            {
                // A primary port alone is fine, and leaving both ports empty is fine; only a
                // secondary port without a primary is rejected.
                if (string.IsNullOrWhiteSpace(this.PortId) && !string.IsNullOrWhiteSpace(this.SecondaryPortId))
                    return "Primary port is mandatory to add secondary port";
                // Example: PortId "A" with SecondaryPortId null gives null; PortId " " with
                // SecondaryPortId "B" gives the message, because whitespace counts as empty.
                return null;
            });

            // Supply period and start date must be given together: either one set alone flags the
            // missing one, and both empty is valid.
            this.AddPropertyValidation(() => SupplyPeriod, () =>
            {
                // Example: a StartDate with no SupplyPeriod returns the message; both empty or
                // both set return null.
                if (this.StartDate.HasValue && !this.SupplyPeriod.HasValue)
                    return "Supply period is mandatory";
                return null;
            }); 

            this.AddPropertyValidation(() => StartDate, () =>
            {
                // Mirrors the rule above, so only the missing field is flagged: a period with no
                // date flags StartDate, and SupplyPeriod stays valid.
                if (!this.StartDate.HasValue && this.SupplyPeriod.HasValue)
                    return "Start Date is mandatory";
                return null;
            });
        }

        /// <summary>
        /// Releases the lookups and drops references to the selections, lists and owner callback so
        /// the row keeps nothing alive after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Each lookup is cleaned up before it is released, so its own resources are freed
            // first.
            if (this.CompanyLookup != null)
            {
                // The lookup's own Cleanup runs while this row still holds it. Setting the
                // property to null afterwards raises a change so that bindings release it.
                this.CompanyLookup.Cleanup();
                this.CompanyLookup = null;
            } 
            if (this.PortLookupControl != null)
            {
                this.PortLookupControl.Cleanup();
                this.PortLookupControl = null;
            } 
            if (this.SecondaryPortLookupControl != null)
            {
                this.SecondaryPortLookupControl.Cleanup();
                this.SecondaryPortLookupControl = null;
            }
            // The preference selections are cleared through their properties, which raises
            // changes. The lists below are cleared through their fields, so no change is raised
            // for them.
            if (this.SelectedConsumablePrefrence != null)
            {
                this.SelectedConsumablePrefrence = null;
            }
            if (this.SelectedSparePartPrefrence != null)
            {
                this.SelectedSparePartPrefrence = null;
            }
            // Only this row's reference is dropped; the caller's collection and its items are left
            // untouched.
            if (this._sparePartTypeList != null)
            {
                this._sparePartTypeList = null;
            }
            if (this._consumableTypeList != null)
            {
                this._consumableTypeList = null;
            }
            // The callback is cleared before base cleanup, so nothing run during base cleanup
            // notifies the owner.
            this.RaisedCommandChanges = null;
            // Base cleanup runs last, after every resource held here has been released.
            base.Cleanup();
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.PortLookupControlViewModel PortLookupControl
        {
            // The setter has no equality check, so assigning the same instance still raises a
            // change.
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.PortLookupControlViewModel SecondaryPortLookupControl
        {
            get { return _secondaryPortLookupControl; }
            set
            {
                _secondaryPortLookupControl = value;
                RaisePropertyChanged(() => SecondaryPortLookupControl);
            }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }

        /// <summary>
        /// Setting this changes only the cached value and raises only its own name. The entity
        /// stays as it is, and IsSplitOrderFilter raises no change of its own.
        /// </summary>
        public bool SplitOrder
        {
            get { return _splitOrder; }
            set
            {
                _splitOrder = value;
                RaisePropertyChanged(() => SplitOrder);
            }
        }

        /// <summary>
        /// Cached flag behind IsMarketPlaceFilter and IsMarketPlaceFilterExp; neither of those
        /// raises a change when this is set.
        /// </summary>
        public bool MarketPlace
        {
            get { return _marketPlace; }
            set
            {
                _marketPlace = value;
                RaisePropertyChanged(() => MarketPlace);
            }
        }

        public bool IsVarianceApproval
        {
            get { return _isVarianceApproval; }
            set
            {
                _isVarianceApproval = value;
                RaisePropertyChanged(() => IsVarianceApproval);
            }
        }

        /// <summary>
        /// Cached copy of the entity's ReqFoAuth, read by IsReqFOAuthFilter and
        /// IsReqFOAuthFilterExp.
        /// </summary>
        public bool IsReqFoAuth
        {
            get { return _isReqFoAuth; }
            set
            {
                _isReqFoAuth = value;
                RaisePropertyChanged(() => IsReqFoAuth);
            }
        }

        public bool WarehouseAutomation
        {
            get { return _warehouseAutomation; }
            set
            {
                _warehouseAutomation = value;
                RaisePropertyChanged(() => WarehouseAutomation);
            }
        }

        public bool ExcludeBudget
        {
            get { return _excludeBudget; }
            set
            {
                _excludeBudget = value;
                RaisePropertyChanged(() => ExcludeBudget);
            }
        }

        /// <summary>
        /// The setter only stores the item and raises the change; it writes no preference id to the
        /// entity.
        /// </summary>
        public SparePartType SelectedSparePartPrefrence
        {
            get { return _selectedSparePartPrefrence; }
            set
            {
                _selectedSparePartPrefrence = value;
                RaisePropertyChanged(() => SelectedSparePartPrefrence);
            }
        }

        public SparePartType SelectedConsumablePrefrence
        {
            get { return _selectedConsumablePrefrence; }
            set
            {
                _selectedConsumablePrefrence = value;
                RaisePropertyChanged(() => SelectedConsumablePrefrence);
            }
        }

        public bool AutoSpareReq
        {
            get { return _autoSpareReq; }
            set
            {
                _autoSpareReq = value;
                RaisePropertyChanged(() => AutoSpareReq);
            }
        }

        public bool AutoServiceReq
        {
            get { return _autoServiceReq; }
            set
            {
                _autoServiceReq = value;
                RaisePropertyChanged(() => AutoServiceReq);
            }
        }

        /// <summary>
        /// Source list for the spare part preference. Replacing it does not re-run the match, so
        /// SelectedSparePartPrefrence keeps the item found in the constructor.
        /// </summary>
        public SpecialisedObservableCollection<SparePartType> SparePartTypeList
        {
            get { return _sparePartTypeList; }
            set
            {
                _sparePartTypeList = value;
                RaisePropertyChanged(() => SparePartTypeList);
            }
        }

        public SpecialisedObservableCollection<SparePartType> ConsumableTypeList
        {
            get { return _consumableTypeList; }
            set
            {
                _consumableTypeList = value;
                RaisePropertyChanged(() => ConsumableTypeList);
            }
        }

        /// <summary>
        /// Cached copy of ShowWHDetails. IsSHowWHDetailsFilter and ShowWHDetailsFilterExp read it.
        /// </summary>
        public bool IsShowWHDetails
        {
            get { return _isShowWHDetails; }
            set
            {
                _isShowWHDetails = value;
                RaisePropertyChanged(() => IsShowWHDetails);
            }
        }

        public bool IsEnableFleetSpares
        {
            get { return _isEnableFleetSpares; }
            set
            {
                _isEnableFleetSpares = value;
                RaisePropertyChanged(() => IsEnableFleetSpares);
            }
        }

        public string PortName
        {
            // Reads default(string), which is null, when there is no entity.
            get { return Entity == null ? default(string) : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        // PortName has no change hook, so a name change on its own neither
                        // notifies the owner nor validates.
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string PortId
        {
            get { return Entity == null ? default(string) : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        // Equals compares strings by value, so setting an equal id again skips the
                        // dirty mark, the owner callback and validation.
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                        // The only string setter here that leads to a Validate call, through
                        // OnPortIdChanged.
                        OnPortIdChanged();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string CntId
        {
            // Read into the primary port stub in OnInitialised. OnPortSelected does not update it,
            // so it keeps its stored value after a new port is chosen.
            get { return Entity == null ? default(string) : Entity.CntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        public string SecondaryPortId
        {
            get { return Entity == null ? default(string) : Entity.SecondaryPortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondaryPortId, value))
                    {
                        Entity.SecondaryPortId = value;
                        AddConditionalIsDirty();
                        // Notifies the owner but does not validate, so the PortId rule is not
                        // re-checked when only the secondary port changes.
                        OnSecondaryPortIdChanged();
                    }
                    RaisePropertyChanged(() => SecondaryPortId);
                }
            }
        }

        public string SecondaryPortName
        {
            get { return Entity == null ? default(string) : Entity.SecondaryPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondaryPortName, value))
                    {
                        Entity.SecondaryPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondaryPortName);
                }
            }
        }

        public string SecondaryCntId
        {
            get { return Entity == null ? default(string) : Entity.SecondaryCntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondaryCntId, value))
                    {
                        Entity.SecondaryCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondaryCntId);
                }
            }
        }

        public string CmpId
        {
            // The stored company id. OnInitialised preloads the company lookup only when this
            // holds a non-blank value.
            get { return Entity == null ? default(string) : Entity.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string CmpName
        {
            get { return Entity == null ? default(string) : Entity.CmpName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        /// <summary>
        /// The setter writes only the cached flag. ExcludeOpexNonPoFilter and
        /// ExcludeOpexNonPoFilterExp read this value, and the entity's IsExcludeOpexNonPo is left
        /// unchanged.
        /// </summary>
        public bool ExcludeOpexNonPo
        {
            get { return _excludeOpexnonpo; }
            set
            {
                _excludeOpexnonpo = value;
                RaisePropertyChanged(() => ExcludeOpexNonPo);
            }
        }
    }
}
