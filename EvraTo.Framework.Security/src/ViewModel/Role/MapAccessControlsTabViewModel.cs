/*
 * Turns a flat list of control-to-module mappings into a two-level tree for a tab headed
 * "CONTROLS": one parent node per distinct module, each holding one selectable child node per
 * control. The constructor runs InitialiseData once, which fills ControlList and adds up the
 * children into Count, and Cleanup later releases ControlList before the base cleanup. Each child
 * takes its starting selection from the mapping's HasAccess flag and carries the dirty-marking
 * action passed in by the caller.
 */
namespace EvraTo.Framework.Security.ViewModel.Role
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Security.ViewModel.Data;

    public class MapAccessControlsTabViewModel : TabItemViewModel
    {
        #region Fields

        private SpecialisedObservableCollection<MapMenuControlToRoleData> _controlList;
        private int _count;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets control list.
        /// </summary>
        public SpecialisedObservableCollection<MapMenuControlToRoleData> ControlList
        {
            get
            {
                return _controlList;
            }

            set
            {
                Set(() => ControlList, ref _controlList, value);
            }
        }

        /// <summary>
        /// Gets or sets count of child items.
        /// </summary>
        public int Count
        {
            get
            {
                return _count;
            }

            set
            {
                Set(() => Count, ref _count, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="MapAccessControlsTabViewModel" /> class.
        /// </summary>
        /// <param name="context">Instance of <see cref="INavigationContext" /> class.</param>
        /// <param name="controls">Collection of controls.</param>
        /// <param name="addIsDirtyAction">Action for marking dirty is still set to true as we have deleted and then added again</param>
        public MapAccessControlsTabViewModel(INavigationContext context, List<ControlModuleMappingDetail> controls, Action addIsDirtyAction)
            : base(context, "CONTROLS", true, true)
        {
            InitialiseData(controls, addIsDirtyAction);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Mappings are grouped by ModuleIdentifier. For example, A1 and A2 in module M1 plus B1 in
        /// module M2 give ControlList two parents: M1 with two children and M2 with one, and Count
        /// ends at 3. A null controls list throws at the first Select, while an empty one leaves
        /// ControlList empty and Count at 0.
        /// </summary>
        private void InitialiseData(List<ControlModuleMappingDetail> controls, Action addIsDirtyAction)
        {
            ControlList = new SpecialisedObservableCollection<MapMenuControlToRoleData>();
            List<string> modules = controls.Select(x => x.ModuleIdentifier).Distinct().ToList();

            foreach (string module in modules)
            {
                List<ControlModuleMappingDetail> controlModules = controls.Where(x => x.ModuleIdentifier == module).ToList();

                // FirstOrDefault cannot yield null here, because each module identifier came from
                // at least one mapping in controls.
                MapMenuControlToRoleData menu = new MapMenuControlToRoleData(NavigationContext)
                {
                    Name = controlModules.FirstOrDefault().ModuleName,
                    Identifier = controlModules.FirstOrDefault().ModuleIdentifier,
                    ChildItems = new SpecialisedObservableCollection<MapMenuControlToRoleData>(),
                    IsParent = true
                };

                foreach (ControlModuleMappingDetail control in controlModules)
                {
                    MapMenuControlToRoleData controlModule = new MapMenuControlToRoleData(NavigationContext)
                    {
                        Identifier = control.ControlIdentifier,
                        ControlId = control.ControlId,
                        Name = control.ControlName,
                        IsSelected = control.HasAccess,
                        IsControl = true,
                        AddIsDirtyAction = addIsDirtyAction
                    };
                    menu.ChildItems.Add(controlModule);
                    // StartMarkingDirty is called only after IsSelected and AddIsDirtyAction have
                    // been assigned and the child has been attached, so the values loaded from the
                    // mapping are in place before it runs.
                    controlModule.StartMarkingDirty();
                }

                ControlList.Add(menu);
            }

            // Count is only ever added to and never reset, so it stays correct only because
            // InitialiseData runs once per instance. Every parent built above has a child list, so
            // the total equals the number of mappings.
            ControlList.Where(x => x.ChildItems != null).ToList().ForEach(x => Count += x.ChildItems.Count());
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Performs view model private values cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (ControlList != null)
            {
                ControlList.Cleanup();
            }

            base.Cleanup();
        }

        #endregion
    }
}
