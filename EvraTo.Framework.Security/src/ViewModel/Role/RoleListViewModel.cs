/*
 * Searches access roles by name and vessel applicability and offers a print menu for role
 * permissions. Initialise creates the role collection and fills the applicability choices from
 * every ApplicableForVessels value, selecting the first. SearchRoles copies the filters onto the
 * collection and refreshes it. ClearSearch resets the filters and swaps in a new collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Security.ViewModel.Data;
using static EvraTo.Framework.Security.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Security.ViewModel.Role
{
  public class RoleListViewModel : BaseNavigationViewModel
  {
    #region Private Member Declarations

    private MenuItem _reports;
    private string _roleName;
    private RolesCollectionViewModel _roleList;
    private string _availableForVesselSelectedItem;
    private SpecialisedObservableCollection<ApplicableForVessels> _applicableForVesselsList;
    /// <summary>
    /// Nullable. When it is null, SearchRoles leaves the collection's IsApplicableForVessel
    /// unchanged.
    /// </summary>
    private ApplicableForVessels? _selectedApplicableType;

    private RelayCommand _printRolePermissionsReportCommand;
    private RelayCommand _searchRolesCommand;
    private RelayCommand _clearCommand;


    #endregion

    #region Commands

    public MenuItem Reports
    {
      get
      {
        // The menu is built once, on first read, and reused afterwards.
        return _reports ?? (_reports = GetReports());
      }
    }

    public string RoleName
    {
      get
      {
        return _roleName;
      }
      set
      {
        Set(() => RoleName, ref _roleName, value);
      }
    }

    public RolesCollectionViewModel RoleList
    {
      get
      {
        return _roleList;
      }
      set
      {
        Set(() => RoleList, ref _roleList, value);
      }
    }

    public string AvailableForVesselSelectedItem
    {
      get
      {
        return _availableForVesselSelectedItem;
      }
      set
      {
        Set(() => AvailableForVesselSelectedItem, ref _availableForVesselSelectedItem, value);
      }
    }

    public SpecialisedObservableCollection<ApplicableForVessels> ApplicableForVesselsList
    {
      get
      {
        return _applicableForVesselsList;
      }
      set
      {
        Set(() => ApplicableForVesselsList, ref _applicableForVesselsList, value);
      }
    }

    public ApplicableForVessels? SelectedApplicableType
    {
      get
      {
        return _selectedApplicableType;
      }
      set
      {
        Set(() => SelectedApplicableType, ref _selectedApplicableType, value);
      }
    }


    public RelayCommand PrintRolePermissionsReportCommand
    {
      get
      {
        return _printRolePermissionsReportCommand ?? (new RelayCommand(PrintRolePermissionsReport));
      }
    }

    public RelayCommand SearchRolesCommand
    {
      get
      {
        return _searchRolesCommand ?? (_searchRolesCommand = new RelayCommand(SearchRoles));
      }
    }

    public RelayCommand ClearCommand
    {
      get
      {
        return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
      }
    }

    #endregion

    #region Constructor

    public RoleListViewModel() : base("Access Role", "Access Role", new ResourceIcon("AccessRolesGeometry"))
    {
    }

    #endregion

    #region Command Methods

    private MenuItem GetReports()
    {
      // Holds a single Print entry bound to PrintRolePermissionsReportCommand, shown only at full
      // display size.
      List<MenuItem> menuItems = new List<MenuItem>
      {
        new MenuItem("Print", "Print Role Permissions", "PrintGeometry", PrintRolePermissionsReportCommand){DisplaySize=DisplaySize.FullOnly}
      };
      MenuItem reports = new MenuItem();
      reports.Items.AddRange(menuItems);
      return reports;
    }

    private void PrintRolePermissionsReport()
    {
      VMService.ModuleNavigationService.Security.NavigateRolePermissionsReportNavigationView(NavigationContext);
    }

    private void SearchRoles()
    {
      // Recreates the collection if Cleanup or an earlier step left it null.
      if (RoleList == null)
      {
        RoleList = new RolesCollectionViewModel(NavigationContext, IsVesselView);
      }
      RoleList.RoleName = RoleName;

      if (SelectedApplicableType.HasValue && RoleList != null)
      {
        // The enum's key value becomes a three-state filter: a negative value gives null, zero
        // gives false, and a positive value gives true. Example: a key converting to -1 gives
        // null.
        short enumValue = Convert.ToInt16(SelectedApplicableType.Value.GetKeyValue());
        if (enumValue < 0)
        {
          RoleList.IsApplicableForVessel = null;
        }
        else
          if (enumValue == 0)
        {
          RoleList.IsApplicableForVessel = false;
        }
        else
        {
          RoleList.IsApplicableForVessel = true;
        }
      }
      // Refresh runs only after both the name and applicability filters are set on the collection.
      RoleList.Refresh();
    }

    private void ClearSearch()
    {
      RoleName = null;
      // Restores the first enum value, the same default GetApplicableForVesselsList picks.
      SelectedApplicableType = ApplicableForVesselsList.FirstOrDefault();

      // A fresh collection replaces the old one and is not refreshed here.
      RoleList = new RolesCollectionViewModel(NavigationContext, IsVesselView);
    }

    #endregion

    #region Private Methods

    private void GetApplicableForVesselsList()
    {
      // The list follows Enum.GetValues order, which is sorted by underlying value, so
      // FirstOrDefault is the lowest value.
      ApplicableForVesselsList = new SpecialisedObservableCollection<ApplicableForVessels>(Enum.GetValues(typeof(ApplicableForVessels)).OfType<ApplicableForVessels>().ToList());
      if (ApplicableForVesselsList != null && ApplicableForVesselsList.Any())
      {
        SelectedApplicableType = ApplicableForVesselsList.FirstOrDefault();
      }
    }

    #endregion

    protected override void Initialise()
    {
      RoleList = new RolesCollectionViewModel(NavigationContext, IsVesselView);
      // Runs after RoleList exists and sets the default applicability selection.
      GetApplicableForVesselsList();
    }

    public override void Cleanup()
    {
      // Each owned object is cleaned before its reference is dropped, and base.Cleanup runs last.
      if (RoleList != null)
      {
        RoleList.Cleanup();
        RoleList = null;
      }

      if (ApplicableForVesselsList != null)
      {
        ApplicableForVesselsList.Cleanup();
        ApplicableForVesselsList = null;
      }

      SelectedApplicableType = null;
      AvailableForVesselSelectedItem = null;
      _searchRolesCommand = null;
      _clearCommand = null;
      _printRolePermissionsReportCommand = null;
      base.Cleanup();
    }
  }
}
