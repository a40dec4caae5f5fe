/*
 * Wraps a CopyComponentToLibraryRequest entity so its ComponentId and VesselId can be bound
 * through the view model. Both read null without an entity. Their setters write through, call
 * AddConditionalIsDirty only for a changed value and always raise a change notification.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CopyComponentToLibraryRequestViewModel : BaseEntityWrapper<CopyComponentToLibraryRequest>
    {

        #region Entity Property
        public string ComponentId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ComponentId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ComponentId, value))
                    {
                        base.Entity.ComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }



        /// <summary>
        /// As with ComponentId, a write with no entity attached is dropped, and setting VesselId
        /// does not change ComponentId.
        /// </summary>
        public string VesselId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VesselId;

            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        #endregion
    }
}
