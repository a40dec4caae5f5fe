/*
 * An immutable bundle of the two values an allocation edit form is opened with: a callback with no
 * arguments and a vessel identifier, both fixed by the constructor and exposed read-only.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class EditFormAllocationViewModelParameters
    {
        private Action _closeAction;
        private string _vesselId;

        public Action CloseAction
        {
            get
            {
                return _closeAction;
            }
        }
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
        }

        public EditFormAllocationViewModelParameters(Action closeAction, string vesselId)
        {
            _closeAction = closeAction;
            _vesselId = vesselId;
        }
    }
}
