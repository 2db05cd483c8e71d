/*
 * Static helper exposing a Log method that takes a tag and a message.
 */
namespace UI.Tools {
    public static class DebugUtils {
        public static void Log(string tag, string msg) {
        }
    }
}
