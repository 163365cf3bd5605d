/*
 * XML root list of CastlePartData entries, searched by GetPriceOfCastlePart.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;


[XmlRootAttribute("PartsOfCastles")]
public class PartsOfCastles : List<CastlePartData>
{
}
