using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FixedAssetsHeaderResponseViewModel : BaseEntityWrapper<FixedAssetsHeaderResponse>
    {
        #region Custom Properties

        /// <summary>
        /// Detail rows owned by this header; Cleanup cleans them and drops the reference, so
        /// nothing may use them afterwards.
        /// </summary>
        private SpecialisedObservableCollection<FixedAssetsDetailResponseViewModel> _fixedAssetsRowDetails;
        /// <summary>
        /// Expanded and selected are always set together by SetIsBidRequestExpanded, so they stay
        /// equal unless changed elsewhere.
        /// </summary>
        private bool _isFixedAssetDetailExpanded;
        private bool _isFixedAssetDetailSelected;
        /// <summary>
        /// Set from outside through SetNoItemsFound; this class never computes it itself.
        /// </summary>
        private bool _noItemsFound;

        #endregion

        #region Model Contracts - Properties
        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Identifier property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Identifier
        {
            get
            {
                return Entity?.Identifier;
            }
            set
            {
                // With no wrapped entity the value is dropped and no notification is raised, so
                // bindings keep showing null.
                if (Entity != null)
                {
                    // The dirty flag is only touched when the value really changes, but
                    // PropertyChanged is raised on every set so the view re-reads the value even
                    // for the same input.
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        // AddConditionalIsDirty is called after the entity is updated, so anything
                        // it checks already sees the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AccountId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AccountId
        {
            get
            {
                return Entity?.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.ChartDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ChartDescription
        {
            get
            {
                return Entity?.ChartDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Voucher property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Voucher
        {
            get
            {
                return Entity?.Voucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Voucher);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Date property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return Entity?.Date;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Supplier property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Supplier
        {
            get
            {
                return Entity?.Supplier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Supplier);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetsDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetsDescription
        {
            get
            {
                return Entity?.AssetsDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetsDescription, value))
                    {
                        Entity.AssetsDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetsDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Quantity property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int? Quantity
        {
            get
            {
                return Entity?.Quantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Quantity);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Value property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? Value
        {
            get
            {
                return Entity?.Value;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.ChartId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ChartId
        {
            get
            {
                return Entity?.ChartId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartId, value))
                    {
                        Entity.ChartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.Currency property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity?.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.CompanyId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CompanyId
        {
            get
            {
                return Entity?.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.LedgerText property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LedgerText
        {
            get
            {
                return Entity?.LedgerText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LedgerText, value))
                    {
                        Entity.LedgerText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LedgerText);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetClass property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetClass
        {
            get
            {
                return Entity?.AssetClass;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetClass, value))
                    {
                        Entity.AssetClass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetClass);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetSubclass property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetSubclass
        {
            get
            {
                return Entity?.AssetSubclass;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetSubclass, value))
                    {
                        Entity.AssetSubclass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetSubclass);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetProjectDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetProjectDescription
        {
            get
            {
                return Entity?.AssetProjectDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetProjectDescription, value))
                    {
                        Entity.AssetProjectDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetProjectDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetProjectShortCode property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetProjectShortCode
        {
            get
            {
                return Entity?.AssetProjectShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetProjectShortCode, value))
                    {
                        Entity.AssetProjectShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetProjectShortCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.UsefulLifeInMonth property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int? UsefulLifeInMonth
        {
            get
            {
                return Entity?.UsefulLifeInMonth;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsefulLifeInMonth, value))
                    {
                        Entity.UsefulLifeInMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsefulLifeInMonth);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetClassId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetClassId
        {
            get
            {
                return Entity?.AssetClassId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed strings by value, so setting the same id
                    // again neither marks the entity dirty nor re-raises IsTangible.
                    if (!object.Equals(Entity.AssetClassId, value))
                    {
                        Entity.AssetClassId = value;
                        AddConditionalIsDirty();

                        // IsTangible is derived from AssetClassId and has no setter, so this is
                        // the only point where bindings learn that it changed.
                        OnAssetClassIdChanged();
                    }
                    RaisePropertyChanged(() => AssetClassId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetSubclassId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetSubclassId
        {
            get
            {
                return Entity?.AssetSubclassId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetSubclassId, value))
                    {
                        Entity.AssetSubclassId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetSubclassId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.AssetProjectId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AssetProjectId
        {
            get
            {
                return Entity?.AssetProjectId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssetProjectId, value))
                    {
                        Entity.AssetProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssetProjectId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.DepreciatedAmount property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? DepreciatedAmount
        {
            get
            {
                return Entity?.DepreciatedAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepreciatedAmount, value))
                    {
                        Entity.DepreciatedAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepreciatedAmount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.LineStatusList property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LineStatusList
        {
            get
            {
                return Entity?.LineStatusList;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineStatusList, value))
                    {
                        Entity.LineStatusList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineStatusList);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.ResidualValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? ResidualValue
        {
            get
            {
                return Entity?.ResidualValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResidualValue, value))
                    {
                        Entity.ResidualValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResidualValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.ImpairmentValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? ImpairmentValue
        {
            get
            {
                return Entity?.ImpairmentValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImpairmentValue, value))
                    {
                        Entity.ImpairmentValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImpairmentValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.CreditAmount property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? CreditAmount
        {
            get
            {
                return Entity?.CreditAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditAmount, value))
                    {
                        Entity.CreditAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreditAmount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.NetBookValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? NetBookValue
        {
            get
            {
                return Entity?.NetBookValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NetBookValue, value))
                    {
                        Entity.NetBookValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NetBookValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.InvoiceCreditNoteVouchers property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string InvoiceCreditNoteVouchers
        {
            get
            {
                return Entity?.InvoiceCreditNoteVouchers;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceCreditNoteVouchers, value))
                    {
                        Entity.InvoiceCreditNoteVouchers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCreditNoteVouchers);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.JrnType property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string JrnType
        {
            get
            {
                return Entity?.JrnType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JrnType, value))
                    {
                        Entity.JrnType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.JrnCategory property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string JrnCategory
        {
            get
            {
                return Entity?.JrnCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JrnCategory, value))
                    {
                        Entity.JrnCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnCategory);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.DocumentId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string DocumentId
        {
            get
            {
                return Entity?.DocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.DocumentCount property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int? DocumentCount
        {
            get
            {
                return Entity?.DocumentCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.GLLinkedVoucher property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string GLLinkedVoucher
        {
            get
            {
                return Entity?.GLLinkedVoucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GLLinkedVoucher, value))
                    {
                        Entity.GLLinkedVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GLLinkedVoucher);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.GLLinkedJrnType property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string GLLinkedJrnType
        {
            get
            {
                return Entity?.GLLinkedJrnType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GLLinkedJrnType, value))
                    {
                        Entity.GLLinkedJrnType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GLLinkedJrnType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetsHeaderResponse.DocumentEttId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string DocumentEttId
        {
            get
            {
                return Entity?.DocumentEttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Raise here every derived property that reads AssetClassId; one left out keeps showing
        /// its old value after the class changes.
        /// </summary>
        private void OnAssetClassIdChanged()
        {
            RaisePropertyChanged(() => IsTangible);
        }

        #endregion

        #region Derived properties

        /// <summary>
        /// Derived Asset Project from AssetProjectShortCode and AssetProjectDescription.
        /// </summary>
        public string AssetProject
        {
            get 
            { 
                // Shortcode alone gives "ABC", both parts give "ABC - Tools", and a missing
                // shortcode gives an empty string even when a description exists.
                if (!string.IsNullOrEmpty(Entity?.AssetProjectShortCode))
                {
                    if (!string.IsNullOrEmpty(Entity?.AssetProjectDescription))
                    { return Entity?.AssetProjectShortCode + " - " + Entity?.AssetProjectDescription; }
                    else return Entity?.AssetProjectShortCode;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Derived property whether the FixedAssetsHeaderResponse has single status.
        /// </summary>
        public bool IsSingleStatus
        {
            get
            {
                // The null check is already covered by IsNullOrEmpty. The nested Split().Any() is
                // always true, because Split returns at least one element.
                if  (Entity?.LineStatusList != null && !string.IsNullOrEmpty(Entity?.LineStatusList))
                {
                    if (Entity.LineStatusList.Split(',').Any())
                    {
                        // "A" gives true and "A,B" gives false. A trailing comma as in "A," also
                        // counts as two statuses, since the empty entries are kept.
                        if (Entity.LineStatusList.Split(',').Count() <= 1)
                        { return true; }

                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Derived credit amount property to check whether it is greater than 0.
        /// </summary>
        public bool IsCreditAmount
        {
            get
            {
                // A null credit and a zero or negative credit both give false.
                if (Entity?.CreditAmount != null)
                {
                    return Entity?.CreditAmount > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Derived property returning the statuses of the FixedAssetsHeaderResponse.LineStatusList as a list.
        /// </summary>
        public List<string> LineStatus
        {
            get
            {
                // Entries are returned as split, without trimming, so "A, B" yields "A" and " B".
                // An empty or null list yields a new empty list each call.
                if (Entity?.LineStatusList != null && !string.IsNullOrEmpty(Entity?.LineStatusList))
                {
                    if (Entity.LineStatusList.Split(',').Any())
                    { return Entity.LineStatusList.Split(',').ToList(); }
                    return new List<string>();
                }
                return new List<string>();
            }
        }

        /// <summary>
        /// Derived property returning the FixedAssetsHeaderResponse.AssetClassId value converted to bool  
        /// </summary>
        public bool? IsTangible
        {
            get
            {
                // Null means no class has been chosen yet, so a three-state control can show
                // neither tangible nor intangible.
                if (string.IsNullOrWhiteSpace(AssetClassId))
                { 
                    return null; 
                }
                else
                {
                    // Plain string equality against the enum's key value, so case or padding
                    // differences make the asset count as not tangible.
                    return AssetClassId == FixedAssetClass.Tangible.GetKeyValue();
                }
                
            }
        }

        /// <summary>
        /// Derived property returning the FixedAssetsHeaderResponse.LineStatusList value converted to bool  
        /// </summary>
        public bool IsStatusDepreciating
        {
            get
            {
                // True only when the list holds a single status whose text equals the
                // depreciating status's enum name; a list like "X" with any other name gives false.
                return IsSingleStatus ? LineStatusList == EnumsHelper.GetEnumNameFromKeyValue(typeof(FixedAssetStatus), FixedAssetStatus.DPR.GetKeyValue()) : false;
            }
        }

        /// <summary>
        /// Derived property returning the FixedAssetsHeaderResponse.JrnCategory value converted to bool  
        /// </summary>
        public bool HasInvoice
        {
            get
            {
                // Only the surrounding whitespace is ignored; the match is case-sensitive, so
                // "invoice" gives false.
                return !string.IsNullOrEmpty(JrnCategory) ? JrnCategory.Trim().Equals("Invoice") : false;
            }
        }

        /// <summary>
        /// Derived property returning the FixedAssetsHeaderResponse.Value less the FixedAssetsHeaderResponse.CreditAmount.
        /// </summary>
        public decimal? Cost
        {
            get
            {
                // A missing Value gives null, while a missing CreditAmount counts as zero: Value
                // 1000 and credit 250 give 750, and Value 1000 with no credit gives 1000.
                if (Entity?.Value != null)
                {
                    var result = Entity?.Value - (Entity?.CreditAmount != null ? Entity?.CreditAmount : 0);
                    return result;
                }
                return null;
            }
        }

        /// <summary>
        /// Derived property if the FixedAssetsHeaderResponse.DocumentId is empty and FixedAssetsHeaderResponse.DocumentCount is a
        /// postive value.
        /// </summary>
        public bool ShowVoucherDocument
        {
            get
            {
                // A document is offered only when no single DocumentId is set and the count is
                // positive; a null count compares false, so it gives false.
                if (Entity != null && string.IsNullOrWhiteSpace(Entity.DocumentId))
                {
                    return (Entity.DocumentCount > 0);
                }
                return false;
            }
        }

        /// <summary>
        /// Derived property if the FixedAssetsHeaderResponse.GLLinkedVoucher is not empty or null.
        /// </summary>
        public bool HasLinkedLedger
        {
            get
            {
                // Whitespace-only voucher text counts as no linked ledger.
                return Entity != null && !string.IsNullOrWhiteSpace(Entity?.GLLinkedVoucher);
            }
        }

        #endregion

        #region Validations

        /// <summary>
        /// Method to be called when initializing to add the property validations rules
        /// except  for customised validation required for each properties, in which should be
        /// added  manually using the AddPropertyValidation method.
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule returns its message while the field is missing and null once it is valid.
            // A whitespace-only description or class id passes, since only null or empty is
            // rejected.
            AddPropertyValidation(() => AssetsDescription, () =>
            {
                return string.IsNullOrEmpty(AssetsDescription) ? "Asset description is missing." : null;
            });

            AddPropertyValidation(() => AssetClassId, () =>
            {
                return string.IsNullOrEmpty(AssetClassId) ? "Fixed asset class is missing." : null;
            });

            AddPropertyValidation(() => AssetSubclassId, () =>
            {
                return string.IsNullOrEmpty(AssetSubclassId) ? "Fixed asset subclass is missing." : null;
            });

            AddPropertyValidation(() => UsefulLifeInMonth, () =>
            {
                // Only null is rejected; zero or negative months pass this rule.
                return UsefulLifeInMonth == null ? "Useful life is missing." : null;
            });
        }

        #endregion

        /// <summary>
        /// Drives both the expanded and selected state from the one value and notifies each, so a
        /// row that is opened is also selected.
        /// </summary>
        public void SetIsBidRequestExpanded(bool value)
        {
            _isFixedAssetDetailExpanded = value;
            RaisePropertyChanged(() => IsFixedAssetDetailExpanded);

            _isFixedAssetDetailSelected = value;
            RaisePropertyChanged(() => IsFixedAssetDetailSelected);
        }

        /// <summary>
        /// Stores the flag and notifies the view so an empty-result message can be shown or hidden.
        /// </summary>
        public void SetNoItemsFound(bool value)
        {
            _noItemsFound = value;
            RaisePropertyChanged(() => NoItemsFound);
        }
        
        #region Cleanup

        /// <summary>
        /// Preform all cleaning necessary in this view model (releasing resources, disposing, unsubscribe delegates...)
        /// </summary>
        public override void Cleanup()
        {
            // Detail rows are cleaned before the base cleanup, and the field is nulled so a second
            // Cleanup call skips them.
            if (_fixedAssetsRowDetails != null)
            {
                _fixedAssetsRowDetails.Cleanup();
                _fixedAssetsRowDetails = null;
            }

            base.Cleanup();
        }

        #endregion

        public bool IsFixedAssetDetailExpanded
        {
            get { return _isFixedAssetDetailExpanded; }
            set
            {
                _isFixedAssetDetailExpanded = value;
                RaisePropertyChanged(() => IsFixedAssetDetailExpanded);
            }
        }

        public bool IsFixedAssetDetailSelected
        {
            get { return _isFixedAssetDetailSelected; }
            set
            {
                _isFixedAssetDetailSelected = value;
                RaisePropertyChanged(() => IsFixedAssetDetailSelected);
            }
        }

        public bool NoItemsFound
        {
            get { return _noItemsFound; }
            set
            {
                _noItemsFound = value;
                RaisePropertyChanged(() => NoItemsFound);
            }
        }
    }
}
