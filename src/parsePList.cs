/*
 * Reads an XML property list whose root plist holds an array of dict elements, and merges every
 * dict's pairs into this dictionary, so a later dict overrides an earlier equal key. Any failure
 * is swallowed, keeping whatever was parsed so far.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace WiFiScanner
{
	class parsePList : Dictionary<string, object>
	{
		// Create the plist, either empty or from file
		public parsePList()
		{
		}
		public parsePList(string file)
		{
			Load(file);
		}

		// Load the data
		public void Load(string file)
		{
			Clear();
			try
			{
				XDocument doc = XDocument.Load(file);
				XElement plist = doc.Element("plist");
				XElement array = plist.Element("array");
				foreach (var dict in array.Elements("dict"))
				{
					var elements = dict.Elements();
					Parse(this, elements);
				}
			}
			catch (Exception)
			{
			}
		}

		// Parse a dictionary into the supplied dict object
		void Parse(parsePList dict, IEnumerable<XElement> elements)
		{
			// Children alternate key then value, so a step of 2 pairs them. An odd count makes
			// ElementAt throw, which Load catches.
			for (int i = 0; i < elements.Count(); i += 2)
			{
				var key = elements.ElementAt(i);
				var value = elements.ElementAt(i + 1);
				dict[key.Value] = ParseValue(value);
			}
		}

		List<object> ParseArray(IEnumerable<XElement> elements)
		{
			var retval = new List<object>();
			foreach (var data in elements)
			{
				var val = ParseValue(data);
				retval.Add(val);
			}
			return retval;
		}

		// Parse an XML element into an object
		object ParseValue(XElement val)
		{
			// integer becomes Int64; real becomes Single, read with the invariant culture so a dot
			// is the decimal mark. dict and array recurse.
			switch (val.Name.ToString())
			{
				case "string":
					return val.Value;
				case "integer":
					return Int64.Parse(val.Value);
				case "real":
					return Single.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture);
				case "true":
					return true;
				case "false":
					return false;
				case "dict":
					var dict = new parsePList();
					Parse(dict, val.Elements());
					return dict;
				case "array":
					var array = ParseArray(val.Elements());
					return array;
			}
			// Any other element name, such as date, throws and ends Load with what has been read
			// so far.
			throw new ArgumentException("Unsupported");
		}
	}
}
