using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class xml_utils
{
	/// <summary>
	/// Reads the price list: a PartsOfCastles root with CastlePartData name/price entries.
	/// </summary>
	public static PartsOfCastles readInfoAboutPartsOfCastles(TextAsset data)
	{
		var serializer = new XmlSerializer(typeof(PartsOfCastles));
		using (var reader = new StringReader(data.text))
		{
			return (PartsOfCastles)serializer.Deserialize(reader);
		}
	}
}
