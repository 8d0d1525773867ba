using System;
using System.IO;
using System.Reflection;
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

        /// <summary>
        /// Runs Program.Main until it returns. Main ends with Application.Exit, whose quit message
        /// would end the next start's first dialog at once; it is taken from the queue here.
        /// </summary>
        public static void Run(params string[] args)
        {
            typeof(clsGlobal).Assembly.GetType("SynchPST.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
            Application.DoEvents();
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
