using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System;

/// <summary>
/// Summary
/// With this script in a scene, you can save the name and position of every game object in the scene
/// to a xml file on the local machine and load that list back from the file.
/// 
/// Instruction
/// Attach to an empty game object and run the game. Click on save to write the file, click on load
/// to read it back.
/// 
/// </summary>

/// <summary>
/// 
/// This is the structure you want to save, it holds the GameItems type that is saved as a list.
/// 
/// </summary>

[System.Serializable]
public class SaveStructure : ISerializable
{
	public SaveStructure()
	{
		
	}

	/// <summary>
	/// Adds no values. The list is written with XmlSerializer, which does not use ISerializable.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		
	}
	
	[System.Serializable()]
	public class GameItems : ISerializable
	{
		/// <summary>
		/// XmlSerializer writes these public fields as XML elements by name. Renaming one stops
		/// older save files from filling it.
		/// </summary>
		public string ID;
		public string Name;
		
		public float posx;
		public float posy;
		public float posz;
		
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to rebuild items on load.
		/// </summary>
		public GameItems()
		{
			ID = string.Empty;
			Name = string.Empty;
			
			posx = 0;
			posy = 0;
			posz = 0;
		}
		
		//Deserialization constructor.
		public GameItems(SerializationInfo info, StreamingContext ctxt)
		{
			//Get the values from info and assign them to the appropriate properties
			ID = (string)info.GetValue("ID", typeof(string));
			Name = (string)info.GetValue("Name", typeof(string));
			
			posx = (float)info.GetValue("posx", typeof(float));
			posy = (float)info.GetValue("posy", typeof(float));
			posz = (float)info.GetValue("posz", typeof(float));
		}
		
		//Serialization function.
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			//You can use any custom name for your name-value pair. But make sure you
			//read the values with the same name.

			info.AddValue("ID", ID);
			info.AddValue("Name", Name);
			
			info.AddValue("posx", posx);
			info.AddValue("posy", posy);
			info.AddValue("posz", posz);
		}
	}
}

/// <summary>
/// 
/// This is the class that handles all of the saving and loading, you may use this as an example to save other
/// objects to other xml files that reside in the game file.
///
/// </summary>
public class SaveLoadXML : MonoBehaviour 
{
	private Rect _Save;
	private Rect _Load;
	
	private Rect _SaveMSG;
	private Rect _LoadMSG;
	
	private bool _ShouldSave;
	private bool _ShouldLoad;
	
	private bool _SwitchSave;
	private bool _SwitchLoad;
	
	private string _data = string.Empty;
	
	private string _FileLocation;
	private string _FileName;
	
	//My list that I will save to file, you would do the same for another type of object
	private List<SaveStructure.GameItems> _GameItems;
	
	private GameObject[] bodies;

	private bool isSaving = false;
	private bool isLoading = false;

	#region Unity3d Callbacks

	void Awake() 
	{
		_GameItems = new List<SaveStructure.GameItems>();
	}

	void Start()
	{
		_Save = new Rect(10, 80, 100, 20);
		_Load = new Rect(10, 100, 100, 20);
		
		_SaveMSG = new Rect(10, 120, 400, 40);
		_LoadMSG = new Rect(10, 140, 400, 40);

		_FileLocation = Application.dataPath + "/";
		_FileName = "SaveData.xml";
	}

	void Update()
	{

	}

	void OnGUI()
	{
		// Read or parse errors are logged. _GameItems is replaced only after a successful parse,
		// so a failed load keeps the previous list.
		if (GUI.Button (_Load, "Load") && !isLoading) 
		{
			try
			{
				isLoading = true;

				GUI.Label(_LoadMSG, "Loading from: " + _FileLocation);
				LoadXML();

				Debug.Log("Data loaded");
			}
			catch(Exception ex)
			{
				Debug.LogError(ex.ToString());
			}
			finally
			{
				isLoading = false;
			}
		}

		if (GUI.Button (_Save, "Save") && !isSaving) 
		{
			try
			{
				isSaving = true;

				GUI.Label(_SaveMSG, "Saving to: " + _FileLocation);

				// Only active objects are returned, so inactive ones are not saved.
				bodies = FindObjectsOfType(typeof(GameObject)) as GameObject[];
				
				// A new list on each save, so items from an earlier save or load are not written
				// again.
				_GameItems = new List<SaveStructure.GameItems>();
				
				foreach(GameObject go in bodies)
				{
					SaveStructure.GameItems item = new SaveStructure.GameItems();
					// The instance ID keeps IDs distinct for objects with the same name. Instance
					// IDs are not stable between sessions, so a loaded ID need not match any live
					// object.
					item.ID = go.name + "_" + go.GetInstanceID();
					item.Name = go.name;
					item.posx = go.transform.position.x;
					item.posy = go.transform.position.y;
					item.posz = go.transform.position.z;
					
					_GameItems.Add(item);
				}
				
				// Serializing before CreateXML means a serialization error throws before the old
				// file is deleted.
				_data = SerializeObject(_GameItems);
				CreateXML();

				Debug.Log("Data Saved");

			}
			catch(Exception ex)
			{
				Debug.LogError(ex.ToString());
			}
			finally
			{
				isSaving = false;
			}
		}
	}

	#endregion

	#region private methods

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
	
	
	// Here we serialize our list of game items
	private string SerializeObject(object pObject) 
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<SaveStructure.GameItems>));

		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		// Encoding.UTF8 makes the writer emit a byte-order mark. It stays at the start of the
		// string as U+FEFF, is re-encoded on load and skipped by the reader.
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	//Here we deserialize it back into its original form
	private object DeserializeObject(string pXmlizedString) 
	{
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<SaveStructure.GameItems>));

		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
		// Only significant whitespace is reported. A null resolver keeps external resources named
		// in the file from being fetched.
		xmlTextReader.WhitespaceHandling = WhitespaceHandling.Significant;
		xmlTextReader.Normalization = true;
		xmlTextReader.XmlResolver = null;
		return xs.Deserialize(xmlTextReader);
	}

	private void CreateXML()
	{
		StreamWriter writer;
		// An existing file is deleted and recreated, so the whole file is replaced rather than
		// appended to.
		FileInfo t = new FileInfo(_FileLocation + "/" + _FileName);
		if (!t.Exists) {
			writer = t.CreateText();
		} else {
			t.Delete ();
			writer = t.CreateText ();
		}
		writer.Write(_data);
		writer.Close();
		
		Debug.Log("File written.");
	}

	private void LoadXML()
	{
		// A missing file is only logged, and _GameItems keeps its current contents.
		if (File.Exists(_FileLocation + "/" + _FileName)) 
		{
			StreamReader r = File.OpenText(_FileLocation + "/" + _FileName);
			string _info = r.ReadToEnd();
			r.Close();

			_GameItems = (List<SaveStructure.GameItems>)DeserializeObject(_info);
			
			Debug.Log("File Read with item count: " + _GameItems.Count);
		}
		else
		{
			Debug.Log("Files does not exist: " + _FileLocation + "/" + _FileName);
		}
	}

	#endregion

}
