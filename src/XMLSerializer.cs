/*
 * Reads and writes a LanguageDataPool as a UTF-8 XML file at the location and name given to the
 * constructor. CreateXML serializes the pool to a string and replaces the file with it; LoadXML
 * reads the whole file back and deserializes it, or returns null when the file is absent.
 */
using UnityEngine;

using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class XMLSerializer

{
	private string fileLocation;
	private string fileName;

	public XMLSerializer(string fileLocation, string fileName)
	{
		this.fileLocation = fileLocation;
		this.fileName = fileName;
	}

	private string UTF8ByteArrayToString(byte[] characters) 
	{
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	private byte[] StringToUTF8ByteArray(string pXmlString) 
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	private string SerializeObject(object pObject) 
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		// The serializer is fixed to LanguageDataPool, so the object passed to CreateXML must be
		// one.
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(LanguageDataPool));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	//Here we deserialize it back into its original form
	private object DeserializeObject(string pXmlizedString) 
	{
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(LanguageDataPool));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
		xmlTextReader.WhitespaceHandling = WhitespaceHandling.Significant;
		xmlTextReader.Normalization = true;
		// A null resolver stops the reader from fetching external resources such as DTDs or
		// entities referenced by the file.
		xmlTextReader.XmlResolver = null;
		return xs.Deserialize(xmlTextReader);
	}

	public void CreateXML(object data)
	{
		string dataToSave = SerializeObject(data);

		StreamWriter writer;

		// The path joins location and name with a slash; an existing file is deleted and
		// recreated, so its old contents never mix with the new.
		FileInfo t = new FileInfo(fileLocation + "/" + fileName);
		if (!t.Exists) {
			writer = t.CreateText();
		} else {
			t.Delete ();
			writer = t.CreateText ();
		}
		writer.Write(dataToSave);
		writer.Close();
	}
	
	public LanguageDataPool LoadXML()
	{
		if (File.Exists(fileLocation + "/" + fileName)) 
		{
			StreamReader r = File.OpenText(fileLocation + "/" + fileName);
			string _info = r.ReadToEnd();
			r.Close();

			LanguageDataPool dataPool = (LanguageDataPool)DeserializeObject(_info);
			
			return dataPool;
		}

		return null;
	}
}
