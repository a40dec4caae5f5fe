/*
 * Tile view model that shows a crew training compliance list with a vessel-count header and opens
 * the onboard crewing personal details of the selected row with its documents tab selected.
 * Refresh clears the collection and adds rows only when the local list has items and a navigation
 * parameter was given, then calls the base refresh. The navigation command reads
 * SelectedCrewDetail, so a row must be selected first. Cleanup cleans up the collection and the
 * selection and drops every reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Dashboards.SSTechnicalManager;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel;

/// <summary>
/// Tile view model listing crew training compliance and opening a seafarer's documents.
/// </summary>
public class SeafarerDeclarationComplianceDetailsViewModel : BaseTileViewModel
{
    #region Constructors

    public SeafarerDeclarationComplianceDetailsViewModel()
    {
        // Refresh uses this collection without a null check when it sets IsResetGroup, so Refresh
        // must not run after Cleanup has set the field to null.
        _crewDetailList = new SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail>();
    }

    public SeafarerDeclarationComplianceDetailsViewModel(TechnicalManagerNavigationParameter navigationparameter) : this()
    {
        // The parameter is stored as given, possibly null, and Refresh reads it only to build the
        // header.
        _navigationparameter = navigationparameter;
    }

    #endregion

    #region Private Members
    private SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail> _crewDetailList;
    private EnvironmentalTrainingComplianceDetail _selectedCrewDetail;
    private string _header;
    private TechnicalManagerNavigationParameter _navigationparameter;
    private RelayCommand _navigateToCrewDetailCommand;
    #endregion Private Members

    #region Public Properties

    public SpecialisedObservableCollection<EnvironmentalTrainingComplianceDetail> CrewDetailList
    {
        get { return _crewDetailList; }
        set { Set(() => CrewDetailList, ref _crewDetailList, value); }
    }

    public EnvironmentalTrainingComplianceDetail SelectedCrewDetail
    {
        get { return _selectedCrewDetail; }
        set { Set(() => SelectedCrewDetail, ref _selectedCrewDetail, value); }
    }

    public string Header
    {
        get { return _header; }
        set { Set(() => Header, ref _header, value); }
    }

    public RelayCommand NavigateToCrewDetailCommand
    {
        // The command is built on first read and reused after that. Cleanup clears the field, so a
        // later read builds a new command.
        get { return _navigateToCrewDetailCommand ?? (_navigateToCrewDetailCommand = new RelayCommand(NavigateToCrewDetail)); }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// The method has no await, so it runs to completion synchronously. The busy count is added and
    /// removed around the load, and base.Refresh runs last.
    /// </summary>
    public override async void Refresh(object parameter)
    {
        AddIsBusy();

        try
        {
            if (CrewDetailList != null && CrewDetailList.Any())
            {
                // Item cleanup is skipped when the collection is empty.
                CrewDetailList.CleanupItems();
            }

            // Set before loading so grouping resets; cleared below when there is nothing to show.
            CrewDetailList.IsResetGroup = true;

            // The list is built empty here, so the else branch is the one that runs.
            List<EnvironmentalTrainingComplianceDetail> crewDetailList = new List<EnvironmentalTrainingComplianceDetail>();
            // The header also needs the navigation parameter, so a null parameter leaves the list
            // empty.
            if (crewDetailList != null && crewDetailList.Any() && _navigationparameter != null)
            {
                CrewDetailList.AddRange(crewDetailList);
                // For example, a VesselCount of 3 gives the header "3 vessel(s)".
                Header = _navigationparameter.VesselCount + " vessel(s)";
            }
            else
            {
                CrewDetailList.IsResetGroup = false;
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        base.Refresh(parameter);
    }

    /// <summary>
    /// SelectedCrewDetail is dereferenced without a check, so the command needs a selected row.
    /// </summary>
    private void NavigateToCrewDetail()
    {
        // Missing sign-on and relief dates fall back to DateTime's default value rather than null.
        OnboardCrewingStartParameter onboardCrewingStartParameter = new OnboardCrewingStartParameter
        {
            SetId = "VGRP00042587",
            VesselId = SelectedCrewDetail.VesselId,
            CrewId = SelectedCrewDetail.CrewId,
            SignOnDate = SelectedCrewDetail.SignOnDate ?? default(System.DateTime),
            SignedOffDate = SelectedCrewDetail.DueRelief ?? default(System.DateTime),
            IsDocumentsTabSelected = true
        };

        VMService.ModuleNavigationService.OnboardCrewing.NavigateToOnboardCrewPersonalDetailView(onboardCrewingStartParameter);
    }
    /// <summary>
    /// Cleans up owned items before dropping references so the tile can be released.
    /// </summary>
    public override void Cleanup()
    {
        if (_crewDetailList != null)
        {
            _crewDetailList.Cleanup();
            _crewDetailList = null;
        }
        if(_selectedCrewDetail != null)
        {
            _selectedCrewDetail.Cleanup();
            _selectedCrewDetail = null;
        }

        // Dropping the command and the parameter releases the references this tile holds before
        // the base cleanup runs.
        _navigateToCrewDetailCommand = null;
        _navigationparameter = null;
        base.Cleanup();
    }
    #endregion
}
