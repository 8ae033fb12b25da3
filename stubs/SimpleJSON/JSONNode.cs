// A replacement for the SimpleJSON base classes (JSONNode, JSONLazyCreator, JSONBinaryTag),
// written from the callers: what src/SimpleJSON/JSON.cs and JSONArray.cs override or call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON {
	// The tag bytes of the binary form (JSONClass, JSONArray and JSONData.Serialize write them).
	public enum JSONBinaryTag {
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7
	}

	public class JSONNode {
		#region common interface
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual JSONNode Remove(string aKey) { return null; }
		public virtual JSONNode Remove(int aIndex) { return null; }
		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public virtual string ToString(string aPrefix) { return ToString(); }
		public virtual void Serialize(System.IO.BinaryWriter aWriter) { }
		#endregion common interface

		#region typed values
		// The getters parse Value, the setters write it (invariant culture, so the text round-trips).
		public virtual int AsInt {
			// These typed getters and setters read and write the text in the invariant culture,
			// where SimpleJSON's own JSONNode uses the current culture.
			get { int v = 0; int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v); return v; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public virtual float AsFloat {
			get { float v = 0f; float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v); return v; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public virtual double AsDouble {
			get { double v = 0.0; double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v); return v; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public virtual bool AsBool {
			get {
				bool v = false;
				if (bool.TryParse(Value, out v))
					return v;
				return !string.IsNullOrEmpty(Value);
			}
			set { Value = value ? "true" : "false"; }
		}
		#endregion typed values

		public static string Escape(string aText) {
			StringBuilder s = new StringBuilder();
			foreach (char c in aText) {
				switch (c) {
				case '\\': s.Append("\\\\"); break;
				case '\"': s.Append("\\\""); break;
				case '\n': s.Append("\\n"); break;
				case '\r': s.Append("\\r"); break;
				case '\t': s.Append("\\t"); break;
				case '\b': s.Append("\\b"); break;
				case '\f': s.Append("\\f"); break;
				default: s.Append(c); break;
				}
			}
			return s.ToString();
		}

		#region parsing
		// Objects become JSONClass, arrays JSONArray, strings and bare tokens (numbers, true,
		// false, null) JSONData holding their text.
		public static JSONNode Parse(string aJSON) {
			int i = 0;
			JSONNode node = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			if (i < aJSON.Length)
				throw new Exception("JSON parse: unexpected text at " + i);
			return node;
		}

		static JSONNode ParseValue(string s, ref int i) {
			char c = Next(s, ref i);
			if (c == '{') {
				JSONClass obj = new JSONClass();
				i++;
				if (Next(s, ref i) == '}') { i++; return obj; }
				while (true) {
					Next(s, ref i);
					string key = ParseString(s, ref i);
					Expect(s, ref i, ':');
					obj.Add(key, ParseValue(s, ref i));
					if (Next(s, ref i) == ',') { i++; continue; }
					Expect(s, ref i, '}');
					return obj;
				}
			}
			if (c == '[') {
				JSONArray arr = new JSONArray();
				i++;
				if (Next(s, ref i) == ']') { i++; return arr; }
				while (true) {
					arr.Add(null, ParseValue(s, ref i));
					if (Next(s, ref i) == ',') { i++; continue; }
					Expect(s, ref i, ']');
					return arr;
				}
			}
			if (c == '"')
				return new JSONData(ParseString(s, ref i));
			int start = i;
			while (i < s.Length && ",:{}[]\" \t\r\n".IndexOf(s[i]) < 0)
				i++;
			if (i == start)
				throw new Exception("JSON parse: value expected at " + i);
			return new JSONData(s.Substring(start, i - start));
		}

		static string ParseString(string s, ref int i) {
			Expect(s, ref i, '"');
			StringBuilder text = new StringBuilder();
			while (true) {
				if (i >= s.Length)
					throw new Exception("JSON parse: unterminated string");
				char c = s[i++];
				if (c == '"')
					return text.ToString();
				if (c != '\\') { text.Append(c); continue; }
				if (i >= s.Length)
					throw new Exception("JSON parse: unterminated string");
				char e = s[i++];
				switch (e) {
				case 'n': text.Append('\n'); break;
				case 'r': text.Append('\r'); break;
				case 't': text.Append('\t'); break;
				case 'b': text.Append('\b'); break;
				case 'f': text.Append('\f'); break;
				case 'u':
					if (i + 4 > s.Length)
						throw new Exception("JSON parse: bad \\u escape");
					text.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
					i += 4;
					break;
				default: text.Append(e); break;
				}
			}
		}

		static void SkipSpace(string s, ref int i) {
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		// The next non-space character, left unread.
		static char Next(string s, ref int i) {
			SkipSpace(s, ref i);
			if (i >= s.Length)
				throw new Exception("JSON parse: unexpected end");
			return s[i];
		}

		static void Expect(string s, ref int i, char c) {
			if (Next(s, ref i) != c)
				throw new Exception("JSON parse: '" + c + "' expected at " + i);
			i++;
		}
		#endregion parsing
	}

	// What reading a missing key or index returns: empty until something is written to it, which
	// then adds the written node to the parent (under the key, or appended to an array).
	public class JSONLazyCreator : JSONNode {
		/// <summary>
		/// A missing key read here is an ordinary object, so comparing it with null gives false in
		/// this stub, unlike SimpleJSON, where a lazy creator compares equal to null.
		/// </summary>
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode) {
			m_Node = aNode;
		}

		public JSONLazyCreator(JSONNode aNode, string aKey) {
			m_Node = aNode;
			m_Key = aKey;
		}

		private void Set(JSONNode aVal) {
			if (m_Node != null)
				m_Node.Add(m_Key, aVal);
			m_Node = null;
		}

		public override JSONNode this[int aIndex] {
			get { return new JSONLazyCreator(this); }
			set {
				JSONArray tmp = new JSONArray();
				tmp.Add(null, value);
				Set(tmp);
			}
		}

		public override JSONNode this[string aKey] {
			get { return new JSONLazyCreator(this, aKey); }
			set { Add(aKey, value); }
		}

		public override void Add(string aKey, JSONNode aItem) {
			JSONClass tmp = new JSONClass();
			tmp.Add(aKey, aItem);
			Set(tmp);
		}

		/// <summary>
		/// Reading AsInt, AsFloat, AsDouble or AsBool here parses the empty Value to 0 or false and
		/// adds nothing to the parent, whereas SimpleJSON's lazy creator adds a node holding that
		/// default on such a read.
		/// </summary>
		public override string Value {
			get { return ""; }
			set { Set(new JSONData(value)); }
		}

		public override string ToString() { return ""; }
		public override string ToString(string aPrefix) { return ""; }
	}
}
