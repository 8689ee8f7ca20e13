/*
 * Defines the XML shape of a language file: a root with a "key" list of "value" elements, each
 * holding key and value attributes.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class Language
{
	[XmlAttribute]
	public string value;
	[XmlAttribute]
	public string key;

	public Language()
	{

	}

	public Language(string _key, string _value)
	{
		key = _key;
		value = _value;
	}
}

[System.Serializable]
[XmlRoot ("XMLSerializableLanguage")]
public class XMLSerializableLanguage
{
	[XmlArray ("key")]
	[XmlArrayItem ("value")]
	public List<Language> language = new List<Language>();

	public XMLSerializableLanguage ()
	{

	}

	public void Save(string fileName)
	{
		// Overwrites StreamingAssets/fileName.xml if it exists.
		var stream = new FileStream(Application.streamingAssetsPath + "/"  + fileName + ".xml",FileMode.Create);
		XmlSerializer serializer = new XmlSerializer(typeof(XMLSerializableLanguage));
		serializer.Serialize(stream, this);
		stream.Close();     
	}
}
