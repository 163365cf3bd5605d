/*
 * Types for XML serialization of a sound effect list: the root element holds sound_effect items,
 * each with an id attribute and a description element that gives a resource attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using UnityEngine;
using System.Collections.Generic;

[XmlRoot ("descriptions_of_sound_effects")]
public class entries_of_descriptions_of_sound_effects : List<entry_of_description_of_sound_effect>
{

}

[Serializable]
[XmlType (TypeName = "sound_effect")]
public class entry_of_description_of_sound_effect {

	[System.Xml.Serialization.XmlElementAttribute(ElementName = "description")]
	public description_of_sound_effect descriptionOfSoundEffect;

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string id {
		get;
		set;
	}
}

[Serializable]
public class description_of_sound_effect {

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string resource {
		get;
		set;
	}
}
