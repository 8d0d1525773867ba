// Stand-in for Gurock.SmartInspect: logging through SiAuto.Si and SiAuto.Main into a plain text file.
// Of the connections only text(...) is written (append, filename, indent, level; maxsize and maxparts
// are not applied); file(...) and pipe() are skipped, as there is no viewer for them here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Gurock.SmartInspect
{
    /// <summary>Log levels, lowest first.</summary>
    public enum Level
    {
        Debug,
        Message,
        Error
    }

    /// <summary>The default logger and its session.</summary>
    public static class SiAuto
    {
        private static readonly SiLogger si = new SiLogger();
        private static readonly SiSession main = new SiSession(si);

        /// <summary>
        /// In SmartInspect, Si is of the class SmartInspect and Main is of the class Session. Here
        /// they are SiLogger and SiSession instead.
        /// </summary>
        public static SiLogger Si
        {
            get { return si; }
        }

        public static SiSession Main
        {
            get { return main; }
        }
    }

    /// <summary>
    /// The logger: entries reach its connections only while Enabled is true and Connections is set;
    /// earlier entries are dropped.
    /// </summary>
    public sealed class SiLogger
    {
        private readonly object sync = new object();
        private readonly List<TextConnection> connections = new List<TextConnection>();
        private string connectionsText = "";

        internal SiLogger()
        {
            DefaultLevel = Level.Message;
            AppName = "";
        }

        public bool Enabled { get; set; }

        /// <summary>Level of the session methods that take no level.</summary>
        public Level DefaultLevel { get; set; }

        public string AppName { get; set; }

        /// <summary>
        /// Connection string such as text(append=true, filename="log.txt", indent=true, level=message).
        /// Setting it closes the previous files and opens the new ones (append=false empties the file).
        /// </summary>
        public string Connections
        {
            get
            {
                return connectionsText;
            }
            set
            {
                lock (sync)
                {
                    foreach (TextConnection connection in connections)
                    {
                        connection.Close();
                    }
                    connections.Clear();
                    connectionsText = value ?? "";
                    foreach (KeyValuePair<string, Dictionary<string, string>> protocol in ParseConnections(connectionsText))
                    {
                        if (protocol.Key == "text")
                        {
                            connections.Add(new TextConnection(protocol.Value));
                        }
                    }
                }
            }
        }

        /// <summary>True when an entry of this level would be written anywhere.</summary>
        internal bool IsOn(Level level)
        {
            if (!Enabled)
            {
                return false;
            }
            lock (sync)
            {
                foreach (TextConnection connection in connections)
                {
                    if (level >= connection.Level)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Writes one entry; indentChange +1 after an entered method, -1 before a left one.</summary>
        internal void Write(Level level, string text, int indentChange)
        {
            DateTime time = DateTime.Now;
            lock (sync)
            {
                foreach (TextConnection connection in connections)
                {
                    connection.Write(time, level, text, indentChange);
                }
            }
        }

        /// <summary>Splits "name(key=value, key="quoted value"), name()" into protocols and their options.</summary>
        private static List<KeyValuePair<string, Dictionary<string, string>>> ParseConnections(string text)
        {
            List<KeyValuePair<string, Dictionary<string, string>>> result = new List<KeyValuePair<string, Dictionary<string, string>>>();
            int pos = 0;
            while (true)
            {
                while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == ','))
                {
                    pos++;
                }
                if (pos >= text.Length)
                {
                    return result;
                }
                int open = text.IndexOf('(', pos);
                if (open < 0)
                {
                    throw new FormatException("Missing '(' in connections: " + text);
                }
                string name = text.Substring(pos, open - pos).Trim().ToLowerInvariant();
                Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                pos = open + 1;
                while (true)
                {
                    while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == ','))
                    {
                        pos++;
                    }
                    if (pos >= text.Length)
                    {
                        throw new FormatException("Missing ')' in connections: " + text);
                    }
                    if (text[pos] == ')')
                    {
                        pos++;
                        break;
                    }
                    int equals = text.IndexOf('=', pos);
                    if (equals < 0)
                    {
                        throw new FormatException("Missing '=' in connections: " + text);
                    }
                    string key = text.Substring(pos, equals - pos).Trim();
                    pos = equals + 1;
                    while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                    {
                        pos++;
                    }
                    StringBuilder value = new StringBuilder();
                    if (pos < text.Length && text[pos] == '"')
                    {
                        // A quoted value; two quotes stand for one.
                        pos++;
                        while (pos < text.Length && !(text[pos] == '"' && (pos + 1 >= text.Length || text[pos + 1] != '"')))
                        {
                            if (text[pos] == '"')
                            {
                                pos++;
                            }
                            value.Append(text[pos]);
                            pos++;
                        }
                        pos++;
                    }
                    else
                    {
                        while (pos < text.Length && text[pos] != ',' && text[pos] != ')')
                        {
                            value.Append(text[pos]);
                            pos++;
                        }
                    }
                    options[key] = value.ToString().Trim();
                }
                result.Add(new KeyValuePair<string, Dictionary<string, string>>(name, options));
            }
        }

        /// <summary>
        /// The text(...) connection: one line per entry, "[time] Level: text", indented between
        /// entered and left methods when indent=true, only entries at or above its level.
        /// </summary>
        private sealed class TextConnection
        {
            internal readonly Level Level = Level.Debug;
            private readonly bool indent;
            private readonly StreamWriter writer;
            private int depth;

            internal TextConnection(Dictionary<string, string> options)
            {
                string value;
                string fileName = options.TryGetValue("filename", out value) ? value : "log.txt";
                if (Path.DirectorySeparatorChar == '/')
                {
                    fileName = fileName.Replace('\\', '/');
                }
                bool append = options.TryGetValue("append", out value) && IsTrue(value);
                indent = options.TryGetValue("indent", out value) && IsTrue(value);
                if (options.TryGetValue("level", out value))
                {
                    // Enum.Parse here knows only debug, message and error. So level=verbose,
                    // level=warning or level=fatal, which SmartInspect accepts, throws an
                    // ArgumentException out of the Connections setter.
                    Level = (Level)Enum.Parse(typeof(Level), value, true);
                }

                string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                FileStream stream = new FileStream(fileName, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                writer = new StreamWriter(stream, new UTF8Encoding(false));
                writer.AutoFlush = true;
            }

            private static bool IsTrue(string value)
            {
                return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            }

            internal void Write(DateTime time, Level level, string text, int indentChange)
            {
                if (level < Level)
                {
                    return;
                }
                if (indentChange < 0 && depth > 0)
                {
                    depth--;
                }
                string line = string.Format(CultureInfo.InvariantCulture, "[{0:yyyy-MM-dd HH:mm:ss.fff}] {1}: {2}{3}",
                    time, level, indent ? new string(' ', depth * 3) : "", OneLine(text));
                writer.WriteLine(line);
                if (indentChange > 0)
                {
                    depth++;
                }
            }

            private static string OneLine(string text)
            {
                return (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Trim('\n').Replace("\n", " ");
            }

            internal void Close()
            {
                writer.Dispose();
            }
        }
    }

    /// <summary>The logging methods of SiAuto.Main.</summary>
    public sealed class SiSession
    {
        private readonly SiLogger parent;

        internal SiSession(SiLogger parent)
        {
            this.parent = parent;
        }

        public void EnterMethod(Level level, string methodName)
        {
            Log(level, "Enter method: " + methodName, 1);
        }

        public void EnterMethod(string methodName)
        {
            EnterMethod(parent.DefaultLevel, methodName);
        }

        public void LeaveMethod(Level level, string methodName)
        {
            Log(level, "Leave method: " + methodName, -1);
        }

        public void LeaveMethod(string methodName)
        {
            LeaveMethod(parent.DefaultLevel, methodName);
        }

        public void EnterProcess(string processName)
        {
            Log(parent.DefaultLevel, "Enter process: " + processName, 0);
        }

        public void LogDebug(string title)
        {
            Log(Level.Debug, title, 0);
        }

        public void LogMessage(string title)
        {
            Log(Level.Message, title, 0);
        }

        public void LogError(string title)
        {
            Log(Level.Error, title, 0);
        }

        public void LogException(Exception ex)
        {
            if (parent.IsOn(Level.Error))
            {
                Log(Level.Error, ex == null ? "Exception: <null>" : string.Format("{0}: {1}", ex.GetType().FullName, ex.Message), 0);
            }
        }

        public void LogArray(Level level, string title, params object[] values)
        {
            if (parent.IsOn(level))
            {
                StringBuilder text = new StringBuilder(title).Append(" = [");
                if (values != null)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        text.Append(i == 0 ? "" : ", ").Append(Show(values[i]));
                    }
                }
                Log(level, text.Append(']').ToString(), 0);
            }
        }

        public void LogArray(string title, params object[] values)
        {
            LogArray(parent.DefaultLevel, title, values);
        }

        public void LogString(Level level, string name, string value)
        {
            Log(level, string.Format("{0} = \"{1}\"", name, value), 0);
        }

        public void LogString(string name, string value)
        {
            LogString(parent.DefaultLevel, name, value);
        }

        public void LogBool(Level level, string name, bool value)
        {
            Log(level, string.Format("{0} = {1}", name, value ? "True" : "False"), 0);
        }

        public void LogBool(string name, bool value)
        {
            LogBool(parent.DefaultLevel, name, value);
        }

        public void LogInt(Level level, string name, int value)
        {
            Log(level, string.Format(CultureInfo.InvariantCulture, "{0} = {1}", name, value), 0);
        }

        public void LogDictionary(Level level, string title, IDictionary dictionary)
        {
            if (parent.IsOn(level))
            {
                StringBuilder text = new StringBuilder(title).Append(" = {");
                if (dictionary != null)
                {
                    bool first = true;
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        text.Append(first ? "" : ", ").Append(Show(entry.Key)).Append(": ").Append(Show(entry.Value));
                        first = false;
                    }
                }
                Log(level, text.Append('}').ToString(), 0);
            }
        }

        private static string Show(object value)
        {
            return value == null ? "<null>" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private void Log(Level level, string text, int indentChange)
        {
            if (parent.IsOn(level))
            {
                parent.Write(level, text, indentChange);
            }
        }
    }
}
