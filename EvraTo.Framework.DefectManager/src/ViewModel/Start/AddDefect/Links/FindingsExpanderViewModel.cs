/*
 * Hosts the findings list for a defect work order inside a link panel titled Finding. The
 * constructor stores the identifiers and creates a findings collection once, handing it
 * OnRefreshComplete and the caller's change callback. After a refresh, the title counts the
 * collection's linked findings plus the findings linked through the shared work order object, and
 * the panel is shown. Refresh and Cleanup pass through to the collection.
 */
using EvraTo.Framework.Common.Services;

using System;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class FindingsExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private Action _onChanged;
        
        private string _defectWorkOrderId;
        private string _vesselId;
        private string _vesselName;

        private string _componentId;
        private string _parentComponentId;
        private string _systemAreaId;

        private DefectWorkOrderViewModel _sharedObject;

        private DefectFindingsCollectionViewModel _findings;
        public DefectFindingsCollectionViewModel Findings
        {
            get { return _findings; }
            set { Set(() => Findings, ref _findings, value); }
        }

        /// <summary>
        /// The flag is copied into the collection when the collection is created, so later
        /// assignments do not reach the existing Findings.
        /// </summary>
        private bool _isCocRequired;
        public bool IsCocRequired
        {
            get { return _isCocRequired; }
            set { Set(() => IsCocRequired, ref _isCocRequired, value); }
        }

        public FindingsExpanderViewModel(INavigationContext context, string dwoId, string vesselId, string vesselName, bool isCocRequired, 
            Action onChanged, Action onCountUpdated, string ptrId, string parentComponentId, string systemAreaId, DefectWorkOrderViewModel sharedObject) : base(context, "Finding")
        {
            _defectWorkOrderId = dwoId;
            _vesselId = vesselId;
            _vesselName = vesselName;
            // The field is set directly, so no change notification is raised during construction.
            _isCocRequired = isCocRequired;
            _onChanged = onChanged;
            _onCountUpdated = onCountUpdated;
            _componentId = ptrId;
            _parentComponentId = parentComponentId;
            _systemAreaId = systemAreaId;
            _sharedObject = sharedObject;
            SetInfoIconText(null);
            InitialiseFindingsList();
        }

        private void InitialiseFindingsList()
        {
            // The null check means the collection is built only once per instance.
            if (_findings == null)
            {
                Findings = new DefectFindingsCollectionViewModel(NavigationContext, _defectWorkOrderId, _vesselId, _vesselName, IsCocRequired, _componentId, _parentComponentId, _systemAreaId)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    OnChanged = _onChanged
                };                
            }
        }
        public void OnRefreshComplete()
        {
            // With 2 linked findings in the collection and 1 on the shared object, the title
            // becomes "Finding (3)". With neither, it is "Finding (0)" and the panel is still
            // shown.
            var tCount = Findings != null ? Findings.LinkedFindingsCount : 0;
            if (_sharedObject != null && _sharedObject.CorrectiveActionLinkedFinding != null)
            {
                tCount += _sharedObject.CorrectiveActionLinkedFinding.Count;
            }
            SetTitle(tCount);
            ShowExpander();

            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }
        }

        public void Refresh()
        {
            // Once Cleanup has released the collection, Refresh does nothing.
            if (_findings != null)
            {
                Findings.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_findings != null)
            {
                _findings.Cleanup();
                // Nulling the field after its cleanup makes a second Cleanup call skip the
                // collection.
                _findings = null;
            }

            _onChanged = null;
            _onCountUpdated = null;

            base.Cleanup();
        }
    }
}
