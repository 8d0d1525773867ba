using System;
using System.IO;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace SynchPST.Tests
{
    /// <summary>
    /// Gives the whole test run a home of its own before anything reads it: per-user data,
    /// settings, the registry and the Outlook profile live under a fresh folder, and the
    /// desktop's opener is a script that records what it was asked to open.
    /// </summary>
    internal static class TestEnvironment
    {
        public static string Root { get; private set; }
        private static string OpenedFile;

        [ModuleInitializer]
        internal static void Initialize()
        {
            Root = Path.Combine(Path.GetTempPath(), "synchpst-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            // Mono keeps the current user's registry under the home folder, which it reads once at
            // start-up; its store folder is pointed at the tests' own before the first use.
            typeof(Microsoft.Win32.RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("user_store", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, Path.Combine(Root, "user-registry"));
            Environment.SetEnvironmentVariable("SYNCHPST_OUTLOOK_PROFILE", Path.Combine(Root, "profile.xml"));
            NewDataFolder();
            // Mono's settings provider finds the program's configuration beside the entry assembly,
            // which the test run lacks; it is pointed at SynchPST.exe.config, as when the program runs.
            BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            object settingsFile = typeof(LocalFileSettingsProvider).GetField("impl", hidden)
                .GetValue(SynchPST.Properties.Settings.Default.Providers["LocalFileSettingsProvider"]);
            settingsFile.GetType().GetMethod("CreateExeMap", hidden).Invoke(settingsFile, null);
            ((ExeConfigurationFileMap)settingsFile.GetType().GetField("exeMapCurrent", hidden).GetValue(settingsFile))
                .ExeConfigFilename = typeof(clsGlobal).Assembly.Location + ".config";

            string bin = Path.Combine(Root, "bin");
            Directory.CreateDirectory(bin);
            OpenedFile = Path.Combine(Root, "opened.txt");
            string opener = Path.Combine(bin, "xdg-open");
            File.WriteAllText(opener, "#!/bin/sh\necho \"$@\" >> '" + OpenedFile + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>Forgets what the desktop's opener was asked to open so far.</summary>
        public static void ForgetOpened()
        {
            File.Delete(OpenedFile);
        }

        /// <summary>
        /// Asserts that since ForgetOpened the desktop's opener was asked to open just these, in
        /// any order (openers run side by side); waits 10 s at most for them.
        /// </summary>
        public static void AssertOpened(params string[] targets)
        {
            string[] lines = new string[0];
            for (DateTime end = DateTime.Now.AddSeconds(10); lines.Length < targets.Length && DateTime.Now < end; System.Threading.Thread.Sleep(50))
            {
                lines = File.Exists(OpenedFile) ? File.ReadAllLines(OpenedFile) : lines;
            }
            Xunit.Assert.Equal(targets.OrderBy(t => t, StringComparer.Ordinal), lines.OrderBy(t => t, StringComparer.Ordinal));
        }

        /// <summary>
        /// Points the per-user data folder (settings database, logs) at a new empty folder and
        /// returns it.
        /// </summary>
        public static string NewDataFolder()
        {
            string data = Path.Combine(Root, "data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            return data;
        }
    }
}
