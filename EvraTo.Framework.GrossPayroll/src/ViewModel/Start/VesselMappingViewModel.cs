/*
 * Holds the search criteria for mapping a vessel together with a vessel lookup control. The
 * navigation-context constructor builds the lookup and hands it a selection callback. When the
 * lookup's selection changes, the handler copies the chosen vessel's name into VesselName, or an
 * empty string when nothing is selected. It then passes the same selection on to the action the
 * caller supplied. The parameterless constructor builds neither, leaving VesselNameLookup and the
 * action null. Cleanup clears the selected lookups, cleans up and releases the lookup control and
 * drops the callback before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class VesselMappingViewModel:BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Caller-supplied callback that receives every lookup selection, including null. It may be
        /// null and is checked before each call.
        /// </summary>
        private Action<BaseScrollItem<VesselLookupWrapper>> _selectionAction;
        private VesselLookupControlViewModel _vesselNameLookup;
        private string _vesselName;
        private string _vesselFlag;
        private string _vesselType;

        private Lookup _selectedFlagList;
        private Lookup _selectedTypeList;
        #endregion

        #region Property Declaration
        /// <summary>
        /// Vessel list lookup control
        /// </summary>
        public VesselLookupControlViewModel VesselNameLookup
        {
            get { return _vesselNameLookup; }
            set { Set(() => VesselNameLookup, ref _vesselNameLookup, value); }
        }


        /// <summary>
        /// Vessel name binded to search criteria
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        
        /// <summary>
        /// Vesselflag binded to search criteria
        /// </summary>
        public string VesselFlag
        {
            get { return _vesselFlag; }
            set { Set(() => VesselFlag, ref _vesselFlag, value); }
        }
       
        /// <summary>
        /// Vesseltype binded to search criteria
        /// </summary>
        public string VesselType
        {
            get { return _vesselType; }
            set { Set(() => VesselType, ref _vesselType, value); }
        }

        /// <summary>
        /// lookup combobox for search criteria
        /// </summary>
        public Lookup SelectedFlagList
        {
            get { return _selectedFlagList; }
            set { Set(() => SelectedFlagList, ref _selectedFlagList, value); }
        }
        
        /// <summary>
        /// lookup combobox for search criteria
        /// </summary>
        public Lookup SelectedTypeList
        {
            get { return _selectedTypeList; }
            set { Set(() => SelectedTypeList, ref _selectedTypeList, value); }
        }

        private string _flag;
        /// <summary>
        /// Separate from VesselFlag and VesselType, and nothing in this class assigns Flag or Type.
        /// </summary>
        public string Flag
        {
            get { return _flag; }
            set { Set(() => Flag, ref _flag, value); }
        }

        private string _type;
        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselMappingViewModel"/> class.
        /// </summary>
        public VesselMappingViewModel(INavigationContext navigationContext, Action<BaseScrollItem<VesselLookupWrapper>> selectionAction) : base (navigationContext)
        {            
            // The lookup is created before _selectionAction is assigned, so a selection callback
            // arriving before the next line runs finds the action null and is not forwarded.
            VesselNameLookup = new VesselLookupControlViewModel(NavigationContext, VesselNameLookupControl_SelectedItemChanged, true,false, false, true);           
            _selectionAction = selectionAction;
        }

        #endregion

        /// <summary>
        /// Leaves the lookup and callback null, so in this form the handler is never wired to any
        /// lookup.
        /// </summary>
        public VesselMappingViewModel()
        {

        }

        #region Private methods                       

        /// <summary>
        /// Runs for every selection change in the lookup, and a cleared selection arrives as null.
        /// </summary>
        private void VesselNameLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                // The vessel name is read two Entity levels below the scroll item.
                VesselName = selectedItem.Entity.Entity.VesselName;
            }
            else
            { 
                // An empty string rather than null, so the bound name field shows blank when the
                // selection is cleared.
                VesselName = "";
            }

            if (_selectionAction !=null)
            {
               // Forwards the same item the lookup raised, null included, after VesselName has
               // already been updated.
               _selectionAction(selectedItem);
            }
        }

        #endregion


        #region Override

        public override void Cleanup()
        {
            if (SelectedFlagList != null)
            {
                SelectedFlagList = null;
            }

            if (SelectedTypeList != null)
            {
                SelectedTypeList = null;
            }

            // The lookup control is cleaned up before the reference is dropped, so its own
            // resources are released first.
            if (VesselNameLookup != null)
            {
                VesselNameLookup.Cleanup();
                VesselNameLookup = null;
            }      
                  
            // Dropping the callback means no selection can reach the caller after cleanup.
            _selectionAction = null;
                        
            base.Cleanup();
        }
        #endregion
    }
}
