/*
 * Static event hub: callers register Action<object> handlers under an enum value, and Send invokes
 * them all synchronously with an optional argument. Keys compare by enum type and value, so equal
 * numbers from different enums stay separate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Message
    {
    private static Dictionary<Enum, Action<object>> _list = new Dictionary<Enum, Action<object>>();

    public static void Send(Enum type, object param = null) {
        if (!_list.ContainsKey(type)) {
            return;
        }

        // Handlers run in the order they were added; an exception in one stops the ones after it.
        _list[type](param);
    }

    public static void AddListener(Enum type, Action<object> listener) {
        if (_list.ContainsKey(type)) {
            _list[type] += listener;
        } else {
            _list[type] = listener;
        }
    }

    public static void RemoveListener(Enum type, Action<object> listener) {
        if (!_list.ContainsKey(type)) {
            return;
        }

        // Removing the last handler leaves a null delegate, so the key is dropped and Send returns
        // early for it again.
        _list[type] -= listener;
        if (_list[type] == null) {
            _list.Remove(type);
        }
    }



}
