using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

class GhostDataTableSerializer
{
    /// <summary>
    /// Rows are held as plain object arrays (DataRow.ItemArray) rather than DataRow objects.
    /// </summary>
    public ArrayList dataRows; //storing elements of DataTable - getting rid of bugs related to DataRow serialization

    /**
      * Restricts deserialized types to those used by cached rows
      */
    private sealed class RowsBinder : SerializationBinder
    {
        /// <summary>
        /// Only the listed mscorlib types get past this check. Any other type in the file stops
        /// deserialization with a SerializationException.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (assemblyName != null && assemblyName.StartsWith("mscorlib,", StringComparison.Ordinal) &&
                (typeName == "System.Collections.ArrayList" || typeName == "System.UnitySerializationHolder" || typeName == "System.Guid"))
                return null;

            throw new SerializationException("Niedozwolony typ w pliku wymiany: " + typeName);
        }
    }

    public GhostDataTableSerializer()
    {
        this.dataRows = new ArrayList();
    }

    public void Clear()
    {
        this.dataRows.Clear();
    }

    /**
      * Writes all rows of table dataRows to file db_file
      */
    public void Serialize(string db_file)
    {
        System.IO.Stream stream = null;
        BinaryFormatter bformatter = new BinaryFormatter();
        try
        {
            // The file is truncated or created, and the stream is closed on both the success and
            // the failure path before the exception is rethrown.
            stream = File.Open(db_file, FileMode.Create, FileAccess.ReadWrite);
            bformatter.Serialize(stream, dataRows);
            stream.Close();
        }
        catch (Exception e)
        {
            if (stream != null) 
                stream.Close();

            throw;
        }
    }

    /**
      * Reads all rows of table dataRows from file db_file
      */
    public void Deserialize(string db_file)
    {
        System.IO.Stream stream = null;
        BinaryFormatter bformatter = new BinaryFormatter();
        bformatter.Binder = new RowsBinder();
        try
        {
            stream = File.Open(db_file, FileMode.Open, FileAccess.Read);
            // This replaces the list outright, so any rows held before are dropped.
            dataRows = (System.Collections.ArrayList)bformatter.Deserialize(stream);
            stream.Close();
        }
        catch (Exception e)
        {
            if (stream != null)
                stream.Close();

            throw;
        }
    }

    /**
      * Copies all elements for the data table to the serializing object's list
      */
    public void Load(DataTable dt)
    {
        // add all items to the list
        foreach (DataRow row in dt.Rows)
        {
            // Rows are appended to what the list already holds. Call Clear first to get a
            // table-only snapshot.
            dataRows.Add(row.ItemArray);
        }
    }

    /**
      * Copies all elements from the serializing object's list to data rable
      */
    public void Save(DataTable dt)
    {
        // BeginLoadData suspends notifications and constraint checks until EndLoadData, which is
        // where constraint errors would surface.
        dt.BeginLoadData();
        try
        {
            foreach (object item in dataRows)
                dt.LoadDataRow((Object[])item, false);
        }
        finally
        {
            dt.EndLoadData();
        }
    }
};
