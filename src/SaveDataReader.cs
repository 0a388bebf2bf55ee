/*
 * Loads and stores a SaveData object as XML, choosing between a default bundled as a Unity
 * Resources text asset and a copy in the persistent data folder. Read first makes sure the
 * persistent file exists, copying the default into it when it is absent. It then deserializes both
 * and keeps the one with the higher version, preferring the persistent copy on ties. Write
 * serializes through XmlSerializer into a UTF-8 string and replaces the persistent file. The _data
 * field holds the last XML text read or written and is shared between these paths.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class SaveDataReader
{
	private string filePath;
	private string defaultSaveDataPath;
	private SaveData saveData;
	/// <summary>
	/// Raw XML text from the last LoadXML or Write call; Read deserializes it as the persistent
	/// candidate.
	/// </summary>
	private string _data;

	public SaveDataReader()
	{
		this.filePath = Application.persistentDataPath + "/savedata.xml";	
		// Resources path without an extension, as Resources.Load expects; the editor-side file is
		// this path plus ".xml" under the project's Resources folder.
		this.defaultSaveDataPath = "savedata/savedata";
	}

	public SaveData Read()
	{
		LoadXML();
        TextAsset textAsset = Resources.Load(this.defaultSaveDataPath) as TextAsset;
		this.saveData = (SaveData) this.DeserializeObject(textAsset.text);
		if(_data != string.Empty) {
			SaveData temp = (SaveData) this.DeserializeObject(_data);
			// The persistent copy wins when its version is equal or higher: with versions 3 and 3
			// it is kept, while a bundled default of version 4 replaces a stored version 3.
			if(temp.version >= saveData.version)
				this.saveData = temp;
		}

		return this.saveData;
	}

	public void Write(SaveData newData)
	{
		this._data = this.SerializeObject(newData);
		CreateXML(this._data, this.filePath);
	}

	private string UTF8ByteArrayToString(byte[] characters)
	{
		UTF8Encoding wnCoding = new UTF8Encoding();
		return wnCoding.GetString(characters);
	}

	private byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding wnCoding = new UTF8Encoding();
		return wnCoding.GetBytes(pXmlString);
	}

	private string SerializeObject(object pObject)
	{
		String XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(SaveData));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);


		// The writer's base stream is the memory stream created above, so its bytes hold the whole
		// serialized document.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}

	private object DeserializeObject(string pXmlizedString)
	{
		XmlSerializer xs = new XmlSerializer(typeof(SaveData));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		return xs.Deserialize(memoryStream);
	}

	//This HeIper Function Creates the File
	private void CreateXML(string data, string path)
	{
		StreamWriter writer;
		FileInfo t = new FileInfo(path);
		if (!t.Exists)
		{
			writer = t.CreateText();
		}
		else
		{
			// Deleting first makes the new text replace the old file entirely instead of being
			// written over its existing contents.
			t.Delete();
			writer = t.CreateText();
		}
		writer.Write(data);
		writer.Close();
		Debug.Log("File written.");

	}

	//This HeIper Function Loads the File
	private void LoadXML()
	{
		// On first run the default is copied to the persistent path so that the open below has a
		// file to read.
		if ( !File.Exists(filePath))
		{
			CreateNewSaveData();
		}
		StreamReader r = File.OpenText(filePath);
		string _info = r.ReadToEnd();
		r.Close();

		this._data = _info;
		Debug.Log("File Read");
	}

	private void CreatTextureFolder() {
		string path = Application.persistentDataPath + "/texture";
		if(Directory.Exists(path) == false) {
			Directory.CreateDirectory(path);
		}
	}

	private void DeleteTextureFolder() {
		string path = Application.persistentDataPath + "/texture";
		if (Directory.Exists(path) == true) {
			Directory.Delete(path, true);
		}
	}

	private void CreateNewSaveData() {
		TextAsset textAsset = Resources.Load(defaultSaveDataPath) as TextAsset;
		if (textAsset != null) {
			CreateXML(textAsset.text, filePath);
			CreatTextureFolder();
		}
		else {
			Debug.LogError("SaveDataReader: no default save data in " + defaultSaveDataPath);
		}
	}

	public void WriteDefaultSaveData(SaveData newData)
	{
		this._data = this.SerializeObject(newData);
		// Writes into the project's Resources folder at the path Read and CreateNewSaveData load
		// from, so this data becomes the bundled default.
		CreateXML(this._data, Application.dataPath + "/Resources/" + defaultSaveDataPath + ".xml");
	}

	public void DeleteDefaultSaveData() {
		FileInfo t = new FileInfo(Application.dataPath + "/Resources/" + defaultSaveDataPath + ".xml");
			if (t.Exists)
			{
				t.Delete();
			}
	}


	public void DeleteCurrentSaveData()
	{
		FileInfo t = new FileInfo(filePath);
		if (t.Exists)
		{
			t.Delete();
		}

		// The texture folder is removed along with the save; the next first-run copy in
		// CreateNewSaveData recreates it empty.
		DeleteTextureFolder();

	}
}
