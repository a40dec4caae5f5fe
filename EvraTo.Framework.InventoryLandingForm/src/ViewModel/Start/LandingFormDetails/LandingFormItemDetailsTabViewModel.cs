/*
 * Details tab whose content depends on the landing form status. A form in Sent status gets a
 * read-only received-item view; any other status, or no parameter, gets the editable landing-form
 * view. Refresh always runs three steps in order: clean up the current view, choose and create a
 * new one, then refresh it. This way the old view is released before it is replaced.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Resource.LandingForm;
using EvraTo.Framework.Resource.Tabs;
using EvraTo.Framework.Resource.Tabs.Components;
using GridViewTitles = EvraTo.Framework.Resource.DataGrid.GridViewTitles;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails
{
    public class LandingFormItemDetailsTabViewModel : TabItemViewModel<LandingFormDetailResponseViewModel>
    {
        #region ParentNavigationData

        /// <summary>
        /// Passed into the editable view; it is not used by this class otherwise.
        /// </summary>
        private string _parentNavigationId;

        #endregion

        #region Bindings

        private TabContentViewModel _selectedView;
        public TabContentViewModel SelectedView
        {
            get => _selectedView;
            set => Set(() => SelectedView, ref _selectedView, value);            
        }

        #endregion

        #region Constructor / Populate
        public LandingFormItemDetailsTabViewModel(INavigationContext context, string parentNavigationId) : base(context, "DETAILS", true)
        {
            this._parentNavigationId = parentNavigationId;
        }

        /// <summary>
        /// Design-time constructor; a sample read-only view is created only when IsInDesignMode is
        /// true.
        /// </summary>
        public LandingFormItemDetailsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true)
        {
            if (IsInDesignMode)
            {
                SelectedView = new ReceivedItemTabContentViewModel();              
            }
        }
        #endregion


        #region Data / Initialisation

        /// <summary>
        /// The view is chosen from the Parameter property, not from the argument passed to this
        /// method.
        /// </summary>
        public override void Refresh(LandingFormDetailResponseViewModel parameter)
        {
            CleanupSelectedView();
            SetSelectedView();
            RefreshSelectedView();
        }

        private void SetSelectedView()
        {
            // The status is compared with the key value of LandingFormStatus.Sent. A match gives
            // the read-only view; any other status, or a null Parameter, falls through to the else
            // branch.
            if (Parameter != null && Parameter.StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Sent)) // Sent - Display read only Tab,
            {
                SelectedView = new ReceivedItemTabContentViewModel(NavigationContext, Parameter);
            }
            else // Default / Other Status
            {
                // With a null Parameter, this view receives null and RefreshView is also null
                // because of the ?. operator.
                SelectedView = new LandingFormTabContentViewModel(NavigationContext, Parameter, _parentNavigationId)
                {
                    RefreshView = Parameter?.RefreshView
                };                
            }
        }

        /// <summary>
        /// The null check covers a Refresh that runs before any view has been set.
        /// </summary>
        private void RefreshSelectedView()
        {
            if (_selectedView != null)
                _selectedView.Refresh();
        }

        /// <summary>
        /// Clears the backing field directly, so no change notification fires for the removal; the
        /// notification fires when SetSelectedView assigns the new view through the property.
        /// </summary>
        private void CleanupSelectedView()
        {
            if (_selectedView != null)
            {
                _selectedView.Cleanup();
                _selectedView = null;
            }
        }

        #endregion

        #region Clean Up

        public override void Cleanup()
        {
            CleanupSelectedView();
            base.Cleanup();
        }

        #endregion
    }
}
