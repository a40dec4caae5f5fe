/*
 * Wraps an AddUnrecordedAssetRequest entity as bindable properties and loads the two lookup lists
 * used to pick an asset class and subclass. GetFixedAssetClassList fetches the classes and
 * subscribes to selection changes on the new list. Picking a class runs GetFixedAssetSubClassList,
 * which writes FacId and clears FasId when the class differs. It then replaces the subclass list
 * from a second request filtered by IsVessel. Every entity-backed setter writes through to Entity,
 * calls AddConditionalIsDirty only on a real change and then raises PropertyChanged;
 * AddValidationRules registers per-property checks, and Cleanup disposes the subclass list before
 * the base cleanup.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AddUnrecordedAssetRequestViewModel : BaseEntityWrapper<AddUnrecordedAssetRequest>
    {
        /// <summary>
        /// Holds the class list built by GetFixedAssetClassList; it stays null until a load returns
        /// a result.
        /// </summary>
        SpecialisedObservableCollection<FixedAssetClassWrapper> _fixedAssetClassList;


        /// <summary>
        /// Loads the asset classes with the current cancellation token and a null first argument.
        /// On cancellation result stays null, so the existing list is kept. Any other exception
        /// propagates to the caller after RemoveIsBusy has run in finally, which keeps each
        /// AddIsBusy matched.
        /// </summary>
        public async Task GetFixedAssetClassList()
        {
            List<Lookup> result = null;
            try
            {
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                result = await VMService.DataService.AccountsServiceCoreAPI.GetFixedAssetClassList(null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // A new collection is built on each successful load, wrapping every Lookup in a
                // FixedAssetClassWrapper that shares this view model's NavigationContext.
                FixedAssetClassList = new SpecialisedObservableCollection<FixedAssetClassWrapper>(
                    NavigationContext, result.Select(x => new FixedAssetClassWrapper(x, NavigationContext)));
                // The handler is attached to each list this method creates, so the subclass load
                // runs for selections made on the newly assigned list.
                FixedAssetClassList.OnSelectedItemChanged += FixedAssetClassListSelectionChanged;
            }
        }

        /// <summary>
        /// This is async void because it is an event handler. Cancellation is caught inside the
        /// awaited method, and other exceptions from it are caught here so that they do not
        /// escape the handler.
        /// </summary>
        async void FixedAssetClassListSelectionChanged(FixedAssetClassWrapper fixedAssetClassWrapper)
        {
            try
            {
                // Any exception from the subclass load other than cancellation ends here and is
                // discarded. FacId and FasId may already have been updated by then, while the
                // subclass list is left untouched because the failure skips the replacement step.
                await GetFixedAssetSubClassList(fixedAssetClassWrapper);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Backs FixedAssetSubClassList and is replaced by GetFixedAssetSubClassList and released
        /// by Cleanup.
        /// </summary>
        SpecialisedObservableCollection<LookupViewModel> _fixedAssetSubClassList;
        string _accountDescription;
        string _currency;
        string _baseCurrency;
        /// <summary>
        /// Lives only in the view model, not in Entity, and is read as the IsForVessel filter of
        /// the next subclass request.
        /// </summary>
        bool _isVessel;


        /// <summary>
        /// Runs for each selection on the class list and takes the wrapper's Identifier as the new
        /// class id.
        /// </summary>
        async Task GetFixedAssetSubClassList(FixedAssetClassWrapper fixedAssetClassWrapper)
        {
            // A subclass id only makes sense under its class, so FasId is cleared when the class
            // actually changes and kept when the same class is picked again. Example: with FacId
            // "A" and FasId "A1", selecting "B" sets FasId to null, while selecting "A" again
            // leaves "A1".
            if (!Equals(FacId, fixedAssetClassWrapper.Identifier))
                FasId = null;
            // FacId must be written before the request, because the request reads it as
            // AssetClassId.
            FacId = fixedAssetClassWrapper.Identifier;
            List<Lookup> result = null;
            try
            {
                // The previous token is released and a fresh one created before each request, so
                // every selection runs against its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                // IsVessel is read at request time; changing it later does not reload the list
                // until another class is selected.
                result = await VMService.DataService.AccountsServiceCoreAPI.GetFixedAssetSubclass(
                    new GetFixedAssetSubclassRequest { AssetClassId = FacId, IsForVessel = IsVessel }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The previous subclass list gets Cleanup once the request has finished without an
            // exception other than cancellation.
            if (FixedAssetSubClassList != null)
            {
                FixedAssetSubClassList.Cleanup();
            }

            if (result != null)
            {
                // Each Lookup becomes a LookupViewModel sharing NavigationContext; when result is
                // null the property is not reassigned.
                FixedAssetSubClassList = new SpecialisedObservableCollection<LookupViewModel>(
                    NavigationContext, result.Select(x => new LookupViewModel(x, NavigationContext)));
            }
        }


        /// <summary>
        /// Registers one check per property. Each lambda returns an error message, or null when
        /// valid, and reads the current property values each time it is evaluated.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => CompanyId, () =>
            {
                // A supplier is required only when IsForLedger is false; ledger requests pass with
                // an empty CompanyId.
                if (string.IsNullOrWhiteSpace(CompanyId) && !IsForLedger)
                    return "Supplier is missing.";
                return null;
            });

            AddPropertyValidation(() => DepreciationAmount, () =>
            {
                // Both values are nullable decimals, so the comparison is false and no message
                // appears when either is null. Example: DepreciationAmount 1200 with Amount 1000
                // gives the message, while 1000 with 1000 does not.
                if (DepreciationAmount > Amount)
                {
                    return "Depreciation amount cannot be greater than purchasing amount.";
                }

                return null;
            });

            // Only null and zero produce the quantity message.
            AddPropertyValidation(() => Quantity, () => Quantity == null || Quantity == 0 ? "Quantity must be greater than zero." : null);
            AddPropertyValidation(() => AssetLineDescription,
                () => string.IsNullOrWhiteSpace(AssetLineDescription) ? "Item description is missing." : null);
            AddPropertyValidation(() => AssetDescription,
                () => string.IsNullOrWhiteSpace(AssetDescription) ? "Asset description is missing." : null);
            AddPropertyValidation(() => FacId,
                () => string.IsNullOrWhiteSpace(FacId) ? "Fixed asset class is missing." : null);
            // GetFixedAssetSubClassList clears FasId on a class change, so this check fails again
            // until a subclass under the new class is chosen.
            AddPropertyValidation(() => FasId,
                () => string.IsNullOrWhiteSpace(FasId) ? "Fixed asset subclass is missing." : null);
            // Useful life is checked only for presence; any number passes, zero included.
            AddPropertyValidation(() => FahUsefulLifeInMonths,
                () => FahUsefulLifeInMonths == null ? "Useful life is missing." : null);
        }

        /// <summary>
        /// Cleans up and drops the subclass list before the base cleanup; the class list is not
        /// touched here.
        /// </summary>
        public override void Cleanup()
        {
            if (FixedAssetSubClassList != null)
            {
                FixedAssetSubClassList.Cleanup();
                FixedAssetSubClassList = null;
            }

            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// Pattern for every entity-backed property below: the getter yields null when Entity is
        /// null, and the setter does nothing at all without an entity. AddConditionalIsDirty is
        /// called only when Equals finds a different value, and PropertyChanged is raised on every
        /// set, even an unchanged one.
        /// </summary>
        public string VoucherId
        {
            get => Entity?.VoucherId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherId, value))
                    {
                        Entity.VoucherId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoucherId);
                }
            }
        }

        

        public string AccountId
        {
            get => Entity?.AccountId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        

        public string Text
        {
            get => Entity?.Text;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Text);
                }
            }
        }

        

        /// <summary>
        /// Its setter raises only Amount, not DepreciationAmount, whose rule compares against it.
        /// </summary>
        public decimal? Amount
        {
            get => Entity?.Amount;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        

        public DateTime? PostDate
        {
            get => Entity?.PostDate;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostDate, value))
                    {
                        Entity.PostDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PostDate);
                }
            }
        }

        

        public string IndId
        {
            get => Entity?.IndId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndId, value))
                    {
                        Entity.IndId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndId);
                }
            }
        }

        

        /// <summary>
        /// Validated only when IsForLedger is false.
        /// </summary>
        public string CompanyId
        {
            get => Entity?.CompanyId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        

        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        

        /// <summary>
        /// Unlike the other setters, a real change also runs OnAssetDescriptionChanged after
        /// marking dirty. AssetDescription is raised only after that copy has finished.
        /// </summary>
        public string AssetDescription
        {
            get => Entity?.AssetDescription;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssetDescription, value))
                    {
                        Entity.AssetDescription = value;
                        AddConditionalIsDirty();
                        OnAssetDescriptionChanged();
                    }

                    RaisePropertyChanged(() => AssetDescription);
                }
            }
        }

        

        /// <summary>
        /// May be filled from AssetDescription through OnAssetDescriptionChanged. A value set here
        /// directly is not overwritten later, since the copy happens only while this is blank.
        /// </summary>
        public string AssetLineDescription
        {
            get => Entity?.AssetLineDescription;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssetLineDescription, value))
                    {
                        Entity.AssetLineDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssetLineDescription);
                }
            }
        }

        

        public int? Quantity
        {
            get => Entity?.Quantity;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Quantity);
                }
            }
        }

        

        public decimal? DepreciationAmount
        {
            get => Entity?.DepreciationAmount;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepreciationAmount, value))
                    {
                        Entity.DepreciationAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepreciationAmount);
                }
            }
        }

        

        /// <summary>
        /// Setting FacId directly does not clear FasId or reload subclasses; only
        /// GetFixedAssetSubClassList does that.
        /// </summary>
        public string FacId
        {
            get => Entity?.FacId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FacId, value))
                    {
                        Entity.FacId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FacId);
                }
            }
        }

        

        public string FasId
        {
            get => Entity?.FasId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FasId, value))
                    {
                        Entity.FasId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FasId);
                }
            }
        }

        

        public string FapId
        {
            get => Entity?.FapId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FapId, value))
                    {
                        Entity.FapId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FapId);
                }
            }
        }

        

        public int? FahUsefulLifeInMonths
        {
            get => Entity?.FahUsefulLifeInMonths;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FahUsefulLifeInMonths, value))
                    {
                        Entity.FahUsefulLifeInMonths = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FahUsefulLifeInMonths);
                }
            }
        }

        

        public string GltId
        {
            get => Entity?.GltId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltId);
                }
            }
        }

        

        /// <summary>
        /// The == true comparison makes the getter return false when Entity is null. Its setter
        /// raises only IsForLedger, not CompanyId, whose check depends on it.
        /// </summary>
        public bool IsForLedger
        {
            get => Entity?.IsForLedger == true;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsForLedger, value))
                    {
                        Entity.IsForLedger = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsForLedger);
                }
            }
        }

        

        public DateTime? DepreciationStartDate
        {
            get => Entity?.DepreciationStartDate;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepreciationStartDate, value))
                    {
                        Entity.DepreciationStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepreciationStartDate);
                }
            }
        }

        

        public DateTime? ReceivedDate
        {
            get => Entity?.ReceivedDate;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        

        public string FahId
        {
            get => Entity?.FahId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FahId, value))
                    {
                        Entity.FahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FahId);
                }
            }
        }

        #endregion


        /// <summary>
        /// Copies AssetDescription into AssetLineDescription only when the first is non-blank and
        /// the second is blank. The copy goes through the AssetLineDescription setter, so it is
        /// marked dirty and raised too. Example: AssetDescription "Pump" with an empty
        /// AssetLineDescription sets it to "Pump"; if "Pump housing" is already there, nothing
        /// changes.
        /// </summary>
        private void OnAssetDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(AssetDescription) && string.IsNullOrWhiteSpace(AssetLineDescription))
            {
                AssetLineDescription = AssetDescription;
            }
        }

        /// <summary>
        /// Not stored in Entity, so it is never marked dirty. PropertyChanged is raised on every
        /// assignment, with no equality check.
        /// </summary>
        public SpecialisedObservableCollection<FixedAssetClassWrapper> FixedAssetClassList
        {
            get { return _fixedAssetClassList; }
            set
            {
                _fixedAssetClassList = value;
                RaisePropertyChanged(() => FixedAssetClassList);
            }
        }

        public SpecialisedObservableCollection<LookupViewModel> FixedAssetSubClassList
        {
            get { return _fixedAssetSubClassList; }
            set
            {
                _fixedAssetSubClassList = value;
                RaisePropertyChanged(() => FixedAssetSubClassList);
            }
        }

        /// <summary>
        /// Setting it raises PropertyChanged only; it takes effect at the next class selection.
        /// </summary>
        public bool IsVessel
        {
            get { return _isVessel; }
            set
            {
                _isVessel = value;
                RaisePropertyChanged(() => IsVessel);
            }
        }
    }
}
