using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SynchPST.Tests
{
    /// <summary>
    /// Starts the program in this process as a user does, on the evaluation day given, with a
    /// fresh per-user data folder and default settings.
    /// </summary>
    internal static class Start
    {
        private const string EvaluationKey = @"Software\EvaluationMonitor\sOcqGLHWM4KKz96P3LIF";

        /// <summary>
        /// Sets up a first start: fresh data folder, default settings, the trial begun the
        /// given number of days ago (null: never started).
        /// </summary>
        public static string Fresh(int? evaluationDay = null)
        {
            string data = TestEnvironment.NewDataFolder();
            SynchPST.Properties.Settings.Default.Reset();
            SynchPST.Properties.Settings.Default.CallUpgrade = false;
            // The weekly update check is left to the tests of it: no other start reaches out.
            SynchPST.Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
            Registry.CurrentUser.DeleteSubKeyTree(EvaluationKey, false);
            if (evaluationDay.HasValue)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(EvaluationKey))
                {
                    key.SetValue("FirstUseDate", DateTime.Today.AddDays(-evaluationDay.Value).ToString("yyyy-MM-dd"));
                }
            }
            return data;
        }

        // The program reads its arguments from the process's command line, which Mono lets the
        // tests set.
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// Runs Program.Main, with the given arguments on its command line (none: an empty one, as
        /// a user starts it), until it returns.
        /// </summary>
        public static void Run(params string[] args)
        {
            string[] old = Environment.GetCommandLineArgs();
            string[] argv = new[] { old[0] }.Concat(args).ToArray();
            mono_runtime_set_main_args(argv.Length, argv);
            try
            {
                typeof(clsGlobal).Assembly.GetType("SynchPST.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, null);
                // Main ends with Application.Exit, whose quit message would end the next start's
                // first dialog at once; it is taken from the queue here.
                Application.DoEvents();
            }
            finally
            {
                mono_runtime_set_main_args(old.Length, old);
            }
        }

        /// <summary>Writes the hand-written store file of that name (Data/) into the folder.</summary>
        public static string StoreFile(string name, string folder, string fileName)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName);
            using (Stream from = typeof(Start).Assembly.GetManifestResourceStream(name))
            using (Stream to = File.Create(path))
            {
                from.CopyTo(to);
            }
            return path;
        }

        public static string LogText()
        {
            return File.ReadAllText(Path.Combine(clsUtilities.GetLogFolderPath(), "SynchPST-Textlog.txt"));
        }
    }
}
