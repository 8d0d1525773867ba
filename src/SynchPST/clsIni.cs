using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Gurock.SmartInspect;

namespace SynchPST
{
    /// <summary>
    /// Reads and writes INI files (the session files *.spo) with the rules of the Windows profile
    /// functions: sections and keys match regardless of case, values are trimmed and lose one
    /// pair of enclosing quotes, lines starting with ';' are comments. Files are written as UTF-8;
    /// files that are not valid UTF-8 are read in the system's ANSI code page.
    /// </summary>
    public static class clsIni
    {
        /// <summary>
        /// Sets key=value in [section] of the file, creating the file, the section or the key as
        /// needed. A null value removes the key. Returns false when the file can't be written.
        /// </summary>
        public static bool WritePrivateProfileString(string section, string key, string value, string fileName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsIni.WritePrivateProfileString");
            try
            {
                List<string> lstLines = ReadLines(fileName);
                int intSectionStart = FindSection(lstLines, section);
                if (intSectionStart < 0)
                {
                    if (value == null)
                    {
                        return true;
                    }
                    if (lstLines.Count > 0 && lstLines[lstLines.Count - 1].Trim() != "")
                    {
                        lstLines.Add("");
                    }
                    lstLines.Add("[" + section + "]");
                    lstLines.Add(key + "=" + value);
                }
                else
                {
                    int intSectionEnd = FindSectionEnd(lstLines, intSectionStart);
                    int intKeyLine = FindKey(lstLines, intSectionStart, intSectionEnd, key);
                    if (intKeyLine >= 0)
                    {
                        if (value == null)
                        {
                            lstLines.RemoveAt(intKeyLine);
                        }
                        else
                        {
                            lstLines[intKeyLine] = key + "=" + value;
                        }
                    }
                    else if (value != null)
                    {
                        // After the section's last non-empty line.
                        int intInsertAt = intSectionEnd;
                        while (intInsertAt > intSectionStart + 1 && lstLines[intInsertAt - 1].Trim() == "")
                        {
                            intInsertAt--;
                        }
                        lstLines.Insert(intInsertAt, key + "=" + value);
                    }
                }
                File.WriteAllText(fileName, string.Join("\r\n", lstLines.ToArray()) + "\r\n", new UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return false;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "clsIni.WritePrivateProfileString");
            }
        }

        /// <summary>
        /// The value of key in [section] of the file, or defaultValue when the file, the section
        /// or the key is missing.
        /// </summary>
        public static string GetIniFileString(string fileName, string section, string key, string defaultValue)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsIni.GetIniFileString");
            try
            {
                if (!File.Exists(fileName))
                {
                    return defaultValue;
                }
                List<string> lstLines = ReadLines(fileName);
                int intSectionStart = FindSection(lstLines, section);
                if (intSectionStart < 0)
                {
                    return defaultValue;
                }
                int intKeyLine = FindKey(lstLines, intSectionStart, FindSectionEnd(lstLines, intSectionStart), key);
                if (intKeyLine < 0)
                {
                    return defaultValue;
                }
                string strLine = lstLines[intKeyLine];
                string strValue = strLine.Substring(strLine.IndexOf('=') + 1).Trim();
                if (strValue.Length >= 2
                    && (strValue[0] == '"' || strValue[0] == '\'')
                    && strValue[strValue.Length - 1] == strValue[0])
                {
                    strValue = strValue.Substring(1, strValue.Length - 2);
                }
                return strValue;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return defaultValue;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "clsIni.GetIniFileString");
            }
        }

        private static List<string> ReadLines(string fileName)
        {
            List<string> lstLines = new List<string>();
            if (!File.Exists(fileName))
            {
                return lstLines;
            }
            byte[] bytContent = File.ReadAllBytes(fileName);
            string strContent;
            try
            {
                strContent = new UTF8Encoding(false, true).GetString(bytContent);
            }
            catch (DecoderFallbackException)
            {
                strContent = Encoding.Default.GetString(bytContent);
            }
            strContent = strContent.TrimStart('\uFEFF');
            using (StringReader myReader = new StringReader(strContent))
            {
                string strLine;
                while ((strLine = myReader.ReadLine()) != null)
                {
                    lstLines.Add(strLine);
                }
            }
            return lstLines;
        }

        /// <summary>
        /// Index of the "[section]" line, or -1.
        /// </summary>
        private static int FindSection(List<string> lstLines, string section)
        {
            for (int i = 0; i < lstLines.Count; i++)
            {
                string strLine = lstLines[i].Trim();
                if (strLine.StartsWith("[") && strLine.EndsWith("]")
                    && string.Equals(strLine.Substring(1, strLine.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the line after the section's last line (the next section's header or the end).
        /// </summary>
        private static int FindSectionEnd(List<string> lstLines, int intSectionStart)
        {
            int i = intSectionStart + 1;
            while (i < lstLines.Count && !lstLines[i].TrimStart().StartsWith("["))
            {
                i++;
            }
            return i;
        }

        /// <summary>
        /// Index of the "key=" line between the section header and its end, or -1.
        /// </summary>
        private static int FindKey(List<string> lstLines, int intSectionStart, int intSectionEnd, string key)
        {
            for (int i = intSectionStart + 1; i < intSectionEnd; i++)
            {
                string strLine = lstLines[i];
                if (strLine.TrimStart().StartsWith(";"))
                {
                    continue;
                }
                int intEquals = strLine.IndexOf('=');
                if (intEquals > 0 && string.Equals(strLine.Substring(0, intEquals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
