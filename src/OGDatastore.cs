/*
 * Keeps one in-memory instance per model type and stores each as an XML file named after the type
 * under the app's persistent data path. GetModel returns the cached instance or calls
 * LoadModelFromDisk, which falls back to a new default instance when the file is absent or
 * unreadable and then caches it. SaveAllModelsToDisk writes every cached instance back through
 * SaveModelToDisk, and pausing the app triggers that save. The other delete and read methods work
 * on the files directly; only DeleteAllModelsFromDisk also empties the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class OGDatastore : Singleton<OGDatastore>, IOGDatastore
{

    /// <summary>
    /// Gates only the verbose Debug.Log output; error logs are written either way.
    /// </summary>
    private bool enableLogging;

    /// <summary>
    /// Keyed by the type's short name, the same name used for the file, so two types with the same
    /// short name map to one entry and one file.
    /// </summary>
    private Dictionary<string, object> datamodels = new Dictionary<string, object>();
    private static readonly string DsDirectory = Application.persistentDataPath + "/Datastores";
    private static readonly string DsFilepathFormat = DsDirectory + "/{0}.xml";

    public void DeleteAllModelsFromDisk()
    {
        if (Directory.Exists(DsDirectory))
        {
            // The recursive delete removes the whole folder, and clearing the cache afterwards
            // means the next GetModel rebuilds default models.
            Directory.Delete(DsDirectory, true);
        }

        this.datamodels.Clear();
    }

    /// <summary>
    /// Only the file is removed; an instance already cached for T stays in memory, and the next
    /// save writes it back.
    /// </summary>
    public void DeleteModelFromDisk<T>() where T : class
    {
        if (Directory.Exists(DsDirectory))
        {
            string filepath = string.Format(OGDatastore.DsFilepathFormat, typeof(T).Name);
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
        }
    }

    public void EnableLogging(bool enableLogging)
    {
        this.enableLogging = enableLogging;
    }

    /// <summary>
    /// The disk is read at most once per type until the cache is cleared; callers cast the result,
    /// as the gameDb property does.
    /// </summary>
    public object GetModel<T>() where T : class, new()
    {
        string key = typeof(T).Name;
        if (this.datamodels.ContainsKey(key))
        {
            return this.datamodels[key];
        }

        return this.LoadModelFromDisk<T>();
    }

    private object LoadModelFromDisk<T>()  where T : class, new()
    {
        string nameInUse = typeof(T).Name;
        string filepath = string.Format(OGDatastore.DsFilepathFormat, nameInUse);

        object retVal = null;

        if (File.Exists(filepath))
        {
            string fileContent = File.ReadAllText(filepath);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlReader reader = XmlReader.Create(new StringReader(fileContent));
            // A malformed or incompatible file is logged and replaced by a fresh default model,
            // which the next save writes over it.
            try
            {
                retVal = serializer.Deserialize(reader);
            }
            catch (Exception exception)
            {
                Debug.LogError("OGDatastore.LoadModelFromDisk() :: Unable to deserialize model [ " + nameInUse + " ], error=" + exception.Message);
                retVal = new T();
            }

            if (this.enableLogging)
            {
                Debug.Log("OGDatastore.LoadDataModelFromDisk() - XML [ " + nameInUse + " ] read from disk successfully. File Content:\n\n" + fileContent + "\n\n");
            }
        }
        else
        {
            retVal = new T();

            // In development builds only, the default model is serialized into a discarded writer
            // so that a type XmlSerializer cannot handle is reported in the log here.
            if (Debug.isDebugBuild)
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(retVal.GetType());
                    StringWriter writer = new StringWriter();
                    serializer.Serialize(writer, retVal);
                }
                catch (Exception exception)
                {
                    Debug.LogError("OGDatastore.LoadModelFromDisk() :: Unable to serialize model [ " + nameInUse + " ], error=" + exception.Message);
                }
            }

            if (this.enableLogging)
            {
                Debug.Log("OGDatastore.LoadModelFromDisk() - XML [ " + nameInUse + " ] not exist in disk. Returning a default model.");
            }
        }

        // add entry when necessary
        if (retVal != null)
        {
            // Assigning to an existing entry instead of calling Add avoids the ArgumentException
            // that Dictionary.Add throws on a duplicate key.
            string key = typeof(T).Name;
            if (this.datamodels.ContainsKey(key))
            {
                this.datamodels[key] = retVal;
                return retVal;
            }

            this.datamodels.Add(typeof(T).Name, retVal);
        }

        return retVal;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Passes false so every file is written inside this callback, before the app is
            // suspended.
            this.SaveAllModelsToDisk(false);
        }
    }

    public string ReadAllModelsFromDiskAsXmlString()
    {
        // Returns null when the folder is missing or holds no files; otherwise it returns each
        // file's text, in Directory.GetFiles order, joined by three newlines.
        if (!Directory.Exists(DsDirectory))
        {
            return null;
        }

        string[] filePaths = Directory.GetFiles(DsDirectory);
        string xmlData = null;
        if (filePaths != null)
        {
            foreach (var filePath in filePaths)
            {
                if (xmlData == null)
                {
                    xmlData = File.ReadAllText(filePath);
                }
                else
                {
                    xmlData += "\n\n\n" + File.ReadAllText(filePath);
                }
            }

        }
        return xmlData;
    }

    /// <summary>
    /// Reads the file as stored, ignoring unsaved changes in the cached instance; returns null when
    /// the file is missing.
    /// </summary>
    public string ReadModelFromDiskAsXmlString<T>() where T : class
    {
        string nameInUse = typeof(T).Name;
        string filepath = string.Format(OGDatastore.DsFilepathFormat, nameInUse);

        string fileContent = null;

        if (File.Exists(filepath))
        {
            fileContent = File.ReadAllText(filepath);
        }

        return fileContent;
    }

    public void SaveAllModelsToDisk(bool useCoroutine = true)
    {
        if (useCoroutine)
        {
            this.StartCoroutine(this.SaveAllModelsToDiskCoroutine());
        }
        else
        {
            foreach (string key in this.datamodels.Keys)
            {
                this.SaveModelToDisk(this.datamodels[key]);
            }
        }
    }

    /// <summary>
    /// All saves run before the first yield, and Unity runs a coroutine up to its first yield
    /// inside StartCoroutine, so the writes still finish during the caller's call.
    /// </summary>
    private IEnumerator SaveAllModelsToDiskCoroutine()
    {
        foreach (string key in this.datamodels.Keys)
        {
            this.SaveModelToDisk(this.datamodels[key]);
        }

        yield return null;

        yield break;
    }

    private void SaveModelToDisk(object datamodel)
    {
        if (datamodel == null)
        {
            if (this.enableLogging)
            {
                Debug.Log("OGDatastore.SaveDataModelToDisk() - datamodel is null");
            }

            return;
        }

        // Each cached instance is a T, so its runtime name matches the typeof(T).Name key used
        // when loading, and the file goes back to the same path.
        string newName = datamodel.GetType().Name;

        // Create directory if not exists
        if (!System.IO.Directory.Exists(OGDatastore.DsDirectory))
        {
            System.IO.Directory.CreateDirectory(OGDatastore.DsDirectory);
        }

        // save data
        string filepath = string.Format(OGDatastore.DsFilepathFormat, newName);

        // Serializing to a string before WriteAllText means a serialization failure leaves the
        // previous file untouched; the exception is logged, not rethrown, so a loop over all
        // models continues.
        try
        {
            XmlSerializer serializer = new XmlSerializer(datamodel.GetType());
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, datamodel);

            System.IO.File.WriteAllText(filepath, writer.ToString());

            if (this.enableLogging)
            {
                Debug.LogFormat("OGDatastore.SaveDataModelToDisk() - XML [ {0} ] written to disk successfully.\nFile Path = {1}\n\n{2}\n\n", newName, filepath, writer.ToString());
            }
        }
        catch (Exception exception)
        {
            Debug.LogError("OGDatastore.SaveModelToDisk() :: Unable to serialize model [ " + newName + " ], error=" + exception.Message);
        }
    }

    // =============
    // Datastores
    // =============

    public GameDb gameDb
    {
        get
        {
            // Goes through GetModel, so the first access loads or creates GameDb and later
            // accesses return the same cached instance.
            return this.GetModel<GameDb>() as GameDb;
        }
    }
}
