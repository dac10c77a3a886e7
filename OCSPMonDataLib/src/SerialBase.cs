/*
 * Base class that gives the settings and log classes a shared data folder and a
 * one-object-per-line storage format. serializeObject writes an object as a BinaryFormatter
 * payload encoded into a single base64 line. deserializeObject reads one line back, and
 * DataLibBinder limits it to ArrayList and types from this assembly. Both methods log errors and
 * swallow them, so callers see only a missing line or a null.
 */
using System;
using System.IO;
using OCSPMonDataLib.Log;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace OCSPMonDataLib {
    public class SerialBase {
        #region AppDirectory
        public string AppDirectory {
            get {
                // Worked out again on every access, creating the folder if it is absent. The
                // trailing separator lets callers append a file name directly.
                string storeFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                storeFolderPath = System.IO.Path.Combine(storeFolderPath, @"Teltalin\OCSPMonitor\");
                //Ensure that the directory exists
                if (!System.IO.Directory.Exists(storeFolderPath)) {
                    System.IO.Directory.CreateDirectory(storeFolderPath);
                }
                return storeFolderPath;
            }
        }
        #endregion
        #region serializeObject
        public void serializeObject(StreamWriter sw, object o) {
            try {
                MemoryStream ser = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ser, o);
                // Base64 contains no line breaks, so each object fills exactly one line. That is
                // what lets readers count lines and read objects with ReadLine.
                string ret = Convert.ToBase64String(ser.ToArray());
                ser.Close();
                ser.Dispose();
                sw.WriteLine(ret);
            }
            catch (Exception ex) {
                ErrorLog.Write ("[MC] Error serializing object.  " + ex.Message);
            }

        }
        #endregion
        #region deserializeObject
        public object deserializeObject(StreamReader sr) {
            try {
                string ser = sr.ReadLine();
                // At end of stream this returns null, which is how DataLog's read loop stops. A
                // bad line also returns null and ends that loop early.
                if (ser == null) {
                    return null;
                }
                MemoryStream mem = new MemoryStream(Convert.FromBase64String(ser));
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DataLibBinder();
                object o = bf.Deserialize(mem);
                mem.Close();
                mem.Dispose();
                return o;
            }
            catch (Exception ex) {
                ErrorLog.Write ("[MC] Error deserializing object.  " + ex.Message);
                return null;
            }
        }
        #endregion
        #region DataLibBinder
        // The settings and results files hold only this library's own types and ArrayLists of
        // them, so no other type is built from a file.
        private class DataLibBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                // ArrayList is matched by its full name. Any other type name is looked up only in
                // this assembly, and assemblyName is ignored.
                Type type = typeName == typeof(System.Collections.ArrayList).FullName ? typeof(System.Collections.ArrayList) : typeof(SerialBase).Assembly.GetType(typeName);
                if (type == null) {
                    throw new SerializationException("The type " + typeName + " is not expected in this file.");
                }
                return type;
            }
        }
        #endregion
    }
}
