/*
 * Wraps an order note type entity and exposes its reply-requested value for binding, marking the
 * wrapper dirty when the value changes.
 */
using System;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// ViewModel for OrderNoteTypeDetails
    /// </summary>
    public partial class OrderNoteTypeDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<OrderNoteTypeDetails>
    {
        #region Properties

        /// <summary>
        /// Returns null when there is no entity, and a set with no entity is ignored. The change
        /// notice is raised whether or not the value changed.
        /// </summary>
        public int? OntReplyRequested
        {
            get
            {
                return this.Entity != null ? this.Entity.OntReplyRequested : default(Nullable<int>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OntReplyRequested, value))
                    {
                        this.Entity.OntReplyRequested = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OntReplyRequested);
                }
            }
        }

        #endregion

        #region Commands



        #endregion

        #region Methods



        #endregion
    }
}
