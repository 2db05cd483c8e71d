/*
 * Holds one shared database object, reached through inst, whose methods all do nothing: Available
 * always reports false and saves are discarded.
 */
namespace ThirdInnerSdk {
    public class Database {
        private static readonly Database _inst = new Database();
        private Database() { }
        public static Database inst => _inst;

        public void Init(string databaseUrl, string rootName){}
        public bool Available() { return false; }
        public void SetUserId(string curUserId){}
        public void SaveUserData(System.Collections.Generic.IDictionary<string, object> upData, bool deleteBeforeSave = false) { }
        public void SaveData(string key, object obj){}
        /// <summary>
        /// The callback is never invoked, so callers waiting on it get no result.
        /// </summary>
        public void GetData(string key, System.Action<string> callback){}
    }
}
