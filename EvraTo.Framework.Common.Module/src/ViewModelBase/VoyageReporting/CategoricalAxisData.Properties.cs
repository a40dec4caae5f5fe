/*
 * Pairs a value of type T with a visibility flag for a categorical chart axis. Both are fixed at
 * construction because their setters are private.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServiceContracts.Custom;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource.Resource.Common.Alert;
using EvraTo.Framework.Resource.Resource.Module.Framework;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.DataServiceContracts.Core;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class CategoricalAxisData<T>
    {
        public T Data
        {
            get;
            private set;
        }

        public Boolean IsVisible
        {
            get;
            private set;
        }

        public CategoricalAxisData(T data, Boolean isVisible)
        {
            Data = data;
            IsVisible = isVisible;
        }


        /// <summary>
        /// String conversion returns GetObjectInstanceAsBase64String() instead of the type name, so
        /// anything that turns this object into text gets that encoding.
        /// </summary>
        public override String ToString()
        {
            return GetObjectInstanceAsBase64String();
        }
    }
}
