/*
 * Keeps the list of system areas mapped to an inspection template sub section, with a count of
 * rows not flagged as deleted. ExecuteAdd opens a multi-select hierarchy view, passing this list's
 * ID as parent and the live reference ids. The areas picked there arrive through a Messenger
 * registration on that same ID into AddSystemAreas, which appends new rows and notifies
 * ExternalChange. ExecuteDelete removes unsaved rows locally, or flags saved ones and awaits a
 * server delete. Only the constructor taking a navigation context registers for those messages.
 */
using System.Data;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTemplate;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer
{
    public class MappedSystemAreaListCollectionViewModel : BaseEntityCollection<InspectionTemplateSubSectionDetailViewModel>
    {
        public MappedSystemAreaListCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            Messenger.Default.Register<List<SystemAreaHierarchy>>(this, ID, AddSystemAreas);
        }

        public MappedSystemAreaListCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        private int _mappedSystemAreaCount;
        /// <summary>
        /// The setter raises no notification; UpdateCount sets the field and raises the change.
        /// </summary>
        public int MappedSystemAreaCount
        {
            get
            {
                return _mappedSystemAreaCount;
            } set { _mappedSystemAreaCount = value; }
        }

        protected override void ExecuteAdd()
        {
            // Only rows not flagged deleted are passed as already mapped, so an area deleted here
            // can be picked again.
            var navParameter = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                MappedSystemAreaIds = Items.Where(y => !y.IsDeleted).Select(x => x.ReferenceId).ToList(),
                PopupOrigin = "Sub Section",
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateMultiSelectHierarchyView(NavigationContext, navParameter);
        }

        protected override async Task ExecuteDelete(InspectionTemplateSubSectionDetailViewModel item)
        {
            // Acts on SelectedItem rather than on the item argument.
            if (SelectedItem != null)
            {
                // Rows with a server id stay in Items flagged deleted, so the count skips them,
                // and the server delete is awaited; rows without an id were never saved and are
                // removed outright.
                if (!string.IsNullOrWhiteSpace(SelectedItem.SdlId))
                {
                    SelectedItem.IsDeleted = true;
                    await DeleteMappedSystemArea();
                }
                else
                {
                    this.Remove(SelectedItem);
                }
            }

            // The count is refreshed after the delete finishes, without invoking ExternalChange.
            UpdateCount(false);
        }

        private void UpdateCount(bool raiseExternalChange)
        {
            _mappedSystemAreaCount = Items.Count(x => x.IsDeleted == false);
            this.RaisePropertyChanged(() => MappedSystemAreaCount);
            if (raiseExternalChange)
            {
                RaiseExternalChanges();
            }
        }

        private void AddSystemAreas(List<SystemAreaHierarchy> systemAreas)
        {
            // A null or empty list adds nothing but still reaches the count update below.
            if (systemAreas != null && systemAreas.Any())
            {
                systemAreas.ForEach(x =>
                {
                    // The reference id is the category id when present, otherwise the system area
                    // id; an area already in Items and not flagged deleted is not added again.
                    if (!Items.Any(y => !y.IsDeleted && y.ReferenceId == (x.CategoryId ?? x.SyaId)))
                    {
                        Add(new InspectionTemplateSubSectionDetailViewModel(NavigationContext)
                        {
                            Entity = new EvraTo.Contracts.Custom.Maintainer.InspectionTemplateSubSectionDetail
                            {
                                Description = x.SystemAreaName,
                                ReferenceId = x.CategoryId ?? x.SyaId,
                                IalIdType = EnumsHelper.GetKeyValue(SectionDetailType.SystemArea)
                            }
                        });
                    }
                });
            }
            // Passes true so the owner is notified through ExternalChange after an add.
            UpdateCount(true);
        }

        /// <summary>
        /// Callback invoked after areas are added; when it is null, nobody is notified.
        /// </summary>
        public Action ExternalChange;

        private void RaiseExternalChanges()
        {
            if (ExternalChange != null)
            {
                ExternalChange();
            }
        }

        private async Task DeleteMappedSystemArea()
        {
            if (SelectedItem != null)
            {
                // The selected row's dirty state is cleared before the delete request is sent.
                SelectedItem.ClearIsDirty();
            }
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            DeleteInspectionTemplateSectionDetailRequest request = new DeleteInspectionTemplateSectionDetailRequest()
            {
                SectionId = SelectedItem?.SecId,
                SectionDetailId = SelectedItem?.SdlId
            };

            try
            {
                // Cancellation leaves response null, so no success message appears; the finally
                // block pairs RemoveIsBusy with AddIsBusy.
                response = await VMService.DataService.SSMarineAPI.DeleteInspectionTemplateSectionDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Selected Mapped System Area is removed successfully.");
            }
        }
    }
}
