/*
 * Runs the built program as a child process under Mono, writes the given text to its standard
 * input, passes quoted arguments, and checks its exit code, standard output, standard error and
 * log file. Each test instance gets its own random temporary config folder, and Dispose deletes it
 * afterwards. Run keeps standard error in a field so tests can check it after the call. Log is
 * only useful once Run has made the program write its log.
 */
namespace XamlToPng.Tests {
    using System.Diagnostics;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Starts the built XamlToPng.exe under Mono, the way users run it, with Mono's ApplicationData
    /// (XDG_CONFIG_HOME) pointed at a new temporary folder so that the log can be read back.
    /// </summary>
    public class ProgramTests : System.IDisposable {
        private readonly string configHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose() {
            if (Directory.Exists(configHome)) {
                Directory.Delete(configHome, true);
            }
        }

        private string error;

        private string Run(int exitCode, string stdin, params string[] args) {
            // Each argument is wrapped in double quotes so a path containing spaces reaches the
            // program as one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" " + string.Join(" ", System.Array.ConvertAll(args, arg => "\"" + arg + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info)) {
                process.StandardInput.Write(stdin);
                // Closing standard input signals end of file, so a program reading standard input
                // to the end can finish instead of waiting.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                error = process.StandardError.ReadToEnd();
                // Both streams are already read, so this returns once the process ends, and
                // ExitCode is then set.
                process.WaitForExit();
                Assert.Equal(exitCode, process.ExitCode);
                return output;
            }
        }

        private string Log() {
            return File.ReadAllText(Path.Combine(configHome, "IxreRioShare", "XamlToPng.txt"));
        }

        [Fact]
        public void NoArgumentsPrintsUsage() {
            Assert.Contains("usage: XamlToPng output-png-filename [input-xaml-filename]", Run(0, ""));
        }

        [Fact]
        public void MissingInputFileIsLoggedAndReported() {
            string missing = Path.Combine(configHome, "missing.xaml");
            // An input file is named, so nothing is written to standard output and the exit code
            // is 1.
            Assert.Equal("", Run(1, "", Path.Combine(configHome, "out.png"), missing));
            Assert.Contains(missing, error);
            Assert.Contains(missing, Log());
        }

        [Fact]
        public void MalformedStandardInputIsLogged() {
            // With no input file argument, the program reads this XAML from standard input, and
            // the closing bracket is missing.
            Run(1, "<Page Width=\"200\"", Path.Combine(configHome, "out.png"));
            Assert.Contains("Unexpected end of file", Log());
        }
    }
}
