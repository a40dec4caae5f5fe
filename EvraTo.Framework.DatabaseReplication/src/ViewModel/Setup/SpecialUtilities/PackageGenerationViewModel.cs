/*
 * Asks the replication API to generate a package for a chosen site, package type and package
 * number. Picking a site in SiteListLookupControl sets SiteId and fills PackageTypeList with every
 * PackageSubType. Picking a type reloads PackageNoList for that site and type, and PackageId is
 * then chosen from it. SiteId and PackageId mark the view dirty, which enables SaveCommand through
 * OnIsDirtyChanged. Saving runs the three validation rules, sends the package id and sub type id,
 * reports the outcome and closes the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Services;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    public class PackageGenerationViewModel : BaseNavigationViewModel
    {
        #region Constructor
        public PackageGenerationViewModel()
            : base("Package Generation", "Package Generation", null)
        {
        }
        #endregion

        #region Private Variables
        private int? _siteId;
        private long? _packageId;
        private SpecialisedObservableCollection<PackageDetail> _packageNoList;
        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
        private SpecialisedObservableCollection<PackageSubType> _packageTypeList;
        private PackageSubType? _selectedPackageType;
        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties
        public int? SiteId
        {
            get { return _siteId; }
            // Any real change marks the view dirty, including a change back to null.
            set { if (Set(() => SiteId, ref _siteId, value)) { AddIsDirty(); } }
        }

        public long? PackageId
        {
            get { return _packageId; }
            set { if (Set(() => PackageId, ref _packageId, value)) { AddIsDirty(); } }
        }

        public SpecialisedObservableCollection<PackageDetail> PackageNoList
        {
            get { return _packageNoList; }
            set { Set(() => PackageNoList, ref _packageNoList, value); }
        } 

        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get { return _siteListLookupControl; }
            set { Set(() => SiteListLookupControl, ref _siteListLookupControl, value); }
        }

        public SpecialisedObservableCollection<PackageSubType> PackageTypeList
        {
            get { return _packageTypeList; }
            set { Set(() => PackageTypeList, ref _packageTypeList, value); }
        }

        public PackageSubType? SelectedPackageType
        {
            get { return _selectedPackageType; }
            // Each change starts a package number reload without awaiting it; the task is held
            // only in a local.
            set { if (Set(() => SelectedPackageType, ref _selectedPackageType, value)) { var task = GetPackageNumberList(); } }
        }
        #endregion

        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Commands

        #region Private Methods
        /// <summary>
        /// Items are cleaned before the collection is emptied; a null or empty list is left as is.
        /// </summary>
        private void ClearPackgeList()
        {
            if (PackageNoList != null && PackageNoList.Any())
            {
                PackageNoList.CleanupItems();
                PackageNoList.Clear();
            }
        }
        /// <summary>
        /// Each rule returns null when its property is acceptable, or else the message to show.
        /// PackageId and SiteId must be above zero, so 0 fails just as null does; the type only has
        /// to be set.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(GetPropertyName(() => PackageId),
               () =>
               {
                   return PackageId != null && PackageId > 0 ? null : "Package Number is mandatory.";
               });

            ValidationRules.Add(GetPropertyName(() => SiteId),
              () =>
              {
                  return SiteId != null && SiteId > 0 ? null : "Vessel is mandatory.";
              });

            ValidationRules.Add(GetPropertyName(() => SelectedPackageType),
              () =>
              {
                  return SelectedPackageType != null ? null : "Package Type is mandatory.";
              });
        }

        /// <summary>
        /// Clears the list and PackageId first so that a number picked for an earlier site or type
        /// cannot be saved. The API is called only when both SiteId and SelectedPackageType are
        /// set, so the cast of SiteId is reached only with a value. Otherwise the list is simply
        /// left empty.
        /// </summary>
        private async Task GetPackageNumberList()
        {
            ClearPackgeList();
            PackageId = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<PackageDetail> result = null;
            PackageRegenateRequest filter;
            if (SiteId != null && SelectedPackageType != null)
            {
                filter = new PackageRegenateRequest
                {
                    SiteId = (int)SiteId,
                    PackageSubType = SelectedPackageType
                };
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.ReplicationCoreAPI.GetPackageList(filter, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    PackageNoList.AddRange(result);
                }
            }
        }

        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            // SiteId is set before the reload below starts, so the reload filters by the new site;
            // a cleared selection gives a null SiteId.
            SiteId = selectedSite?.Entity?.SiteId;

            RaiseCommandChanges();
            var refreshPackageDetails = GetPackageNumberList();

            if (SiteId != null)
            {
                // Values already in the list are skipped, so choosing another site does not add
                // duplicates.
                foreach (var package in Enum.GetValues(typeof(PackageSubType)))
                {
                    if (!PackageTypeList.Contains((PackageSubType)package))
                    {
                        PackageTypeList.Add((PackageSubType)package);
                    }
                }
            }
            else
            {
                if (PackageTypeList != null)
                {
                    PackageTypeList.Clear();
                }
            }
        }
        #endregion PrivateMethods

        #region Save / Refresh / Initialize
        /// <summary>
        /// Only dirtiness gates Save; the required fields are checked by Validate when the save
        /// runs.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        private async void Save()
        {
            await SavePackageNumber();
        }

        /// <summary>
        /// Nothing happens here when Validate fails. A cancelled call leaves result false and any
        /// other exception sets it false, so both are reported as failure. Since every exception
        /// from the call is caught, RemoveIsBusy is reached.
        /// </summary>
        private async Task SavePackageNumber()
        {
            bool result = false;
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    // The casts are reached only after Validate, whose rules require PackageId and
                    // SelectedPackageType to be set. The type is sent as the integer parsed from
                    // its enum key value, its sub type id.
                    result = await VMService.DataService.ReplicationCoreAPI.SavePackageGeneration((long)PackageId, int.Parse(EnumsHelper.GetKeyValue((PackageSubType)SelectedPackageType)), token);
                }
                catch (OperationCanceledException) { }
                catch (Exception) { result = false; }
                RemoveIsBusy();
                if(result)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Info, "Package generated successfully.");

                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Package generation failed!");
                }
                // Dirty state is cleared and the view closed after either outcome.
                ClearIsDirty();
                CloseAfterSave();

            }
        }
        /// <summary>
        /// The lists are created before the lookup, so PackageTypeList exists when its selection
        /// callback adds types.
        /// </summary>
        protected override void Initialise()
        {
            PackageNoList = new SpecialisedObservableCollection<PackageDetail>();
            PackageTypeList = new SpecialisedObservableCollection<PackageSubType>();
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            AddValidationRules();
        }
        #endregion Save / Refresh / Initialize

        #region Base Methods

        /// <summary>
        /// Re-evaluates SaveCommand whenever dirtiness changes, since CanSave reads only IsDirty.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            RaiseCommandChanges();
            base.OnIsDirtyChanged();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property so that raising the change does not create
            // the command.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while a load or save holds the busy flag.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }
        /// <summary>
        /// Setting SelectedPackageType to null goes through its setter, which starts
        /// GetPackageNumberList. With no type set, that call only clears PackageNoList and
        /// PackageId, and it completes without awaiting, before PackageNoList is set to null below.
        /// </summary>
        public override void Cleanup()
        {
            ClearIsDirty();
            ClearPackgeList();

            if(SiteListLookupControl != null)
            {
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }
            if (PackageTypeList != null && PackageTypeList.Any())
            {
                PackageNoList.Cleanup();
                PackageTypeList = null;
            }
            if(SelectedPackageType != null)
            {
                SelectedPackageType = null;
            }

            PackageNoList = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion Base Methods
    }
}
