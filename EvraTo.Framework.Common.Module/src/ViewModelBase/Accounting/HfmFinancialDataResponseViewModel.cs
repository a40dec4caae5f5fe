/*
 * Wraps a financial data response for binding, passing Id, Value and DateAdded through to the
 * entity and marking it dirty on change. It also derives a formatted date string from DateAdded.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class HfmFinancialDataResponseViewModel : BaseEntityWrapper<HfmFinancialDataResponse>
    {
        #region Property Define

        /// <summary>
        /// Unlike the other wrappers, these setters only mark the entity dirty and raise no
        /// PropertyChanged, so bound views are not told of changes made through them.
        /// </summary>
        public int? Id
        {
            get { return Entity?.Id; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }

        public decimal? Value
        {
            get { return Entity?.Value; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }

        public DateTime? DateAdded
        {
            get { return Entity?.DateAdded; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateAdded, value))
                    {
                        Entity.DateAdded = value;
                        AddConditionalIsDirty();
                    }

                }
            }
        }

        /// <summary>
        /// Read-only text form of DateAdded as "dd MMM yyyy": two-digit day, abbreviated month name
        /// in the current culture, four-digit year. It is null when there is no entity or no date,
        /// and because DateAdded raises no notification, views do not refresh it on their own.
        /// </summary>
        public string DateAddedChange
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.DateAdded?.ToString("dd MMM yyyy");
                }
                return null;
            }
        }

        #endregion

    }
}
