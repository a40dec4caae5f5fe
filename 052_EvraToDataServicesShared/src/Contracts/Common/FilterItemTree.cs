using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class FilterItemTree<T>
    {
        [DataMember]
        public UserMenuItem Entity { get; set; }
        [DataMember]
        public List<object> Items { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public string NavigationContext { get; set; }
        [DataMember]
        public string Parent { get; set; }
        [DataMember]
        public bool IsExpanded { get; set; }
        [DataMember]
        public bool IsBusy { get; set; }
        [DataMember]
        public string VMService { get; set; }
        [DataMember]
        public List<object> HasItems { get; set; }
        [DataMember]
        public bool IsFleetVesselMatchingUserSitId { get; set; }
        [DataMember]
        public bool SuppressIsSelectedChanged { get; set; }

        public void Cleanup()
        {
            throw new NotImplementedException();
        }

        public void OnIsSelectedChanged()
        {
            throw new NotImplementedException();
        }

        public void AddIsBusy()
        {
            throw new NotImplementedException();
        }

        public void RemoveIsBusy()
        {
            throw new NotImplementedException();
        }

        public void CreateCurrentCancelationToken()
        {
            throw new NotImplementedException();
        }

        public void ReleaseCurrentCancelationToken()
        {
            throw new NotImplementedException();
        }

        public void GetCurrentCancellationToken()
        {
            throw new NotImplementedException();
        }

        public void SetSelectedWithoutRaise(bool arg0)
        {
            throw new NotImplementedException();
        }
    }
}
