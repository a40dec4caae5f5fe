/*
 * A task-board card that wraps a landing form and applies the board's drag-and-drop rules to it. A
 * drag records the card's source state. Each drop check records the target state and refuses the
 * VesselReceived and LandingForm columns and the card's own column. A cancelled drag aimed at a
 * refused column shows an alert through the form. A completed drop into a different column passes
 * the form and the new state id to UpdateLandingFormState. The two state fields are shared across
 * these calls, so they depend on CanStartDrag running before CanDrop, and CanDrop before the
 * cancel or complete callback.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Telerik.Windows.DragDrop.Behaviors;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class LandingFormPortPlanningTaskBoardCardModel : PortPlanningTaskBoardCardModel
    {
        /// <summary>
        /// Set when a drag starts and compared with _targetStateId in CanDrop, DragDropCanceled and
        /// DragDropCompleted.
        /// </summary>
        private string _previousStateId;
        /// <summary>
        /// Overwritten on every CanDrop call, so it holds the last column checked, which is the one
        /// the cancel and complete callbacks act on.
        /// </summary>
        private string _targetStateId;

        /// <summary>
        /// Dispatch on change of state
        /// </summary>
        public Action<PortLandingFormDetailsViewModel, string> UpdateLandingFormState;

        /// <summary>
        /// Landing form instance assigned with this card
        /// </summary>
        public PortLandingFormDetailsViewModel LandingForm { get; set; }
        /// <summary>
        /// Passed unchanged, together with FilterEnd, to the landing form's postpone dialog.
        /// </summary>
        private DateTime? _filterStart;
        public DateTime? FilterStart
        {
            get
            {
                return _filterStart;
            }
            set
            {
                _filterStart = value;
            }
        }
        private DateTime? _filterEnd;
        public DateTime? FilterEnd
        {
            get
            {
                return _filterEnd;
            }
            set
            {
                _filterEnd = value;
            }
        }
        public LandingFormPortPlanningTaskBoardCardModel(string moduleName, string title) : base(moduleName, title)
        {
            InitialiseCardDropDownButtons();
        }

        #region Base Methods
        /// <summary>
        /// Drop-down buttons need the base condition, an assigned landing form and a form that
        /// reports port activity.
        /// </summary>
        protected override bool CheckIfHasCardDropDownButtons()
        {
            return base.CheckIfHasCardDropDownButtons() && LandingForm != null && LandingForm.HasPortActivity;
        }

        protected override bool CanOpenModule()
        {
            return true;
        }

        /// <summary>
        /// Without an assigned landing form this does nothing.
        /// </summary>
        protected override void OpenModule()
        {
            if (LandingForm != null)
            {
                LandingForm.NavigateModuleLandingForm();
            }           
        }

        protected override bool CanOpenLink()
        {
            return true;
        }

        protected override void OpenLink()
        {
            if (LandingForm != null)
            {
            }
        }
        #endregion


        #region  Task Board Drag And Drop
        /// <summary>
        /// Captures the source column before the base class decides whether the drag may start.
        /// </summary>
        public override bool CanStartDrag(DragDropState state)
        {
            _previousStateId = GetStateValue(state);
            return base.CanStartDrag(state);
        }

        public override bool CanDrop(DragDropState state)
        {
            _targetStateId = GetTargetStateId(state);
            //Landing Forms can not be moved into LandingForm or VesselReceived states
            if ((_targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.VesselReceived) 
                ||_targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.LandingForm)))
                return false;

            // Any other target is allowed only if it differs from the source; for example,
            // CompletedActivities to CompletedActivities returns false.
            return _previousStateId != _targetStateId;
        }

        private bool IsLandingTargetStateBeforeTheCurrentState(string sourceId, string targetId)
        {
            if (sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.CompletedActivities))
            {
                return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.Recommended);
            }
            if (sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.VesselReceived))
            {
                return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.LandingForm);
            }
            if (sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.LandingForm))
            {
                return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.CompletedActivities);
            }
            return false;
        }

        /// <summary>
        /// The alert needs three things: the target differs from the source, a form is assigned,
        /// and the target is one of the two refused columns. A drop back onto the same column is
        /// cancelled silently. The base cancel logic runs in every case.
        /// </summary>
        public override void DragDropCanceled(DragDropState state)
        {
            if (_previousStateId != _targetStateId && LandingForm != null
                && (_targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.VesselReceived) ||
                    _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.LandingForm)))
            {
                LandingForm.ShowCantMoveLandingFormCardAlert();
            }
            base.DragDropCanceled(state);
        }

        //Perform when the item is successfully dropped in target
        public override void DragDropCompleted(DragDropState state)
        {
            // A drop into the card's own column raises no state update.
            if (_previousStateId != _targetStateId)
            {             
                RaiseLandingFormState();
            }
        }
   

        private void RaiseLandingFormState()
        {
            // If no handler or form is set, the state change is dropped without notice.
            if (UpdateLandingFormState != null && LandingForm != null)
            {
                UpdateLandingFormState(LandingForm, _targetStateId);
            }
        }
        protected override void OpenPostPoneActivityDialog()
        {
            if (LandingForm != null)
            {
                LandingForm.OpenPostPoneActivityDialog(FilterStart, FilterEnd);
            }
        }

        #endregion
    }

}
