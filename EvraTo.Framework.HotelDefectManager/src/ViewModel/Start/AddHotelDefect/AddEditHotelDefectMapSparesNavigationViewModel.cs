/*
 * Runs the popup where spare parts are picked for a hotel defect. When navigated to with a
 * dictionary, it reads the vessel, parent and component ids, the ids of parts already added and a
 * scheduled-task flag. It then builds a scrollable part collection and closes itself when that
 * collection reports that a part was added. Cleanup empties the part id list, then cleans up the
 * collection, and only then runs the base cleanup.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
/// <summary>
/// Namespace containing HotelDefectManager .
/// </summary>
/// 

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    ///  ViewModel to implement Map Spares View
    /// </summary>
    public class AddEditHotelDefectMapSparesNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _vesselId;
        private string _parentId;
        private  string _componentId;
        /// <summary>
        /// This is the same list object that came in through the navigation parameters, because a
        /// cast does not copy it, so clearing it in Cleanup also empties the caller's list.
        /// </summary>
        private List<string> _addedPartIds;
        private bool _isFromScheduledTask;
        private AddEditHotelDefectSparesScrollCollectionViewModel _partList;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Collection of Parts
        /// </summary>
        public AddEditHotelDefectSparesScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { this.Set(() => this.PartList, ref this._partList, value); }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// Constructor added for design instances.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214: MethodsShouldNotCallVirtual")]
        [SuppressMessage("Microsoft.Usage", "CA2214: AddEditHotelDefectMapSparesNavigationViewModel() Calls virtual method GetMoreParts")]
        public AddEditHotelDefectMapSparesNavigationViewModel()
            : base("Map Spare", "Map Spare", null)
        {
            // Get dummy data for the temporary view during development.
            if (IsInDesignMode)
            {
                // At design time only an empty collection is created, with the component checkbox
                // hidden.
                this.PartList = new AddEditHotelDefectSparesScrollCollectionViewModel() { IsComponentCheckboxVisible = false };
            }
        }

        #endregion
        /// <summary>
        /// close popup
        /// </summary>
        private void ClosePopUp()
        {
            // first check whether we can close this navigable item
            if (this.CanClose() == true)
            {
                // The popup stays open when CanClose returns false.
                CloseAfterSave();
            }
        }

        #region Methods

        /// <summary>
        /// Refresh method to initialise the map spares page
        /// </summary>
        /// <param name="parameter">Edit or Add Parameter</param>
        protected override void Refresh(object parameter)
        {
            // A null or non-dictionary parameter leaves every field and PartList unchanged.
            Dictionary<string, object> navigationParameters = parameter as Dictionary<string, object>;
            if (navigationParameters != null)
            {
                // The dictionary indexer throws KeyNotFoundException for a missing key, so all
                // five keys must be present. Convert.ToString turns a null value into an empty
                // string.
                this._vesselId = Convert.ToString(navigationParameters["VesselId"]);
                this._parentId = Convert.ToString(navigationParameters["ParentId"]);
                this._componentId = Convert.ToString(navigationParameters["ComponentId"]);
                // A null PartListKey value is replaced with a new empty list, so the collection
                // never receives null.
                this._addedPartIds = (List<string>)navigationParameters["PartListKey"] ?? new List<string>();
                // A null flag converts to false, which keeps the default title and hides the
                // component checkbox.
                this._isFromScheduledTask = Convert.ToBoolean(navigationParameters["IsFromScheduledTask"]);
                if (_isFromScheduledTask)
                {
                    this.Title = "Link Spare";
                }

                // The component checkbox is shown only when the popup was opened from a scheduled
                // task.
                this.PartList = new AddEditHotelDefectSparesScrollCollectionViewModel(this.NavigationContext, this._vesselId, this._componentId, this._parentId, _addedPartIds, true)
                {
                    IsComponentCheckboxVisible = this._isFromScheduledTask
                };
                // Adding a part in the collection calls ClosePopUp, which closes the popup only if
                // CanClose allows it.
                this.PartList.OnPartAdded += this.ClosePopUp;
            }
        }

        /// <summary>
        /// Clean up method
        /// </summary>
        public override void Cleanup()
        {
            if (this._addedPartIds != null)
            {
                this._addedPartIds.Clear();
                this._addedPartIds = null;
            }
            if (this._partList != null)
            {
                this._partList.Cleanup();
                this._partList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
