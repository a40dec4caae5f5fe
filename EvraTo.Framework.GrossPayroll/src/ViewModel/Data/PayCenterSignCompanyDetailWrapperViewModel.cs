/*
 * Wraps a sign-company detail row with a PSMDefault flag that mirrors the entity's
 * PSMDefaultValue, and reports each change to the owner through a callback that receives the
 * entity. It also supplies a fixed title for drag-and-drop.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayCenterSignCompanyDetailWrapperViewModel : PayCenterSignCompanyDetailViewModel, IDragData
    {
        private Action<PayCenterSignCompanyDetail> _onChangedAction;

        private bool _psmDefault;
        public bool PSMDefault
        {
            get
            {
                return _psmDefault;
            }
            set
            {
                Set(() => PSMDefault, ref _psmDefault, value);
                // Runs on every assignment, even when Set finds the value unchanged.
                OnIsPrimaryChanged();
            }
        }


        public string DragTitle
        {
            get { return "Selected Companies"; }
        }

        public PayCenterSignCompanyDetailWrapperViewModel(PayCenterSignCompanyDetail entity, Action<PayCenterSignCompanyDetail> onChangedAction, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
            // Assigned before the callback is stored, so copying the initial value from
            // PSMDefaultValue does not notify the owner.
            PSMDefault = PSMDefaultValue;
            _onChangedAction = onChangedAction;
        }

        private void OnIsPrimaryChanged()
        {
            if (_onChangedAction != null)
            {
                // The entity is only updated while a callback exists, so after Cleanup the flag no
                // longer reaches the entity.
                PSMDefaultValue = PSMDefault;
                _onChangedAction(Entity);
            }
        }

        public override void Cleanup()
        {
            if (_onChangedAction != null)
            {
                _onChangedAction = null;
            }
            base.Cleanup();
        }
    }
}
