/*
 * Wraps a linked-module response and turns its SsmId into a SubModule value. That value picks both
 * the display titles and the kind of detail listing to build. LoadLinkedModuleDetailListing builds
 * the listing from the navigation context and _dmfId when ModuleListing is null. It loads the
 * listing only while it reports not initialised, so later calls reuse it without reloading.
 * LinksCount writes through to the entity. Cleanup releases the listing before the base cleanup
 * runs.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.DocumentManager.Interface;
using EvraTo.Framework.Common.Module.ViewModel.DocumentManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager {
    public partial class DocManLinkedModuleResponseViewModel : BaseEntityWrapper<DocManLinkedModuleResponse> {
        #region Fields

        /// <summary>
        /// Passed to every detail listing constructor. It is read only when the listing is built,
        /// so it must be set before the first LoadLinkedModuleDetailListing call.
        /// </summary>
        private string _dmfId;
        private IDocManLinkedModuleDetailList _moduleListing;
        private string _title;
        private string _subTitle;

        #endregion

        #region Public Properties

        /// <summary>
        /// With no entity the getter yields null and the setter does nothing, not even the
        /// notification. The changing hook gets value by ref and may adjust it before the equality
        /// test. The notification is raised even when the value is unchanged.
        /// </summary>
        public int? LinksCount {
            get => Entity?.LinksCount;
            set {
                if (Entity != null) {
                    OnLinksCountChanging(ref value);
                    if (!Equals(Entity.LinksCount, value)) {
                        Entity.LinksCount = value;
                        AddConditionalIsDirty();
                        OnLinksCountChanged();
                    }

                    RaisePropertyChanged(() => LinksCount);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A blank SsmId, or one that maps to a sub-module with no case here, leaves Title and
        /// SubTitle as they were.
        /// </summary>
        private void SetTitle() {
            SubModule? subModule = GetEnum();
            switch (subModule) {
                case SubModule.PMS:
                    Title = "PMS - Jobs";
                    SubTitle = "No. of Jobs";
                    break;
                case SubModule.PMSLibraryJob:
                    Title = "PMS Library - Jobs";
                    SubTitle = "PMS Library - Jobs";
                    break;
                case SubModule.Inventory:
                    Title = "PMS Components";
                    SubTitle = "No. of Components";
                    break;
                case SubModule.InventoryLibraryComponents:
                    Title = "PMS Library - Components";
                    SubTitle = "No. of Components";
                    break;
                case SubModule.PortAndCountryAlertMaintainer:
                    Title = "Port & Country Alert Maintainer";
                    SubTitle = "No. of Alerts";
                    break;
                case SubModule.DefectWO:
                    Title = "Defect Work Orders";
                    SubTitle = "No. of Defect";
                    break;
                case SubModule.GuidanceDocumentMaintainer:
                    Title = "Guidance Document Maintainer";
                    SubTitle = "No. of Categories";
                    break;
            }
        }

        /// <summary>
        /// A listing is built only when ModuleListing is null and SsmId maps to one of the cases.
        /// Otherwise it stays null and nothing is loaded.
        /// </summary>
        public async Task LoadLinkedModuleDetailListing() {
            if (ModuleListing == null) {
                SubModule? subModule = GetEnum();
                if (subModule.HasValue) {
                    switch (subModule.GetValueOrDefault()) {
                        case SubModule.PMS:
                            ModuleListing = new DocManLinkedJobDetailCollection(NavigationContext, _dmfId);
                            break;

                        case SubModule.PMSLibraryJob:
                            ModuleListing = new DocManLinkedPMSLibraryJobDetailCollection(NavigationContext, _dmfId);
                            break;

                        case SubModule.Inventory:
                            ModuleListing = new DocManLinkedComponentDetailCollection(NavigationContext, _dmfId);
                            break;

                        case SubModule.InventoryLibraryComponents:
                            ModuleListing = new DocManLinkedPMSLibraryComponentDetailCollection(NavigationContext, _dmfId);
                            break;

                        case SubModule.PortAndCountryAlertMaintainer:
                            ModuleListing = new DocManLinkedAlertDetailCollection(NavigationContext, _dmfId);
                            break;

                        case SubModule.DefectWO:
                            ModuleListing = new DocManLinkedDefectWODetailCollection(NavigationContext, _dmfId);
                            break;

                        case SubModule.GuidanceDocumentMaintainer:
                            ModuleListing = new DocManLinkedGuidanceDocDetailCollection(NavigationContext, _dmfId);
                            break;
                    }
                }
            }

            // Skips loading a listing that is already initialised, so repeated calls do not fetch
            // again.
            if (ModuleListing != null && !ModuleListing.IsInitialized) {
                await ModuleListing.LoadListing();
            }
        }

        /// <summary>
        /// A null, empty or whitespace SsmId returns null without calling the helper. Otherwise the
        /// helper's result is returned as it is.
        /// </summary>
        private SubModule? GetEnum() {
            SubModule? subModule = default;
            if (!string.IsNullOrWhiteSpace(SsmId)) {
                subModule = EnumsHelper.GetEnumById<SubModule>(SsmId);
            }

            return subModule;
        }

        /// <summary>
        /// The listing's own Cleanup runs before the field is cleared, and only then the base
        /// cleanup.
        /// </summary>
        public override void Cleanup() {
            if (_moduleListing != null) {
                _moduleListing.Cleanup();
                _moduleListing = null;
            }

            base.Cleanup();
        }

        #endregion Private Methods
    }
}
