/*
 * Passes events from any thread to listeners on the thread that calls Update. SendEvent enqueues
 * each event on a thread-pool task under a lock. Update drains the queue under that same lock and
 * calls the listeners registered for each event type. Events are delivered only when Update is
 * called. Because each send runs in its own task, events sent back to back may reach the queue in
 * a different order.
 */
using ThirdSdk;
using System;

namespace ThirdInnerSdk {
    /// <summary>
    /// Pairs an event type with its optional payload while the event waits in the queue.
    /// </summary>
    public class EventParam {
        private THIRD_EVENT_TYPE _eventType;
        private object _param;

        public EventParam(THIRD_EVENT_TYPE eventType, object param) {
            _eventType = eventType;
            _param = param;
        }

        public THIRD_EVENT_TYPE GetEventType() {
            return _eventType;
        }

        public object GetParam() {
            return _param;
        }
    }

    public class ThirdEvent {
        private static readonly ThirdEvent _inst = new ThirdEvent();
        public static ThirdEvent inst => _inst;

        private System.Collections.Generic.Dictionary<THIRD_EVENT_TYPE, Action<object>> _list = new System.Collections.Generic.Dictionary<THIRD_EVENT_TYPE, Action<object>>();
        public void SendEvent(THIRD_EVENT_TYPE eventType, object param = null) {
            // Enqueuing is asynchronous, so an Update that runs right after SendEvent returns may
            // not see the event yet.
            System.Threading.Tasks.Task.Run(() => {
                lock (_executionQueue)
                {
                    _executionQueue.Enqueue(new EventParam(eventType, param));
                }
            });
        }

        private System.Collections.Generic.Queue<EventParam> _executionQueue = new System.Collections.Generic.Queue<EventParam>();
        public void Update() {
            lock (_executionQueue) {
                // Listeners run while the lock is held, so any event they send waits for the lock
                // and is delivered on a later Update.
                while (_executionQueue.Count > 0) {
                    var item = _executionQueue.Dequeue();
                    // Events with no listener are discarded.
                    if (_list.ContainsKey(item.GetEventType())) {
                        _list[item.GetEventType()](item.GetParam());
                    }
                }
            }
        }

        public void AddListener(THIRD_EVENT_TYPE eventType, Action<object> listener) {
            if(_list.ContainsKey(eventType)) {
                // Removing the listener before adding it means a listener registered twice still
                // runs only once per event.
                _list[eventType] -= listener;
                _list[eventType] += listener;
            } else {
                _list[eventType] = listener;
            }
        }

        public void RemoveListener(THIRD_EVENT_TYPE eventType, Action<object> listener) {
            if(!_list.ContainsKey(eventType)) {
                return;
            }
            _list[eventType] -= listener;
            // Removing the last handler leaves null, so the key is dropped to keep Update from
            // invoking a null delegate.
            if(_list[eventType] == null) {
                _list.Remove(eventType);
            }
        }
    }
}
