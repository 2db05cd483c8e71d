// Event kinds that ThirdEvent queues and dispatches; no sender uses any yet.
namespace ThirdSdk {
    public enum THIRD_EVENT_TYPE {
    }
}
