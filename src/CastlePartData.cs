/*
 * XML-serializable record pairing a castle part's name with its coin price.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[System.Serializable]
[XmlRootAttribute("CastlePartData")]
public class CastlePartData
{
	[XmlAttribute]
	public string name { get; set; }  

	[XmlAttribute]
	public uint price { get; set; }  
}
