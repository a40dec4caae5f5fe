/*
 * Drives the side list of insurance records for one vessel and tracks which record is selected.
 * Refresh reads the vessel and record ids from the navigation parameter. GetItems then fetches
 * that vessel's previews, selects the record matching a pending PviId or else the first one, and
 * returns the whole list in one result. A selection change re-evaluates CopyCommand and publishes
 * a page URL carrying the same VesselId and PviId keys that Refresh reads. Entity create and
 * update events store the ids and reload, and the action menu offers Add and Renew only when the
 * module permission is granted.
 */
#region Usings

using System;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Helpers;
using System.Linq;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module;

#endregion

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class InsuranceMaintainerStartItemsViewModel :
        SideListViewModel<InsuranceMaintainerPreviewViewModel>
    {
        #region Private variables

        /// <summary>
        /// Record id to select on the next load. GetItems clears it once used, so later reloads
        /// keep the user's current selection.
        /// </summary>
        private string _pviId;
        /// <summary>
        /// Vessel whose records are listed. While it is null or whitespace, GetItems returns an
        /// empty result and AddInsurance does nothing.
        /// </summary>
        private string _vesId;

        private RelayCommand _copyCommand = null;

        #endregion

        #region Command

        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Design-time constructor. The three sample items are added only when running inside the
        /// designer.
        /// </summary>
        public InsuranceMaintainerStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Insurance")
        {
            if (IsInDesignMode)
            {
                Add(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview { InsuredBy = "C", BrokerName="EvraTo", HMStartDate=new System.DateTime(2021,5,1), HMEndDate=new System.DateTime(2022,4,30)}, 
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                Add(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview { InsuredBy = "V", BrokerName = "Brokerline", PIStartDate = new System.DateTime(2020, 5, 1), PIEndDate = new System.DateTime(2021, 4, 30) }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                Add(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview { InsuredBy = "C", BrokerName = "EvraTo", HMStartDate = new System.DateTime(2019, 5, 1), HMEndDate = new System.DateTime(2020, 4, 30) }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        public InsuranceMaintainerStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Insurance")
        {            
           
        }

        #endregion

        #region Overrides

        protected override async Task<ScrollResult<List<InsuranceMaintainerPreviewViewModel>>> GetItems(
            PagedRequest request,
            object parameter,
            System.Threading.CancellationToken token)
        {
            // Starts as an empty list, so a cancelled call leaves it untouched and falls through
            // to the empty result.
            List<InsuranceMaintainerPreview> response = new List<InsuranceMaintainerPreview>();

            if (!string.IsNullOrWhiteSpace(_vesId))
            {
                try
                {
                    response = await VMService.DataService.
                        MaintainerService.GetInsuranceMaintainerPreview(_vesId, token);                   
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Any())
                {
                    var data = response.Select(x => new InsuranceMaintainerPreviewViewModel(x, NavigationContext)).ToList();
                    
                    // A pending id selects its match: with P1 and P2 loaded and _pviId set to P2,
                    // P2 is selected. If nothing matches, the selection becomes null, and the next
                    // check turns that into the first item.
                    if (!string.IsNullOrEmpty(_pviId))
                    {
                        SelectedItem = data.Where(x => x.PviId == _pviId).FirstOrDefault();
                        _pviId = null;
                    }

                    // Without a pending id, an existing selection is kept; only an empty selection
                    // falls back to the first item.
                    if (SelectedItem == null)
                    {
                        SelectedItem = data.FirstOrDefault();
                    }

                    // The entire list is returned in a single result built from data and
                    // data.Count; the paging request is not used to split it.
                    return new ScrollResult<List<InsuranceMaintainerPreviewViewModel>>(data, 1, data.Count, data.Count, 1);
                }
                else
                    return ScrollResult<List<InsuranceMaintainerPreviewViewModel>>.
                            EmptyResult();
            }
            else
                return ScrollResult<List<InsuranceMaintainerPreviewViewModel>>.
                            EmptyResult();
        }

        /// <summary>
        /// A created record becomes the pending selection and its vessel becomes the current one,
        /// then the list reloads.
        /// </summary>
        protected override void EntityCreated(InsuranceMaintainerPreviewViewModel item)
        {
            if (item != null)
            {
                _pviId = item.PviId;
                _vesId = item.VesId;
                Refresh(_vesId);
            }
            base.EntityCreated(item);
        }
        /// <summary>
        /// CanCopy depends on SelectedItem, so the copy command is raised here before the base
        /// handler and the URL update run.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (CopyCommand != null) CopyCommand.RaiseCanExecuteChanged();
            base.OnSelectedItemChanged();
            SetUrl();
        }

        protected override void EntityUpdated(InsuranceMaintainerPreviewViewModel item)
        {
            // An update triggers a reload only when a vessel is already known; the updated record
            // is then selected again after loading.
            if (item != null && !string.IsNullOrWhiteSpace(_vesId))
            {
                _pviId = item.PviId;
                Refresh(_vesId);
            }
            base.EntityUpdated(item);
        }

        /// <summary>
        /// A key missing from the transformed parameter keeps the previous value. For example, a
        /// parameter with only VesselId keeps the pending PviId. A null transform result skips the
        /// base refresh entirely.
        /// </summary>
        public override void Refresh(object parameter)
        {
            var parameters = InsuranceViewModelLocator.ParameterTransform.Transform(parameter);
            if (parameters != null)
            {
                if (parameters.ContainsKey("VesselId"))
                {
                    _vesId = parameters["VesselId"].ToString();
                }
                if (parameters.ContainsKey("PviId"))
                {
                    _pviId = parameters["PviId"].ToString();
                }
                
                // The base refresh receives the vessel id rather than the raw parameter.
                base.Refresh(_vesId);
            }
        }
        protected override MenuItem CreateActions()
        {
            MenuItem root = new MenuItem();
            // Both actions depend on this one permission check. Without the permission, the root
            // is returned with no items.
            var isAllowed = VMService.ModuleService.GetSecurityKey("Insurance", "E93FC9EE-6BE6-487D-87C4-EE712EEE2FDE");

            if (isAllowed.Permission)
            {
                // Add uses a plain command with no CanExecute, so it always looks enabled;
                // AddInsurance itself checks _vesId.
                MenuItem add = new MenuItem("Add", "Add", "PlusGeometry", new RelayCommand(AddInsurance))
                {
                    DisplaySize = DisplaySize.Small
                };
                root.Items.Add(add);

                // Renew reuses CopyCommand, so it is enabled only while a record is selected.
                MenuItem renew = new MenuItem("Renew", "Renew", "RenewGeometry", CopyCommand)
                {
                    DisplaySize = DisplaySize.Small
                };
                root.Items.Add(renew);
            }            
            return root;
        }

        #endregion

        #region Private methods
        #region Utilities
        #region Copy methods

        #region Can Copy
        private bool CanCopy()
        {
            return this.SelectedItem != null;
        }
        #endregion

        #region Copy
        private void Copy()
        {
            if (this.SelectedItem != null)
            {
                // Opens the copy choice view and passes OnCopy as the callback that receives the
                // chosen parts.
                VMService.ModuleNavigationService.Insurance.CopyInsuranceDetailsView(NavigationContext, OnCopy);
            }
        }

        private void OnCopy(bool isHmSelected, bool isPiSelected)
        {
            if (this.SelectedItem != null)
            {
                VMService.ModuleNavigationService.Insurance.AddEditInsuranceDetailsView(NavigationContext,this.SelectedItem.PviId,true,isPiSelected,isHmSelected);
            }
        }

        #endregion
        #endregion

        #region Add Insurance
        private void AddInsurance()
        {
            if (!string.IsNullOrWhiteSpace(_vesId))
            {
                // For a new record, an empty PviId and all three flags false are passed.
                VMService.ModuleNavigationService.Insurance.AddEditInsuranceDetailsView(NavigationContext, string.Empty, false, false, false);
            }
        }
        #endregion
        #region Set URL
        private void SetUrl()
        {
            // Nothing is published when the selection is cleared.
            if (SelectedItem != null)
            {
                // Uses the same VesselId and PviId keys that Refresh looks up.
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("VesselId", SelectedItem.VesId);
                param.Add("PviId", SelectedItem.PviId);
                ModuleSourceDataContext<string, string> dataContext = new ModuleSourceDataContext<string, string>(SelectedItem.VesId, SelectedItem.PviId);

                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(dataContext),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "Insurance",
                        ViewName = "InsuranceMaintainerStartView",
                        Param = param
                    }
                });
            }
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // The command field is nulled so a later read of CopyCommand builds a new command.
            _copyCommand = null;
            base.Cleanup();
        }
        #endregion
        #endregion
        #endregion
    }
}
