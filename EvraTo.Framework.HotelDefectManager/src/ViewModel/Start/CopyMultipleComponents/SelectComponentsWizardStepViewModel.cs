/*
 * First stage of copying components across cabins: the user ticks source components in an editable
 * collection and may change their names. Advancing writes one entry per ticked component into the
 * shared CopyComponentAcrossCabinRequest, carrying only ComponentId and the updated name. The
 * cabin step in this document reads that list and fills in the cabin fields. Validate checks every
 * ticked row, and the collection receives RaiseCommandChanges so that edits re-query the wizard's
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using GalaSoft.MvvmLight.Command;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.CopyMultipleComponents
{
    public class SelectComponentsWizardStepViewModel : WizardStepViewModel<CopyComponentAcrossCabinRequest>
    {
        #region Properties

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Property for Display VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        List<ComponentHierarchyResponseViewModel> _componentHierarchy = null;
        /// <summary>
        /// Property for ComponentHierarchy
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        /// <summary>
        /// Built by the constructor from the source component list. Each item carries IsSelected,
        /// UpdatedComponentName and its own Validate, which GoNext and Validate rely on.
        /// </summary>
        CopyMultipleComponentsEditableCollection _componentsListToCopy = null;
        /// <summary>
        /// Collection of components to copy.
        /// </summary>
        public CopyMultipleComponentsEditableCollection ComponentsListToCopy
        {
            get { return _componentsListToCopy; }
            set { Set(() => ComponentsListToCopy, ref _componentsListToCopy, value); }
        }
        #endregion
        #region Constructor

        public SelectComponentsWizardStepViewModel(INavigationContext context, CopyComponentAcrossCabinRequest sharedData, Action raiseCommandChangesAction,
                                               List<HDMComponentStructureResponse> sourceComponentList, VesselPreviewViewModel vesselHeaderDetail, 
                                               List<ComponentHierarchyResponseViewModel> componentHierarchy) :
            base(context, "Select Components", raiseCommandChangesAction, sharedData, 1)
        {
            SetVesselHeaderDetail(vesselHeaderDetail);

            ComponentHierarchy = componentHierarchy;

            ComponentsListToCopy = new CopyMultipleComponentsEditableCollection(this.NavigationContext, RaiseCommandChanges, sourceComponentList);
        }

        /// <summary>
        /// Parameterless constructor for designer use; ComponentsListToCopy stays null, so
        /// CanGoNext returns false.
        /// </summary>
        public SelectComponentsWizardStepViewModel()
            : base(Default.NavigationContext.DesignContext(), "Select Components", null, null, 1)
        { }
        #endregion

        #region Public Members

        /// <summary>
        /// At least one component has to be ticked before the wizard can move on.
        /// </summary>
        public override bool CanGoNext()
        {
            return (ComponentsListToCopy != null && ComponentsListToCopy.Any(x => x.IsSelected));
        }

        public override void GoNext()
        {
            if (SharedData != null)
            {
                if (SharedData.ComponentList != null)
                {
                    // Clear empties the existing list object itself, not only this reference, so
                    // any other holder of that same list also sees it empty.
                    SharedData.ComponentList.Clear();
                    SharedData.ComponentList = null;
                }

                // With nothing ticked, the shared list is left null.
                if (ComponentsListToCopy != null && ComponentsListToCopy.Any(x => x.IsSelected))
                {
                    List<HDMComponentStructureResponse> sourceComponents = new List<HDMComponentStructureResponse>();

                    // Only ticked rows are taken, e.g. five rows with two ticked give two entries.
                    // Each entry takes the edited name from UpdatedComponentName and leaves
                    // ParentPtrId, PgrId and Position unset for the cabin step to fill.
                    ComponentsListToCopy.Where(x => x.IsSelected).ToList().ForEach(x =>
                    {
                        sourceComponents.Add(new HDMComponentStructureResponse
                        {
                            ComponentId = x.ComponentId,
                            ComponentName = x.UpdatedComponentName
                        });
                    });

                    SharedData.ComponentList = sourceComponents;
                }
            }
        }

        public override void ClearStepIsDirty()
        {
            if (_componentsListToCopy != null)
            {
                _componentsListToCopy.ToList().ForEach(x => { x.ClearIsDirty(); });
                _componentsListToCopy.ClearIsDirty();
            }

            base.ClearStepIsDirty();
        }

        public override bool Validate()
        {
            // The non-short-circuit & makes every ticked row run Validate even after one has
            // failed, so each row can report its own errors. For example, rows that are valid,
            // invalid and valid are all checked and give false. Unticked rows are not validated,
            // and base.Validate always runs.
            bool isValid = true;
            if (ComponentsListToCopy != null && ComponentsListToCopy.Any(x => x.IsSelected))
                ComponentsListToCopy.Where(x => x.IsSelected).ToList().ForEach(x => { isValid = x.Validate() & isValid; });
            return base.Validate() & isValid;
        }
        #endregion

        #region Private Void Methods

        /// <summary>
        /// Creates the header once, then gives it a preview built from the passed vessel's Entity,
        /// or an empty preview when there is none.
        /// </summary>
        void SetVesselHeaderDetail(VesselPreviewViewModel vesselHeaderDetail)
        {
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);

            if (vesselHeaderDetail != null && vesselHeaderDetail.Entity != null)
                VesselHeaderDetail.VesselDetail = new VesselPreviewViewModel(vesselHeaderDetail.Entity, this.NavigationContext);
            else
                VesselHeaderDetail.VesselDetail = new VesselPreviewViewModel(this.NavigationContext);
        }

        /// <summary>
        /// Clearing _componentHierarchy empties the very list passed to the constructor, because
        /// the property stores that reference rather than a copy.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentsListToCopy != null)
            {
                _componentsListToCopy.Cleanup();
                _componentsListToCopy = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
