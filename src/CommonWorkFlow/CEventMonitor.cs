/*
 * Keeps a map from string event keys to multicast ListenerDel<T> delegates and lets callers fire,
 * add, replace and remove handlers per key. Firing a key with no entry does nothing, and each
 * handler receives the key along with the payload. AddEventListener skips a handler that is
 * already registered, while AddKeyEventListener overwrites whatever the key held.
 * RemoveEventListener drops the key once its last handler is gone, so HasEventListener stays
 * accurate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CommonWorkFlow {
    public class CEventMonitor<T> : MonoBehaviour {
        private readonly Dictionary<string, ListenerDel<T>> _listeners = new Dictionary<string, ListenerDel<T>>();


        public void DisPatchEvent(string keyName, T cEventObj) {
            if (!_listeners.ContainsKey(keyName)) {
                return;
            }

            // Handlers run in the order they were added, and an exception in one stops the ones
            // after it.
            _listeners[keyName](keyName, cEventObj);
        }

        /// <summary>
        /// Behaves the same as DisPatchEvent.
        /// </summary>
        public void InvokeEvent(string keyName, T cEventObj) {
            if (!_listeners.ContainsKey(keyName)) {
                return;
            }

            _listeners[keyName](keyName, cEventObj);
        }


        public bool HasEventListener(string type) {
            return _listeners.ContainsKey(type);
        }

        public void AddEventListener(string type, ListenerDel<T> listener) {
            if (_listeners.ContainsKey(type)) {
                // Delegate equality compares target and method, so the same instance method on a
                // different object counts as a new handler.
                var invocationList = _listeners[type].GetInvocationList();
                var count = invocationList.Length;
                for (var i = 0; i < count; i++) {
                    //如果存在指令，防止重复赋值
                    if ((ListenerDel<T>) invocationList[i] == listener) {
                        return;
                    }
                }

                //监听器列表里存在这样的监听器父键，则追加注册新的委托
                _listeners[type] += listener;
            }
            else {
                //字典数据结构里创建key以及value
                _listeners.Add(type, listener);
            }
        }

        public void AddKeyEventListener(string type, ListenerDel<T> listener) {
            if (_listeners.ContainsKey(type)) {
                // Replaces every handler on the key, including ones added through
                // AddEventListener.
                _listeners[type] = listener;
            }
            else {
                _listeners.Add(type, listener);
            }
        }

        public void RemoveEventListener(string type, ListenerDel<T> listener) {
            if (!_listeners.ContainsKey(type)) {
                return;
            }

            var invocationList = _listeners[type].GetInvocationList();
            var count = invocationList.Length;
            for (var i = 0; i < count; i++) {
                //如果存在指令，则赋值注销
                if ((ListenerDel<T>) invocationList[i] == listener) {
                    _listeners[type] -= listener;
                    break;
                }
            }

            //key数值为null，注销key
            if (_listeners[type] == null) {
                _listeners.Remove(type);
            }
        }
    }
}
