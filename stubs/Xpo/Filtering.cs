// Stand-in for DevExpress XPO: CriteriaOperator.Parse for equality conditions joined with AND,
// written as "[Name] = ?" (positional parameters) or "Name == 'literal'".
using System;
using System.Collections.Generic;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>A parsed criterion: one or more "member equals value" conditions that must all hold.</summary>
    public sealed class CriteriaOperator
    {
        /// <summary>Member name and the value it must equal, in the order written.</summary>
        internal readonly List<KeyValuePair<string, object>> Conditions = new List<KeyValuePair<string, object>>();

        private CriteriaOperator()
        {
        }

        /// <summary>
        /// Parses conditions such as "[SourceStoreId] = ? AND [TargetStoreId] = ?" or
        /// "SyncTaskName == 'Default'"; each ? takes the next of the parameters.
        /// </summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            if (parameters == null)
            {
                parameters = new object[0];
            }

            CriteriaOperator result = new CriteriaOperator();
            int pos = 0;
            int paramIndex = 0;
            while (true)
            {
                string name = ReadToken(criteria, ref pos, out char kind);
                if (kind != 'N')
                {
                    throw Error(criteria, pos, "a member name");
                }
                ReadToken(criteria, ref pos, out kind);
                if (kind != '=')
                {
                    throw Error(criteria, pos, "'=' or '=='");
                }
                string literal = ReadToken(criteria, ref pos, out kind);
                object value;
                if (kind == '?')
                {
                    if (paramIndex >= parameters.Length)
                    {
                        throw new ArgumentException(string.Format("Criteria \"{0}\" has more '?' than the {1} parameter(s) given.", criteria, parameters.Length));
                    }
                    value = parameters[paramIndex++];
                }
                else if (kind == 'L')
                {
                    value = literal;
                }
                else
                {
                    // Quoted text and '?' are the only values this stub takes. A number, which
                    // XPO's criteria language accepts, throws a FormatException in ReadToken. An
                    // unquoted word such as True is read as a name and throws here.
                    throw Error(criteria, pos, "'?' or a quoted value");
                }
                result.Conditions.Add(new KeyValuePair<string, object>(name, value));

                ReadToken(criteria, ref pos, out kind);
                if (kind == 'E')
                {
                    break;
                }
                if (kind != 'A')
                {
                    throw Error(criteria, pos, "AND or the end");
                }
            }
            if (paramIndex != parameters.Length)
            {
                throw new ArgumentException(string.Format("Criteria \"{0}\" uses {1} of the {2} parameter(s) given.", criteria, paramIndex, parameters.Length));
            }
            return result;
        }

        /// <summary>
        /// Reads the next token. kind: 'N' name, '=' equals, '?' parameter, 'L' quoted literal,
        /// 'A' the keyword AND, 'E' end of text.
        /// </summary>
        private static string ReadToken(string text, ref int pos, out char kind)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
            if (pos >= text.Length)
            {
                kind = 'E';
                return null;
            }
            char c = text[pos];
            if (c == '[')
            {
                int end = text.IndexOf(']', pos + 1);
                if (end < 0)
                {
                    throw Error(text, pos, "']'");
                }
                string name = text.Substring(pos + 1, end - pos - 1).Trim();
                pos = end + 1;
                kind = 'N';
                return name;
            }
            if (c == '\'')
            {
                StringBuilder value = new StringBuilder();
                pos++;
                while (true)
                {
                    if (pos >= text.Length)
                    {
                        throw Error(text, pos, "a closing quote");
                    }
                    if (text[pos] == '\'')
                    {
                        // Two quotes stand for one quote inside the literal.
                        if (pos + 1 < text.Length && text[pos + 1] == '\'')
                        {
                            value.Append('\'');
                            pos += 2;
                            continue;
                        }
                        pos++;
                        break;
                    }
                    value.Append(text[pos]);
                    pos++;
                }
                kind = 'L';
                return value.ToString();
            }
            if (c == '?')
            {
                pos++;
                kind = '?';
                return null;
            }
            if (c == '=')
            {
                pos++;
                if (pos < text.Length && text[pos] == '=')
                {
                    pos++;
                }
                kind = '=';
                return null;
            }
            if (char.IsLetter(c) || c == '_')
            {
                int start = pos;
                // A dotted path is read as one plain name. FindObject then finds no member by that
                // name and throws, whereas XPO follows such a path through referenced objects.
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.'))
                {
                    pos++;
                }
                string word = text.Substring(start, pos - start);
                kind = string.Equals(word, "AND", StringComparison.OrdinalIgnoreCase) ? 'A' : 'N';
                return word;
            }
            throw Error(text, pos, "a name, '=', '?', a quoted value or AND");
        }

        private static FormatException Error(string text, int pos, string expected)
        {
            return new FormatException(string.Format("Criteria \"{0}\": expected {1} at position {2}.", text, expected, pos));
        }
    }
}
