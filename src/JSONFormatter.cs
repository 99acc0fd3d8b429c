/*
 * Pretty-prints a JSON string in one pass over its characters. Outside string literals, whitespace
 * is dropped and brackets or braces open or close an indent level on a new line. Colons get spaces
 * and commas end the line. String contents are copied verbatim until the closing quote. NewLine
 * appends a line break and then the indent string once per level.
 */
using System;
using System.Text;

using ellania;
using ellania.Sell;

public static class JSONFormatter
{
	public static string Format(string json)
	{
		return Format(json, "\t");
	}
	public static string Format(string json, string indent_string)
	{
		StringBuilder buffer = new StringBuilder();
		int indent = 0;
		bool quote_on = false;
		
		int jsonLength = json.Length;
		for (int i=0; i < jsonLength ; i++) {
			char chr = json[i];
			
			if (quote_on) {
				buffer.Append(chr);
				if (chr == '\"') {
					// A quote preceded by a backslash is treated as escaped and keeps the string
					// open.
					if ((0 < i) && (json[i - 1] != '\\')) {
						quote_on = false;
					}
				}
			} else if (char.IsWhiteSpace(chr)) {
				//	Nothing to do...
			} else {
				switch ((int)chr) {
				case '[': // fall through...
				case '{': // fall through...
					buffer.Append(chr);
					indent++;
					NewLine(buffer, indent, indent_string);
					break;
				case ']': // fall through...
				case '}':
					indent--;
					NewLine(buffer, indent, indent_string);
					buffer.Append(chr);
					break;
				case ':':
					buffer.Append(" : ");
					break;
				case ',':
					buffer.Append(" ,");
					NewLine(buffer, indent, indent_string);
					break;
				case '\"':
					buffer.Append(chr);
					quote_on = true;
					break;
				default:
					buffer.Append(chr);
					break;
				}
			}
		}
		return buffer.ToString();
	}
	
	static private void NewLine(StringBuilder buffer, int indent, string indent_string)
	{
		buffer.AppendLine();
		for(int i = 0; i < indent; i++) {
			buffer.Append(indent_string);
		}
	}
}
