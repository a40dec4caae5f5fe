/*
 * Wraps an OfficeMOCLandingDetailRequest entity for binding, exposing five of its fields as
 * properties that share one pattern. Each getter falls back to null or false when no entity is
 * wrapped. Each setter does nothing without an entity. Otherwise it writes the value and calls
 * AddConditionalIsDirty only when the value differs, then raises a change notification either way.
 */
using System;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCLandingDetailRequestViewModel : BaseEntityWrapper<OfficeMOCLandingDetailRequest>
    {
        #region Entity Properties
        public string VesselId
        {
            get
            {
                // Null here means either no entity or an entity whose VesselId is null, and
                // callers cannot tell these apart.
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals accepts null on either side, so setting a first value over
                    // null, or null over null, compares without throwing.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string EscalationStatusId
        {
            get
            {
                return Entity == null ? null : Entity.EscalationStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationStatusId, value))
                    {
                        Entity.EscalationStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EscalationStatusId);
                }
            }
        }
        public bool IsExpiredPermitDetail
        {
            get
            {
                // Without an entity this reads false, which looks the same as a wrapped entity
                // holding false.
                return Entity == null ? false : Entity.IsExpiredPermitDetail;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which compares their values. For
                    // example, setting true over true skips the write and the dirty call, yet the
                    // notification below still fires.
                    if (!object.Equals(Entity.IsExpiredPermitDetail, value))
                    {
                        Entity.IsExpiredPermitDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsExpiredPermitDetail);
                }
            }
        }
        public bool IsEscalation
        {
            get
            {
                return Entity == null ? false : Entity.IsEscalation;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEscalation, value))
                    {
                        Entity.IsEscalation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsEscalation);
                }
            }
        }
        public bool? IsTemporaryMOC
        {
            get
            {
                // Bindings see true, false or null, and null also stands for having no wrapped
                // entity.
                return Entity == null ? null : Entity.IsTemporaryMOC;
            }
            set
            {
                if (Entity != null)
                {
                    // Two null nullable bools compare equal here, so setting null over null makes
                    // no dirty call.
                    if (!object.Equals(Entity.IsTemporaryMOC, value))
                    {
                        Entity.IsTemporaryMOC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsTemporaryMOC);
                }
            }
        }

        #endregion
    }

}
