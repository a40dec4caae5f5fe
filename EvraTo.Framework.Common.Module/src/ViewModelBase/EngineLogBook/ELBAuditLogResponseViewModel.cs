/*
 * Wraps an engine log book audit entry and exposes its local and UTC log dates. Both setters run
 * changing and changed hooks and mark dirty only on an actual change.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.EngineLogBook;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EngineLogBook {
    public partial class ELBAuditLogResponseViewModel : BaseEntityWrapper<ELBAuditLogResponse> {
        /// <summary>
        /// With no entity the getter returns default(DateTime), which is DateTime.MinValue, and the
        /// setter does nothing. The changing hook may adjust value before the comparison.
        /// </summary>
        public DateTime LogDateLocal {
            get => Entity?.LogDateLocal ?? default;
            set {
                if (Entity != null) {
                    OnLogDateLocalChanging(ref value);
                    if (!Equals(Entity.LogDateLocal, value)) {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                        OnLogDateLocalChanged();
                    }

                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        /// <summary>
        /// Stored separately from LogDateLocal; nothing here keeps the two in step.
        /// </summary>
        public DateTime LogDateUTC {
            get => Entity?.LogDateUTC ?? default;
            set {
                if (Entity != null) {
                    OnLogDateUTCChanging(ref value);
                    if (!Equals(Entity.LogDateUTC, value)) {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                        OnLogDateUTCChanged();
                    }

                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }
    }
}
