/*
 * Loads the catalogue data for a requisition wizard step and acts on it: the components mapped to
 * the selected catalogue on the vessel, a section tree for that catalogue, and the catalogue items
 * for the chosen section. Choosing a section node clears the item list, sets its SectionId and
 * reloads it. When the catalogue has no sections, items are loaded without building a tree. The
 * section and item image previews share one download-and-open path, the catalogue link opens in a
 * background process, and the Next step maps the chosen component onto new basket lines. Each
 * server call is wrapped in an AddIsBusy/RemoveIsBusy pair, and a cancelled call is ignored rather
 * than reported.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddSparesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region load data
        /// <summary>
        /// Fills MappedComponents and picks a default component. The server is called only when a
        /// catalogue id and a vessel id are both present; otherwise result stays null and the
        /// no-components branch runs.
        /// </summary>
        private async Task GetCatalogueMappedComponent(System.Threading.CancellationToken cancellationToken)
        {
            List<CatalogueMappedComponentResponse> result = null;

            string catType = _catalogueHeaderDetail != null ? _catalogueHeaderDetail.CatType : EnumsHelper.GetDescription(_orderLineParameters.OrderType);

            // The request is built before the guard, so CatId may be null here; such a request is
            // never sent because the guard below rejects a blank CatId.
            CatalogueMappedComponentRequest request = new CatalogueMappedComponentRequest { VesId = _vesselId, CatId = SelectedCatalogue?.CatId };

            try
            {
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.SSCatalogueAPI.GetCatalogueMappedComponents(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Clearing first keeps a component from the previous catalogue from staying selected
            // when the new list differs.
            SelectedCatalogueComponent = null;
            if (result != null && result.Any())
            {
                MappedComponents = new SpecialisedObservableCollection<CatalogueMappedComponentResponse>(this.NavigationContext, result);

                // Selection order: the component id passed in the order line parameters wins when
                // it appears in the list; otherwise the first component flagged
                // IsMappedToCatalogue; otherwise none. For example, with parameter id "C2" and
                // list [C1 mapped, C2], C2 is chosen; with parameter id "C9", C1 is chosen.
                if (!string.IsNullOrWhiteSpace(_orderLineParameters.ComponentId))
                {
                    SelectedCatalogueComponent = MappedComponents.FirstOrDefault(x => x.ComponentId == _orderLineParameters.ComponentId);
                }
                if (SelectedCatalogueComponent == null)
                {
                    SelectedCatalogueComponent = MappedComponents.FirstOrDefault(x => x.IsMappedToCatalogue);
                }
            }
            else
            {
                MappedComponents = null;


                // Also shown when the call was skipped or cancelled, since every one of those
                // paths leaves result null.
                VMService.DialogService.Alert("Selected catalogue has no mapped components.");
            }
            if (SelectedCatalogue != null)
            {
                // Records on the catalogue object whether any mapped component came back, so the
                // flag matches the list just assigned.
                SelectedCatalogue.AreComponentMapped = MappedComponents != null && MappedComponents.Any();
            }
        }

        /// <summary>
        /// Builds the section tree for SelectedCatalogue, which must be non-null because its CatId
        /// is read straight away. The busy marker covers only the server call, not the tree
        /// building.
        /// </summary>
        private async Task GetCatalogueSectionDetail(System.Threading.CancellationToken cancellationToken)
        {
            List<CatalogueSectionDetail> result = null;
            string catalogueId = SelectedCatalogue.CatId;
            AddIsBusy();
            try
            {
               result = await  VMService.DataService.VesselServiceCoreAPI.GetCatalogueSectionDetail(catalogueId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // The collection is reused across catalogues: it is cleared and given a single
                // synthetic root node, built from an empty detail and labelled with the catalogue
                // name, under which all parent sections hang.
                if (SectionsGroupTree == null)
                {
                    SectionsGroupTree = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(this.NavigationContext);
                }

                SectionsGroupTree.Clear();
                SectionsGroupTree.Add(new CatalogueSectionDetailViewModel(new CatalogueSectionDetail(),NavigationContext,  RaiseCommandChanges, null)
                {
                    SectionsName = SelectedCatalogue.CatalogName,
                    IsExpanded = true
                });
                IsSectionGroupBoxVisible = true;

                // Rows are sorted by parent section name before grouping, so the groups follow the
                // order of each parent's first name. For example, rows (B, p2), (A, p1), (A, p1)
                // give group p1 and then group p2.
                var catalogeData = result.OrderBy(y => y.ParentSectionName).GroupBy(x => x.ParentSectionId).ToList();


                if (SectionsGroupTree.FirstOrDefault().ChildSectionGroup == null)
                {
                    SectionsGroupTree.FirstOrDefault().ChildSectionGroup = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>();
                }

                foreach (var record in catalogeData)
                {
                    // Groups with a blank parent id are skipped, so rows without a parent section
                    // do not appear in the tree.
                    if (record.Any() && !string.IsNullOrWhiteSpace(record.Key) && result.Any(x => x.ParentSectionId == record.Key))
                    {
                        // The first row of the group supplies the fields shown on the parent node;
                        // the other rows only feed its children.
                        var data = result.FirstOrDefault(x => x.ParentSectionId == record.Key);

                        SectionsGroupTree.FirstOrDefault()
                    .ChildSectionGroup
                    .Add(new CatalogueSectionDetailViewModel(data,NavigationContext, RaiseCommandChanges, data.ParentSectionId)
                    {
                        SectionsName = data.ParentSectionName,
                        SectionsId = data.ParentSectionId,
                        IsRootNode = true,
                        ParentSectionId = data.ParentSectionId,
                        ParentSectionName = data.ParentSectionName,
                        SectionDocumentId =  data.SectionDocumentId,
                        SectionCloudDocumentStatus = data.SectionCloudDocumentStatus,
                        ChildSectionGroup = record.Key == "Unassigned" ?
                        new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>() :
                        new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(GetSubSectionCategory(result.Where(x => x.ParentSectionId == record.Key).ToList()))
                    }
                  );
                    }
                }

                if (SectionsGroupTree.Any())
                {
                    // After a rebuild the synthetic root node becomes the selected node.
                    SelectedSectionGroup = SectionsGroupTree.FirstOrDefault();
                }
            }
            else
            {
                // With no sections the section box is hidden and items are loaded straight away.
                IsSectionGroupBoxVisible = false;
                await GetCatalogItems();

            }
        }

        /// <summary>
        /// Reloads the catalogue item list under the busy marker. If the list does not exist
        /// nothing is loaded, but the command states are still refreshed.
        /// </summary>
        private async Task GetCatalogItems()
        {
            if (CataloguePartList != null)
            {
                AddIsBusy();

                try
                {
                    await CataloguePartList.GetCatalogItems();

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            RaiseCommandChanges();
        }


        /// <summary>
        /// Turns one parent's rows into child nodes, one per distinct SectionId, sorted by section
        /// name. The first row for each id supplies the node's fields. SectionsParentId is set to
        /// the group key, which is the section's own id.
        /// </summary>
        private List<CatalogueSectionDetailViewModel> GetSubSectionCategory(List<CatalogueSectionDetail> sections)
        {
            List<CatalogueSectionDetailViewModel> details = new List<CatalogueSectionDetailViewModel>();

            var catalogeData = sections.OrderBy(y => y.SectionName).GroupBy(x => x.SectionId).ToList();


            foreach (var record in catalogeData)
            {
                if (record.Any() && sections.Any(x => x.SectionId == record.Key))
                {
                    var data = sections.FirstOrDefault(x => x.SectionId == record.Key);

                    details.Add(new CatalogueSectionDetailViewModel( data, NavigationContext, RaiseCommandChanges,data.SectionId)
                    {
                        SectionsName = data.SectionName,
                        SectionsId = data.SectionId,
                        SectionsParentId = record.Key,
                        ParentSectionId = data.ParentSectionId,
                        ParentSectionName = data.ParentSectionName,
                        SectionDocumentId = data.SectionDocumentId,
                        SectionCloudDocumentStatus = data.SectionCloudDocumentStatus,
                    });
                }
            }

            return details;
        }
        #endregion load data

        #region OnSelectActions

        /// <summary>
        /// Fire-and-forget wrapper for a synchronous caller; the returned task is discarded, so
        /// exceptions from it are not observed here.
        /// </summary>
        private void OnSelectionSectionGroupChanged()
        {
            _ = OnSelectionSectionGroupChangedAsync();
        }
        /// <summary>
        /// Does nothing unless both a section node and an item list exist. The command refresh and
        /// the reset of ShowSelectedLinesParts at the end run in every case.
        /// </summary>
        private async Task OnSelectionSectionGroupChangedAsync()
        {
            if (SelectedSectionGroup != null && CataloguePartList != null)
            {
                // The list is cleared and retargeted before reloading, so items from the previous
                // section are not shown while the load runs.
                CataloguePartList.Clear();

                CataloguePartList.SectionId = SelectedSectionGroup.SectionsId;
                if (!string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId))
                {
                    // Only nodes with a section id refresh their attachments, which are the source
                    // for the section image preview.
                    SelectedSectionGroup.Attachments.Refresh();
                }
                // Both preview flags are false for a blank id and for the "Unassigned" key;
                // otherwise they are true.
                IsImagePreviewVisible = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned";
                IsSectionImageOpen = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned"; 
                await GetCatalogItems();
            }

            RaiseCommandChanges();
            ShowSelectedLinesParts = false;
        }
        #endregion



        #region image preview
        private bool CanShowImagePreview()
        {
            // Enabled only when the selected section node has at least one attachment, which
            // ShowImagePreview relies on when it reads the first one.
            return SelectedSectionGroup != null && SelectedSectionGroup.Attachments != null && SelectedSectionGroup.Attachments.Any();
        }
        private void ShowImagePreview()
        {
            // Shows the first attachment of the selected section, titled with the section name.
            _ = ShowImagePreviewAsync(SelectedSectionGroup.Attachments.FirstOrDefault().EttId, 
                DocumentCategory.Undefined, 
                SelectedSectionGroup.Attachments.FirstOrDefault().CloudFileName,
                SelectedSectionGroup.SectionsName);
        }
        /// <summary>
        /// Downloads an image document and opens it in the image editor view. A blank ettId does
        /// nothing. The file type is the DocumentFileType whose key value equals the extension of
        /// the cloud file name, dot included; with no match FirstOrDefault yields the enum's
        /// default value.
        /// </summary>
        private async Task ShowImagePreviewAsync(string ettId, DocumentCategory docCategory, string cloudFileName,string title)
        {
            if (!string.IsNullOrWhiteSpace(ettId))
            {
                CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest
                {
                    Identifier = ettId,
                    DocumentCategory = docCategory,
                    DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(cloudFileName)).FirstOrDefault()
                };


                AddIsBusy();
                try
                {
                    // On cancellation the assignment is skipped, so the previous image stays in
                    // the field and the navigation below still runs with it.
                    _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The backing field is written directly, so the change notification is raised by
                // hand before the image is handed to the navigation call.
                this.RaisePropertyChanged(() => ComponentImageSource);
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", title, true);

            }
        }

        #endregion image preview



        #region catalog
        /// <summary>
        /// Runs when the item selection changes. An item with an EttId gets an attachment
        /// collection keyed by its CidId the first time it is selected; its refresh calls
        /// OnCatalogueDocumentLoaded when done.
        /// </summary>
        private void CatalogueItemsChanged()
        {
            if (CataloguePartList != null && CataloguePartList.SelectedItem != null && !string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.EttId))
            {
                if (CataloguePartList.SelectedItem.Attachments == null)
                {
                    CataloguePartList.SelectedItem.Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters
                    {
                        SourceId = CataloguePartList.SelectedItem.CidId,
                        IsFinalSave = true, 
                        IsInlineEditing = false,
                        DocumentSubModule = SubModule.PMSSpareCatalogue,
                        Category = DocumentCategory.BMLSpareCatalog,
                        EtxId = "GLAS00000106"
                    })
                    { OnRefreshComplete = OnCatalogueDocumentLoaded };
                    CataloguePartList.SelectedItem.Attachments.Refresh();
                }
                // The preview area shows as soon as the item has an EttId, but the preview command
                // stays disabled until the attachments load and ImageAttachment is set.
                IsCatalogueImagePreviewVisible = true;
            }
            else
            {
                IsCatalogueImagePreviewVisible = false;
            }

            RaiseCommandChanged();

        }
        private void OnCatalogueDocumentLoaded()
        {
            if (CataloguePartList != null)
            {
                // The first loaded attachment becomes the item's preview image. This enables the
                // catalogue image preview command. The selection may have moved, so every loaded
                // item without an image gets one.
                foreach (var item in CataloguePartList.Where(x => x != null && x.Attachments != null && x.ImageAttachment == null))
                {
                    item.ImageAttachment = item.Attachments.FirstOrDefault();
                }

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Requires ImageAttachment, which in this code only OnCatalogueDocumentLoaded sets, and
        /// the EttId used for the download.
        /// </summary>
        private bool CanShowCatalogueImagePreview()
        {
            return CataloguePartList != null && CataloguePartList.SelectedItem != null && CataloguePartList.SelectedItem.ImageAttachment != null && !string.IsNullOrWhiteSpace(CataloguePartList.SelectedItem.EttId);
        }
        private void ShowCatalogueImagePreview()
        {
            // Uses the item's EttId as the document identifier and the file name of its image
            // attachment to pick the file type.
            _ = ShowImagePreviewAsync(CataloguePartList.SelectedItem.EttId, DocumentCategory.Undefined, CataloguePartList.SelectedItem.ImageAttachment.CloudFileName, CataloguePartList.SelectedItem.PartName);
        }
        private void NavigateURL()
        {
            if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatalogURL))
            {
                string webLink = SelectedCatalogue.CatalogURL;
                if (!webLink.StartsWith("http") && !webLink.StartsWith("\\"))
                {
                    webLink = "http://" + webLink;
                }
                _ = StartProcessInBackground(webLink);
            }
        }
 private Task<Process> StartProcessInBackground(string weblink)
        {
            // Runs Process.Start on a thread-pool task so the caller does not wait. A
            // Win32Exception is caught and the task result is then null.
            return Task<Process>.Factory.StartNew(() =>
            {
                Process proc = null;

                try
                {
                    proc = System.Diagnostics.Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {

                }

                return proc;
            });
        }



         /// <summary>
         /// On the Next 
         /// </summary>
        private async Task SetCatalogueGoNext()
        {
            // The selected component, which may be null, is stored in SharedData as the equipment
            // id and set on every mapping request built below.
            var componentId = SelectedCatalogueComponent?.ComponentId;
            SharedData.EquipmentId = componentId;
            List<VesselInventoryRequest> mappedCatalogues = new List<VesselInventoryRequest>();
            // Only basket lines that are new (no OrderLineId), tied to an inventory record, have a
            // quantity above zero, and are both unsorted and dirty are mapped. For example, a new
            // dirty line with quantity 0 or null is left out.
            mappedCatalogues.AddRange(SharedData.SelectedItemBasket
                .Where(x =>
                string.IsNullOrWhiteSpace(x.OrderLineId) &&
                !string.IsNullOrWhiteSpace(x.VesselInventoryId) && 
                x.QuantityRequired != null &&
                x.QuantityRequired > 0 && 
                !x.IsSorted && 
                x.IsDirty)
                .Select(y => new VesselInventoryRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = componentId,
                    VesselInventoryId = y.VesselInventoryId
                })
                .ToList());

            await MapComponentToExistingInventory(mappedCatalogues);
        }

        private async Task MapComponentToExistingInventory(List<VesselInventoryRequest> mappedCatalogues)
        {
            // Since && binds tighter than ||, the block is entered when PartList has items or when
            // there are mapping requests. With PartList items but no requests, the request list
            // stays empty and no server call is made.
            if (PartList != null && PartList.Any() ||  mappedCatalogues != null && mappedCatalogues.Any())
            {
                UpdateResponse<List<MapSpareComponent>> response = null;


                List<MapSpareComponent> request = new List<MapSpareComponent>();
                // Each request pairs an inventory id with the component id chosen in
                // SetCatalogueGoNext.
                request.AddRange(mappedCatalogues.Select(x => new MapSpareComponent() { VesselInventoryId = x.VesselInventoryId, ComponentId = x.ComponentId }));


                //Release the current cancellation token to allow the background work
                ReleaseCurrentCancelationToken();

                //Create a new one for the mapping request
                var token = CreateCurrentCancelationToken();
                // The call is made only when at least one pairing exists. A cancelled call returns
                // quietly after the busy marker is removed in finally.
                if (request != null && request.Any())
                {
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, token);
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }
        #endregion catalog
    }
}
