// Test helper: plays the game through stubs/Player in its own process (fresh game state each run), with its own
// save folder and, when asked, stubs/Server started in-process on a free loopback port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class GamePlay : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "spotgame-test-" + Guid.NewGuid().ToString("N"));
        public GameServer.Server Server { get; private set; }

        /// <summary>Starts stubs/Server for the games this object plays.</summary>
        public GamePlay WithServer()
        {
            Server = new GameServer.Server();
            Server.Start(0);
            return this;
        }

        /// <summary>
        /// Launches the game, runs the commands (one a line, as a person types them) and returns all it printed. A step
        /// may also be an Action, run here once the game has done the commands before it (such as a change to the server).
        /// </summary>
        public string Play(params object[] steps)
        {
            var player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
            var info = new ProcessStartInfo("dotnet", "\"" + player + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.Environment["UNITY_DATA_PATH"] = DataDir;
            info.Environment["UNITY_RESOURCES"] = Path.GetFullPath(Path.Combine(SourceDir(), "..", "src", "Resources"));
            info.Environment["GAME_SERVER"] = Server != null ? Server.BaseUrl : "http://127.0.0.1:9";
            using var process = Process.Start(info);
            var stderr = process.StandardError.ReadToEndAsync();
            var stdout = new StringBuilder();
            var reading = Task.Run(() =>
            {
                var buffer = new char[4096];
                for (int n; (n = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0;) lock (stdout) stdout.Append(buffer, 0, n);
            });
            string printed() { lock (stdout) return stdout.ToString(); }
            int marks = 0;
            foreach (var step in steps)
            {
                if (step is Action action)
                {
                    process.StandardInput.WriteLine("wait 0");
                    for (marks++; Count(printed(), "> wait 0\n") < marks; Thread.Sleep(50)) Assert.False(process.HasExited, "the game ended first");
                    action();
                }
                else process.StandardInput.WriteLine(step);
            }
            process.StandardInput.Close();
            Assert.True(process.WaitForExit(120000), "the game did not end");
            reading.Wait();
            return printed() + stderr.Result;
        }

        /// <summary>Finds the first `count` spots of the level on screen, alternating the pictures, and waits for the result screen.</summary>
        public static IEnumerable<string> FindSpots(int count = 5) =>
            Enumerable.Range(1, count).Select(n => "tap " + (n % 2 == 1 ? "item1" : "item2") + "/image/SpotButton(Clone)#" + n).Append("wait 4");

        /// <summary>What each "screen" command of a play printed.</summary>
        public static List<string> Screens(string output) =>
            output.Split("> screen").Skip(1).Select(s => s.Split("\n> ")[0]).ToList();

        /// <summary>The output of the last "screen" command in a play.</summary>
        public static string LastScreen(string output)
        {
            int at = output.LastIndexOf("> screen", StringComparison.Ordinal);
            Assert.True(at >= 0, "no screen in: " + output);
            var rest = output.Substring(at + "> screen".Length);
            int end = rest.IndexOf("\n> ", StringComparison.Ordinal);
            return end < 0 ? rest : rest.Substring(0, end);
        }

        static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "") => Path.GetDirectoryName(file);

        public static int Count(string output, string pattern) => Regex.Matches(output, pattern).Count;

        public void Dispose()
        {
            Server?.Stop();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
