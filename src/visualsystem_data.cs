/*
 * Model for XML serialization of visual descriptions: a part element with a number holds entry
 * elements, each with theme and id attributes and description elements. Each description gives
 * resource and text attributes and the x, y and maxWidth values.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using UnityEngine;

[Serializable]
[System.Xml.Serialization.XmlRoot("description")]
public class visual_description{
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string resource {
			get;
			set;
		}
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string text {
			get;
			set;
		}
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float? x {
			get;
			set;
		}
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float? y {
			get;
			set;
		}
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float? maxWidth {
			get;
			set;
		}

}

[Serializable]
public class visual_description_entry {
	
		/// <summary>
		/// Each description element directly under the entry fills this array, with no wrapping
		/// element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName = "description")]
		public visual_description[] descriptions;
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string theme {
			get;
			set;
		}
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string id {
			get;
			set;
		}
}
[Serializable]
[XmlType (TypeName = "part")]
public class visual_description_part {

		/// <summary>
		/// Each entry element directly under the part fills this array, with no wrapping element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName = "entry")]
		public visual_description_entry[] entries;
	
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int number {
			get;
			set;
		}
}
