/*
 * Builds one row per e-permit section from the section lookups or the saved sections, then applies
 * the saved mappings to the matching rows. Initialise must be called after construction to fill
 * and map the rows. The constructor subscribes to role-list messages using this collection's ID as
 * the token. NavigateToMapUnmapRoles sends that same ID as ParentId, so the dialog's reply comes
 * back to MapRoleList and updates the selected section's roles. Cleanup unsubscribes and releases
 * the callbacks and the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonEPermitSectionCollection : BaseEntityCollection<EPermitSectionDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Invoked on every RaiseCommandChanges so an owner can react to any change in the
        /// sections.
        /// </summary>
        public Action ExternalChanges;
        private List<EPermitSectionDetail> _mappedSectionList;

        /// <summary>
        /// Receives the new selection before the base selection handling runs.
        /// </summary>
        public Action<EPermitSectionDetailViewModel> OnSelectedSectionChanged;
        private bool _isInViewMode;
        private int _applicableSectionsCount;
        private int _sectionsCount;
        private string _headerString;
        private List<MaintenanceAttributeLookup> _sections;
        private string _ssmId;
        #endregion

        #region Properties
        public bool IsInViewMode => _isInViewMode;

        /// <summary>
        /// Recomputed on each read as the number of rows marked applicable. It is 0 when Items is
        /// null.
        /// </summary>
        public int ApplicableSectionsCount => _applicableSectionsCount = Items?.Count(x => x.IsApplicableYes) ?? 0;

        /// <summary>
        /// In view mode only applicable rows are counted. Example: with 5 rows, 2 of them
        /// applicable, this gives 2 in view mode and 5 otherwise.
        /// </summary>
        public int SectionsCount => _sectionsCount = Items == null
            ? 0
            : IsInViewMode ? Items.Count(x => x.IsApplicableYes) : Items.Count;

        /// <summary>
        /// Gives "Section &amp; Role with COW " when SsmId has text and "Section &amp; Role "
        /// otherwise.
        /// </summary>
        public string HeaderString => _headerString = "Section & Role" +
                                        $"{(!string.IsNullOrWhiteSpace(SsmId) ? " with COW " : " ")}";

        public List<MaintenanceAttributeLookup> Sections => _sections;

        public string SsmId => _ssmId;

        #endregion

        #region Command
        private RelayCommand _mapUnmapRolesCommand;
        public RelayCommand MapUnmapRolesCommand
        {
            get
            {
                // Created on first use. Cleanup nulls it, so a later read builds a new one.
                return _mapUnmapRolesCommand ?? (_mapUnmapRolesCommand =
                    new RelayCommand(NavigateToMapUnmapRoles, CanNavigateToMapUnmapRoles));
            }
        }

        #endregion

        #region Ctr

        public CommonEPermitSectionCollection(INavigationContext context, List<EPermitSectionDetail> mappedSectionList) : base(context)
        {
            _mappedSectionList = mappedSectionList;
            
            Messenger.Default.Register<List<SecRoleResponse>>(this, ID,MapRoleList);
        }

        #endregion

        #region Method

        /// <summary>
        /// Refreshes the map command's can-execute state, notifies the owner, and re-raises both
        /// counts before the base refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            MapUnmapRolesCommand?.RaiseCanExecuteChanged();
            RaiseExternalChanges();
            RaisePropertyChanged(() => ApplicableSectionsCount);
            RaisePropertyChanged(() => SectionsCount);
            base.RaiseCommandChanges();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedSectionChanged?.Invoke(SelectedItem);
            base.OnSelectedItemChanged();
        }


        /// <summary>
        /// The counts are raised here because the rows were rebuilt without going through
        /// RaiseCommandChanges.
        /// </summary>
        public void Initialise()
        {
            InitialiseCollection();

            MapSections();


            RaisePropertyChanged(() => ApplicableSectionsCount);
            RaisePropertyChanged(() => SectionsCount);
            
        }
        
        /// <summary>
        /// Fills the collection with one row per section: the section lookups when they are known,
        /// otherwise the saved sections themselves. Rows start unmapped; MapSections copies the
        /// saved values onto them.
        /// </summary>
        private void InitialiseCollection()
        {
            Clear();
            if (_sections != null && _sections.Any())
            {
                AddRange(_sections.OrderBy(section => section.SortOrder).Select(section => new EPermitSectionDetailViewModel(new EPermitSectionDetail
                {
                    MlaIdSection = section.AttributeId,
                    SectionName = section.AttributeName,
                    SsmId = SsmId
                }, NavigationContext, false)));
            }
            else if (_mappedSectionList != null && _mappedSectionList.Any())
            {
                AddRange(_mappedSectionList.Where(section => !section.IsDeleted).Select(section => new EPermitSectionDetailViewModel(new EPermitSectionDetail
                {
                    MlaIdSection = section.MlaIdSection,
                    SectionName = section.SectionName,
                    SsmId = section.SsmId
                }, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Matches saved sections to rows by MlaIdSection and uses the first match. Matched rows
        /// take the saved ids, roles and HTML and become applicable. Unmatched rows keep their
        /// empty defaults.
        /// </summary>
        private void MapSections()
        {
            if (_mappedSectionList != null && _mappedSectionList.Any())
            {
                Items.ForEach(section =>
                {
                    var mappedSection = _mappedSectionList.FirstOrDefault(x => x.MlaIdSection == section.MlaIdSection);
                    if (mappedSection != null)
                    {
                        section.EpmId = mappedSection.EpmId;
                        section.EspId = mappedSection.EspId;
                        section.Entity.MappedRoleList = mappedSection.MappedRoleList;
                        section.EspHtml = mappedSection.EspHtml;
                        section.IsApplicableYes = true;
                        section.SsmId = mappedSection.SsmId;
                        section.MapRoleList();
                        //Note: Get Sequence number for View Mode only
                        if (IsInViewMode)
                            section.EspSequenceNo = mappedSection.EspSequenceNo;
                    }
                    // Runs for every row, matched or not, after the saved values are copied onto
                    // it.
                    section.SetStartMarkDirty();
                });
            }
            else
            {
                Items.ForEach(section => section.SetStartMarkDirty());
            }
        }

        /// <summary>
        /// Handles the role list sent back from the map/unmap dialog. With no selected section the
        /// roles are dropped, but commands and counts are still refreshed.
        /// </summary>
        private void MapRoleList(List<SecRoleResponse> rolesList)
        {
            if (SelectedItem != null)
            {
                SelectedItem.UpdateRoles(rolesList);
                AddIsDirty();
            }

            RaiseCommandChanges();
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        private bool CanNavigateToMapUnmapRoles()
        {
            // Roles can only be mapped for a section that is selected and marked applicable.
            return SelectedItem != null && SelectedItem.IsApplicableYes;
        }
        private void NavigateToMapUnmapRoles()
        {
            // RoleIds holds the ids of the section's non-deleted roles, or null when none remain.
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter
            {
                ParentId = ID,
                StatusName = SelectedItem?.SectionName,
                RoleIds = SelectedItem?.RoleList != null && SelectedItem.RoleList.Any(x => !x.IsDeleted)
                    ? SelectedItem.RoleList.Where(x => !x.IsDeleted).Select(x => x.EsrRoleId).ToList()
                    : null
            };

            VMService.ModuleNavigationService.Common.NavigateToMapUnmapRolesDialog(NavigationContext, parameter);
        }

        public override void Cleanup()
        {
            // Uses the same token and handler as the constructor's registration so that exactly
            // that subscription is removed.
            Messenger.Default.Unregister<List<SecRoleResponse>>(this, ID, MapRoleList);
            if (_sections != null)
            {
                _sections = null;
            }
            
            _mapUnmapRolesCommand = null;
            
            ExternalChanges = null;
            OnSelectedSectionChanged = null;

            base.Cleanup();
        }
        #endregion
    }
}
