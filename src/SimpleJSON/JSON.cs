/*
 * Implements JSON object and scalar nodes on top of JSONNode: JSONClass maps keys to child nodes
 * and JSONData keeps each scalar as text. Both render as compact or indented JSON and as binary,
 * where each node writes a tag byte and its payload, and an object recurses into its children.
 * JSON.Parse forwards to JSONNode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleJSON {
	public class JSONClass : JSONNode, IEnumerable {
		private Dictionary<string,JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		#region common interface

		public override JSONNode this[string aKey]
		{
			get {
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set {
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey,value);
			}
		}
		public override JSONNode this[int aIndex]
		{
			get
			{
				// Index position follows the dictionary's enumeration order; an out-of-range index
				// returns null on read and is ignored on write.
				if (aIndex<0 || aIndex >= m_Dict.Count)
					return null;
				var item = m_Dict.ElementAt(aIndex);
				return item.Value;
			}
			set
			{
				if (aIndex<0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}
		public override int Count { get { return m_Dict.Count; } }
		

		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey,aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(),aItem);
		}
		
		public override JSONNode Remove(string aKey)
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}
		
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				// First throws when no entry holds aNode; the catch turns that into a null result.
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Childs { 
			get {
				foreach(KeyValuePair<string,JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		#endregion common interface

		#region Enumerator
		
		/// <summary>
		/// Yields KeyValuePair entries, unlike Childs, which yields only the values.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}
		#endregion Enumerator

		#region Serialization

		public override string ToString()
		{
			string s = "{";
			// add all properties to json string 
			// -> properties in dictionary
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// s starts as "{" with length 1, so a separator is added only after the first
				// entry.
				if (s.Length > 2) s += ", ";
				s += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value;
			}
			s += "}";
			return s;
		}

		public override string ToString(string aPrefix)
		{
			string s = "{ ";
			// add all properties to json string 
			// -> properties in dictionary
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				if (s.Length > 3) s += ", ";
				// Each nesting level indents three spaces more than its parent prefix.
				s += "\n" + aPrefix + "   ";
				s += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			s += "\n" + aPrefix + "}";
			return s;
		}

		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			// Layout: Class tag, Int32 entry count, then for each entry the length-prefixed key
			// followed by the child's own serialized form.
			aWriter.Write(m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
		#endregion Serialization
	}
	// End of JSONClass

	public class JSONData : JSONNode
	{
		#region common interface
		private string m_Data;
		public override string Value
		{
			get { return m_Data; } 
			set { m_Data = value; }
		}

		public JSONData(string aData)
		{
			m_Data = aData;
		}

		public JSONData(float aData)
		{
			// Number and bool constructors store their text through the inherited As* setters.
			AsFloat = aData;
		}
		
		public JSONData(double aData)
		{
			AsDouble = aData;
		}
		
		public JSONData(bool aData)
		{
			AsBool = aData;
		}
		
		public JSONData(int aData)
		{
			AsInt = aData;
		}

		#endregion common interface

		#region Serialization

		public override string ToString()
		{
			return "\"" + JSONNode.Escape( m_Data ) + "\"";
		}

		public override string ToString(string aPrefix)
		{
			return "\"" + JSONNode.Escape( m_Data ) + "\"";
		}

		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// Picks the binary tag by round-tripping through a scratch node as int, float, double,
			// then bool; the first type whose text equals m_Data exactly is written in binary
			// form.
			var tmp = new JSONData("");
			
			tmp.AsInt = AsInt;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.IntValue);
				aWriter.Write(AsInt);
				return;
			}
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.FloatValue);
				aWriter.Write(AsFloat);
				return;
			}
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write(AsDouble);
				return;
			}
			
			tmp.AsBool = AsBool;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.BoolValue);
				aWriter.Write(AsBool);
				return;
			}
			// No typed round-trip matched, so the raw string is written.
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
		#endregion Serialization
	}
	// End of JSONData
	
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
