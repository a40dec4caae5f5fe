/*
 * Row view model for one link shown against a break in passage. It holds the link's display data,
 * lets the user unlink it after a confirmation, and opens the linked defect in view mode.
 * Unlinking removes nothing itself: it only sets IsDeleted, and the owner learns of the change
 * through the OnIsDeletedChanged callback. The public vessel, system area, component, port call
 * and voyage fields are read only when navigating, so the owner must fill them after construction
 * and before the view command runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows.Media;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class BreakInPassageLinksViewModel : BaseViewModel
    {   
        /// <summary>
        /// Called by the IsDeleted setter only when the value actually changes; when it is null the
        /// call is skipped.
        /// </summary>
        public Action OnIsDeletedChanged;
        public string VesId; 
        public string VesName;
        public string SystemAreaId;
        public string PtrId;
        /// <summary>
        /// Sets the origin passed on navigation: true marks the defect as opened from a port call
        /// event, and false marks it as opened from a break in passage.
        /// </summary>
        public bool IsFromPortCall;
        public PortcallHeaderDetailResponse PortCallHeader;
        public VoyageListParameter VoyageListParameter;

        // variables 
        private string _vmaId;
        private string _linkId;
        private string _linkName;
        private string _linkStatus;
        private bool isDeleted;
        private SolidColorBrush _backgroundColor;
        private string _responsibility;
        private string _componentName;
        private DateTime? _dueDate;
        private string _linkType;  

        //variable commands
        private RelayCommand _unLinkCommand;  
        private RelayCommand _navigateToViewLinkCommand;

        // define properties
        public string VmaId
        {
            get { return _vmaId; }
            set { Set(() => VmaId, ref _vmaId, value); }
        }
        public string LinkId
        {
            get { return _linkId; }
            set { Set(() => LinkId, ref _linkId, value); }
        }
        public string LinkName
        {
            get { return _linkName; }
            set { Set(() => LinkName, ref _linkName, value); }
        }
        public string LinkStatus
        {
            get { return _linkStatus; }
            set { Set(() => LinkStatus, ref _linkStatus, value); }
        }
        public bool IsDeleted
        {
            get { return isDeleted; }
            set
            {
                // The callback runs only when Set reports a real change, so setting IsDeleted to
                // true twice notifies the owner once.
                if (Set(() => IsDeleted, ref isDeleted, value))
                {
                    if (OnIsDeletedChanged != null)
                    {
                        OnIsDeletedChanged();
                    }
                }
            }
        }
        public SolidColorBrush BackgroundColor
        {
            get { return _backgroundColor; }
            set { Set(() => BackgroundColor, ref _backgroundColor, value); }
        }
        public string Responsibility
        {
            get { return _responsibility; }
            set { Set(() => Responsibility, ref _responsibility, value); }
        }
        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(() => DueDate, ref _dueDate, value); }
        }
        public string LinkType
        {
            get { return _linkType; }
            set { Set(() => LinkType, ref _linkType, value); }
        }
        
        // define commands
        public RelayCommand UnLinkCommand
        {
            get
            {
                // Created on first read and then cached; CanUnlink makes it unavailable once the
                // row is marked deleted.
                return _unLinkCommand ?? (_unLinkCommand = new RelayCommand(UnLink, CanUnlink));
            }
        }         
        public RelayCommand NavigateToViewLinkCommand
        {
            get
            {
                return _navigateToViewLinkCommand ?? (_navigateToViewLinkCommand = new RelayCommand(NavigateToViewLink));
            }
        }

        // define construtor
        public BreakInPassageLinksViewModel(INavigationContext context, string linkId, string linkname, string linkStatus, DateTime? dueDate, string responsibility, string componentName, string vmaId) : base(context)
        {
            // Values are assigned through the properties, so each one raises its change
            // notification; the navigation fields are not constructor arguments and stay null or
            // false until the owner sets them.
            LinkId = linkId;
            LinkName = linkname;
            LinkStatus = linkStatus;
            DueDate = dueDate;
            Responsibility = responsibility;
            ComponentName = componentName;
            VmaId = vmaId;
        }

        // define commands action  
        private bool CanUnlink()
        {
            return !IsDeleted;
        }

       
        /// <summary>
        /// The confirmation completes through a callback. IsDeleted is set only inside Closed, and
        /// only when the dialog returns a boxed true; false, null or any other value leaves the row
        /// linked.
        /// </summary>
        private void UnLink()
        {
            this.VMService.DialogService.Confirm(new DialogParameters
            {
                Content = "Do you want to unlink?",
                Closed = (value) =>
                {
                    if (object.Equals(value, true))
                    {
                        IsDeleted = true;
                    }
                }           
            });
        }
        /// <summary>
        /// Opens the linked defect in view mode, with the vessel, system area and component of the
        /// break and the port call or voyage it was raised from.
        /// </summary>
        private void NavigateToViewLink()
        {
            // Both flags come from IsFromPortCall, so exactly one of IsFromBreakInPassage and
            // IsFromPortCallEvent is true; PtrId is passed as the component id.
            AddDefectNavigationViewParameters parameters = new AddDefectNavigationViewParameters
            {
                VesselId = VesId,
                VesselName = VesName,
                SystemAreaId = SystemAreaId,
                ComponentId = PtrId,
                DefectWorkOrderId = LinkId,
                IsViewMode = true,
                IsFromBreakInPassage = !IsFromPortCall,
                IsFromPortCallEvent = IsFromPortCall,
                PortCallHeader = PortCallHeader,
                voyageListParameter = VoyageListParameter
            };
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameters);
        }

        public override void Cleanup()
        {
            // Clearing the cached commands means a later read of either command property builds a
            // new one. The callback is cleared so the owner is no longer called after cleanup.
            _unLinkCommand = null;
            _navigateToViewLinkCommand = null;
            OnIsDeletedChanged = null;
            PortCallHeader = null;
            VoyageListParameter = null; 
            base.Cleanup();
        } 
    }
}
