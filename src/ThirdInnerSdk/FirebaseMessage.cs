/*
 * Provides one shared messaging object, reached through inst, whose Init does nothing.
 */
namespace ThirdInnerSdk {
    public class FirebaseMessage {
        private static readonly FirebaseMessage _inst = new FirebaseMessage();
        private FirebaseMessage() { }
        public static FirebaseMessage inst => _inst;

        public void Init(){}
    }
}
