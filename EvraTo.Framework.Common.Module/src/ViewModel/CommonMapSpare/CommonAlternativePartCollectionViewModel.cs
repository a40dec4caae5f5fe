/*
 * Holds the editable list of alternative part numbers for one vessel inventory item. The
 * constructor starts loading the alternative part types from the vessel service without waiting,
 * and wraps the supplied parts as rows at once, so AlternativeTypeList may still be null when the
 * first rows appear. Create makes an empty row tied to the inventory id and notifies
 * OnValueChanged. ValidateItem marks a row as a duplicate when another row has the same type, then
 * returns the row's own check. Cleanup drops the callback and the type list before the base
 * cleanup.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonAlternativePartCollectionViewModel : BaseEditableCollection<AlternativePartNumberViewModel>
    {
        #region Events

        /// <summary>
        /// Optional callback called with no arguments when Create runs; Cleanup sets it back to
        /// null so the subscriber is no longer referenced.
        /// </summary>
        public Action OnValueChanged;

        #endregion

        #region Fields

        /// <summary>
        /// Stamped onto each row made by Create as its VivId.
        /// </summary>
        private string _vesselInventoryId;
        private List<MaintenanceAttributeLookupViewModel> _alternativeTypeList;

        #endregion

        #region Constructor

        public CommonAlternativePartCollectionViewModel(INavigationContext context, List<AlternativePartNumber> alternativeParts, string vesselInventoryId) : base(context)
        {
            _vesselInventoryId = vesselInventoryId;
            // The task is not awaited, so the constructor goes on to add rows while the type
            // lookup is still running.
            var ddltask = GetAlternativeTypeList();
            if (alternativeParts != null && alternativeParts.Any())
            {
                // A null or empty list adds no rows; each supplied part is wrapped with the
                // context given to the constructor.
                AddRange(alternativeParts.Select(x => new AlternativePartNumberViewModel(x, context)).ToList());
            }
        }


        public CommonAlternativePartCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this parameterless constructor leaves the collection empty and
            // the type list unset.
            if (IsInDesignMode)
            {
                AlternativeTypeList = new List<MaintenanceAttributeLookupViewModel>()
                {
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                    {
                        AttributeName = "NATO",
                        AttributeId= "SYST00000001",
                    }, NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                    {
                        AttributeName = "SKU",
                        AttributeId= "SYST00000002",
                    }, NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                    {
                        AttributeName = "User Defined",
                        AttributeId= "SYST00000003",
                    }, NavigationContext.DesignContext()),
                };

                Add(new AlternativePartNumberViewModel(new AlternativePartNumber
                {
                    MlaId = "SYST00000001",
                    ApnValue = "11"
                }, NavigationContext.DesignContext()));

                Add(new AlternativePartNumberViewModel(new AlternativePartNumber
                {
                    MlaId = "SYST00000002",
                    ApnValue = "15"
                }, NavigationContext.DesignContext()));
            }
        }

        #endregion

        #region Create & ValidateItem

        protected override void Cancel(AlternativePartNumberViewModel item, IDictionary<string, object> oldValues)
        {
            // The row's dirty state is cleared before the base cancel runs; a null row skips
            // straight to the base call.
            if (item != null)
            {
                item.ClearIsDirty();
            }

            base.Cancel(item, oldValues);
        }

        private async Task GetAlternativeTypeList()
        {
            AddIsBusy();
            // Any earlier type lookup still in flight is cancelled before a fresh token is made
            // for this one.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<MaintenanceAttributeLookup> alternatePartList = null;

            try
            {
                alternatePartList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>
                {
                    MaintenanceAttributeLookupCode.APPV //Alternate Part Type
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Mute it by design
            }
            finally
            {
                // The busy counter added above is released whether the call succeeded, was
                // cancelled or threw.
                RemoveIsBusy();
            }

            // A cancelled, null or empty result leaves AlternativeTypeList as it was rather than
            // clearing it.
            if (alternatePartList != null && alternatePartList.Any())
            {
                AlternativeTypeList = alternatePartList.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }

        public override object Create()
        {
            // The subscriber is told before the new row is constructed, on every call.
            RaiseValueChanged();

            // IsDeleted starts false and VivId links the new row to the inventory item given to
            // the constructor; all other fields are left at their defaults.
            return new AlternativePartNumberViewModel(new AlternativePartNumber
            {
                IsDeleted = false,
                VivId = _vesselInventoryId
            }, NavigationContext);
        }

        protected override bool ValidateItem(AlternativePartNumberViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row is rejected outright and no duplicate check is made.
            if (item != null)
            {
                // Only the type is compared, so each alternative part type may appear once per
                // item whatever its value. A row whose MlaId is null is compared without throwing.
                item.IsDuplicate = Items.Any(x => !x.Equals(item) && object.Equals(x.MlaId, item.MlaId));

                // IsDuplicate has already been set when Validate runs, and the row's own Validate
                // result becomes this method's result.
                return item.Validate();
            }
            return false;
        }


        #endregion

        #region private Methods

        private void RaiseValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if(OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            
            // Clearing before nulling empties the list for anyone still holding the same
            // reference; the setter then raises a change notice for null.
            if (AlternativeTypeList != null)
            {
                AlternativeTypeList.Clear();
                AlternativeTypeList = null;
            }

            base.Cleanup();
        }
        #endregion

        public List<MaintenanceAttributeLookupViewModel> AlternativeTypeList
        {
            get { return _alternativeTypeList; }
            // Every assignment raises PropertyChanged, even when the same list is set again.
            set
            {
                _alternativeTypeList = value;
                RaisePropertyChanged(() => AlternativeTypeList);
            }
        }
    }
}
