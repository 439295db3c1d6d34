// Stands in for the protobuf-csharp-port generator (ProtoGen): reads the proto2 subset pool.proto
// is written in (package, top-level messages, optional/repeated fields, nested enums).
using System;
using System.Collections.Generic;
using System.Text;

namespace ProtoGen
{
    internal sealed class ProtoField
    {
        public bool Repeated;
        public string Type;
        public string Name;
        public int Number;
    }

    internal sealed class ProtoEnum
    {
        public string Name;
        public List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
    }

    internal sealed class ProtoMessage
    {
        public string Name;
        public List<ProtoField> Fields = new List<ProtoField>();
        public List<ProtoEnum> Enums = new List<ProtoEnum>();
    }

    internal sealed class ProtoFile
    {
        public string Package = "";
        public List<ProtoMessage> Messages = new List<ProtoMessage>();

        public static ProtoFile Parse(string text)
        {
            Queue<string> tokens = Tokenize(text);
            ProtoFile file = new ProtoFile();
            while (tokens.Count > 0)
            {
                // Only message and package are read here; any other top-level word is skipped
                // through the next semicolon, so a top-level enum or service, which proto2 allows,
                // is not read as a declaration.
                string word = tokens.Dequeue();
                if (word == "message")
                {
                    file.Messages.Add(ParseMessage(tokens));
                }
                else if (word == "package")
                {
                    file.Package = tokens.Dequeue();
                    Expect(tokens, ";");
                }
                else
                {
                    // syntax and option statements carry nothing the generated code needs.
                    while (tokens.Dequeue() != ";")
                    {
                    }
                }
            }
            return file;
        }

        private static ProtoMessage ParseMessage(Queue<string> tokens)
        {
            ProtoMessage message = new ProtoMessage { Name = tokens.Dequeue() };
            Expect(tokens, "{");
            while (true)
            {
                string word = tokens.Dequeue();
                if (word == "}") return message;
                if (word == "enum")
                {
                    ProtoEnum protoEnum = new ProtoEnum { Name = tokens.Dequeue() };
                    Expect(tokens, "{");
                    while ((word = tokens.Dequeue()) != "}")
                    {
                        Expect(tokens, "=");
                        protoEnum.Values.Add(new KeyValuePair<string, string>(word, tokens.Dequeue()));
                        Expect(tokens, ";");
                    }
                    message.Enums.Add(protoEnum);
                    continue;
                }
                // Only optional and repeated labels are read: a proto2 required field, which
                // protoc accepts, throws FormatException here, as does a nested message.
                if (word != "optional" && word != "repeated")
                {
                    throw new FormatException("message " + message.Name + ": expected a field label, found '" + word + "'");
                }
                ProtoField field = new ProtoField { Repeated = word == "repeated", Type = tokens.Dequeue(), Name = tokens.Dequeue() };
                Expect(tokens, "=");
                field.Number = int.Parse(tokens.Dequeue());
                // A field option such as [default = 0] before the semicolon fails this check,
                // though proto2 allows it.
                Expect(tokens, ";");
                message.Fields.Add(field);
            }
        }

        private static void Expect(Queue<string> tokens, string expected)
        {
            string found = tokens.Dequeue();
            if (found != expected)
            {
                throw new FormatException("expected '" + expected + "', found '" + found + "'");
            }
        }

        /// <summary>Words, numbers and quoted strings, each punctuation mark alone; comments dropped.</summary>
        private static Queue<string> Tokenize(string text)
        {
            Queue<string> tokens = new Queue<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
                {
                    while (i < text.Length && text[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? text.Length : end + 2;
                }
                else if (c == '"')
                {
                    int end = text.IndexOf('"', i + 1);
                    tokens.Enqueue(text.Substring(i, end - i + 1));
                    i = end + 1;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '-')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.' || text[i] == '-')) i++;
                    tokens.Enqueue(text.Substring(start, i - start));
                }
                else
                {
                    tokens.Enqueue(c.ToString());
                    i++;
                }
            }
            return tokens;
        }

        /// <summary>snake_case to PascalCase, as the port names properties: error_reason gives ErrorReason.</summary>
        public static string Pascal(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string part in name.Split('_'))
            {
                if (part.Length == 0) continue;
                sb.Append(char.ToUpperInvariant(part[0])).Append(part.Substring(1));
            }
            return sb.ToString();
        }

        public static string Camel(string name)
        {
            string pascal = Pascal(name);
            return char.ToLowerInvariant(pascal[0]) + pascal.Substring(1);
        }
    }
}
