/*
 * Keeps one URL-setting callback per navigation context id and invokes it with supplied data on
 * request.
 */
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.Helper.Crew;

public partial class VChatNavigationUrlSetter
{
    private readonly Dictionary<string, Action<object>> _data = new Dictionary<string, Action<object>>();

    public void ExecuteSetUrl<T>(string navigationContextId, T data)
    {
        // An id with no registered callback does nothing.
        if (_data.ContainsKey(navigationContextId))
        {
            _data[navigationContextId](data);
        }
    }

    public void RegisterSetUrl(string navigationContextId, Action<object> setUrl)
    {
        if (!string.IsNullOrWhiteSpace(navigationContextId) &&
            setUrl != null &&
            !_data.ContainsKey(navigationContextId))
        {
            // The first callback registered for an id stays. Later registrations under it, blank
            // ids and null callbacks are ignored.
            _data.Add(navigationContextId, setUrl);
        }
    }

    public void UnregisterSetUrl(string navigationContextId)
    {
        if (_data.ContainsKey(navigationContextId))
        {
            _data.Remove(navigationContextId);
        }
    }
}
