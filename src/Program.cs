/*
 * Command-line entry point that reads XAML from a file or from standard input and converts it to a
 * PNG. On failure it writes the message to standard error and to a log file in the user's
 * application data folder.
 */
namespace XamlToPng {
    using System;
    using System.Text;
    using System.Windows;
    using System.Xml;
    using System.IO;

    public class Program {
        private static string LogDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\IxreRioShare";
        private static string LogFilePath = LogDirectory + "\\XamlToPng.txt";

        /// <summary>
        /// WPF elements and rendering need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            // With no arguments only the usage text is printed, and the exit code stays 0.
            if (args.Length == 0) {
                Console.Out.WriteLine("usage: XamlToPng output-png-filename [input-xaml-filename]");
                return;
            }

            try{
                string outfile = args[0];
                string infile = "";

                Converter converter = new Converter();
                XmlDocument doc = new XmlDocument();
                // The output path comes first. Without a second argument, the XML is read from
                // standard input.
                if(args.Length>1) {
                    infile = args[1];
                    doc.Load(infile);
                } else {
                    doc.Load(Console.OpenStandardInput());
                }
                converter.Convert(doc, outfile);

            }catch(Exception ee){
                // Every failure ends up as a log entry with only its message. The message is also
                // printed to standard error and the process exits with code 1.
                Log(ee.Message);
                Console.Error.WriteLine(ee.Message);
                Environment.ExitCode = 1;
            }
        }

        /// <summary>
        /// This method is to report the error in log file
        /// </summary>
        private static void Log(string logMessage)
        {
            // Every exception here is swallowed, so a failed log write cannot replace the original
            // error or change the exit code.
            try
            {
                if (!System.IO.Directory.Exists(LogDirectory))
                {
                    System.IO.DirectoryInfo directoryInfo = System.IO.Directory.CreateDirectory(LogDirectory);
                    // Clears the read-only flag only on a folder that was just created.
                    directoryInfo.Attributes &= ~System.IO.FileAttributes.ReadOnly;
                }
                using (StreamWriter w = File.AppendText(LogFilePath))
                {
                    // WriteLine adds its own line break after "\r\n", which leaves blank lines
                    // between entries.
                    w.WriteLine("\r\n");
                    w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                    w.WriteLine("  :");
                    w.WriteLine("  :{0}", logMessage);
                    w.WriteLine("-------------------------------");
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the file path of the running assembly.
        /// </summary>
        public static string GetLocation() {
            return System.Reflection.Assembly.GetExecutingAssembly().Location;
        }
    }
}
