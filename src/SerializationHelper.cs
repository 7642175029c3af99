/*
 * Turns objects into bytes or files and back using four formats: XmlSerializer XML,
 * BinaryFormatter binary (optionally wrapped in a DES or Rijndael CryptoStream), FullSerializer
 * JSON, and an Int32 array that packs binary data. Most write methods have a matching read method,
 * and a pair must agree on format, cipher and encryptionKey for data to round-trip. Most
 * file-based methods catch exceptions, log them through Debug.LogError and return null or nothing.
 * Several byte-array and XML methods let exceptions reach the caller instead. The step-by-step
 * pair chains private helpers (serialize, CrytoTransform, file write, and the reverse) instead of
 * stacking streams, and SerializableDictionary adds XML reading and writing on top of Dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using UnityEngine;

using System.IO;
using System.Security.Cryptography;
using System.Text;

using FullSerializer;

/// <summary>
/// Holds only static methods, and every call builds its own serializer, cipher and streams, so no
/// state is shared between calls.
/// </summary>
public class SerializationHelper
{
    /// <summary>
    /// Writes objectToSave as XML to path and overwrites any existing file; exceptions reach the
    /// caller. The serializer is built for the runtime type, so reading back needs that same type.
    /// </summary>
    public static void XMLSerialize(string path, object objectToSave)
    {
        var type = objectToSave.GetType();

        XmlSerializer serializer = new XmlSerializer(type);

        using (StreamWriter writer = new StreamWriter(path)) {
            serializer.Serialize(writer, objectToSave);
        }
    }

    // Do not use StreamWriter since it adds a line feed at the end of stream, messing up any following writes/reads!!!
    public static byte[] XMLSerialize(object objectToSave, int capacity)
    {
        XmlSerializer serializer = new XmlSerializer(objectToSave.GetType());

        byte[] data = null;

        // capacity only sets the stream's starting size; larger output grows the stream, so it is
        // a sizing hint and not a limit.
        using (MemoryStream stream = new MemoryStream(capacity)) {
            serializer.Serialize(stream, objectToSave);
            // ToArray copies just the written bytes, not the unused capacity.
            data = stream.ToArray();
        }

        return data;
    }

    /// <summary>
    /// Returns null when the file is missing, unreadable or not valid XML for T, and also when the
    /// result is not a T because of the as cast.
    /// </summary>
    public static T XMLDeserialize<T>(string path) where T : class
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));

        try {
            using (StreamReader reader = new StreamReader(path)) {
                return serializer.Deserialize(reader) as T;
            }
        } catch (Exception) {
            return null;
        }
    }

    /// <summary>
    /// Untyped form of XMLDeserialize&lt;T&gt; for types known only at run time; any failure yields
    /// null.
    /// </summary>
    public static object XMLDeserialize(string path, Type type)
    {
        XmlSerializer serializer = new XmlSerializer(type);

        try {
            using (StreamReader reader = new StreamReader(path)) {
                return serializer.Deserialize(reader);
            }
        } catch (Exception) {
            return null;
        }
    }

    /// <summary>
    /// Reads the output of the byte-array XMLSerialize. Unlike the file overloads it has no catch,
    /// so malformed data throws to the caller.
    /// </summary>
    public static object XMLDeserialize(byte[] data, Type type)
    {
        XmlSerializer serializer = new XmlSerializer(type);

        using (MemoryStream stream = new MemoryStream(data)) {
            return serializer.Deserialize(stream);
        }
    }

    /// <summary>
    /// A caller whose argument is statically typed as something other than object binds to this
    /// generic overload rather than the object one. Exceptions thrown here are not caught.
    /// </summary>
    public static void EncryptAndSerialize<T>(string filename, T obj, string encryptionKey)
    {
        FileInfo file = new FileInfo(filename);

        file.Directory.Create(); // If the directory already exists, this method does nothing.

        BinaryFormatter bFormatter = new BinaryFormatter();
        // CreateEncryptor takes the key first and the IV second, so the fixed ASCII string is the
        // DES key and encryptionKey's ASCII bytes are the IV. DES needs that IV to be exactly 8
        // bytes, so any other length throws.
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        // The passwort must have a size of 8 Bytes because of this
        ICryptoTransform transform = cryptoProvider.CreateEncryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

        // FileMode.Create truncates an existing file. The inner using disposes the CryptoStream
        // before the FileStream, which writes the final padded block before the file closes.
        using (FileStream stream = File.Open(filename, FileMode.Create))
        using (CryptoStream cStram = new CryptoStream(stream, transform, CryptoStreamMode.Write)) {
            bFormatter.Serialize(cStram, obj);
        }
    }

    /// <summary>
    /// Uses the same DES layout as the generic overload, but any failure, including a wrong key
    /// length, is logged and swallowed. Because the file is created before serializing, a mid-write
    /// failure can leave an empty or partial file.
    /// </summary>
    public static void EncryptAndSerialize(string filename, object obj, string encryptionKey)
    {
        try {
            BinaryFormatter bFormatter = new BinaryFormatter();
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            // The passwort must have a size of 8 Bytes because of this
            ICryptoTransform transform = cryptoProvider.CreateEncryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

            FileInfo file = new FileInfo(filename);
            file.Directory.Create();

            using (FileStream stream = File.Open(filename, FileMode.Create))
            using (CryptoStream cStram = new CryptoStream(stream, transform, CryptoStreamMode.Write)) {
                bFormatter.Serialize(cStram, obj);
            }
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerialize filename " + filename + " Exception " + e);
        }
    }

    /// <summary>
    /// Writes the same format as the DES file writers, but in separate buffered steps:
    /// BinaryFormatter to memory, DES through CrytoTransform, then one write. The directory must
    /// already exist, because WriteFileStep does not create it.
    /// </summary>
    public static void EncryptAndSerializeStepByStep(string filename, object obj, string encryptionKey)
    {
        try {
            byte[] data = Serialize(obj);
            data = EncryptStep(data, encryptionKey);

            WriteFileStep(filename, data);
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerializeStepByStep filename " + filename + " Exception " + e);
        }
    }

    /// <summary>
    /// The fixed 16-character ASCII string is the 128-bit Rijndael key, and the IV is encryptionKey
    /// with six characters appended. With the default 128-bit block size, encryptionKey must
    /// therefore be 10 ASCII characters, or the call fails and is logged.
    /// </summary>
    public static void EncryptAndSerializeRijndael(string filename, object obj, string encryptionKey)
    {
        try {
            BinaryFormatter bFormatter = new BinaryFormatter();
            RijndaelManaged rijndael = new RijndaelManaged();

            ICryptoTransform transform = rijndael.CreateEncryptor(Encoding.ASCII.GetBytes("ABCDEFGHIJKLMNOP"),
                                                                  Encoding.ASCII.GetBytes(encryptionKey + "ABCDEF"));

            FileInfo file = new FileInfo(filename);
            file.Directory.Create();

            using (FileStream stream = File.Open(filename, FileMode.Create))
            using (CryptoStream cStram = new CryptoStream(stream, transform, CryptoStreamMode.Write)) {
                bFormatter.Serialize(cStram, obj);
            }
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerializeRijndael filename " + filename + " Exception " + e);
        }
    }

    /// <summary>
    /// A plain BinaryFormatter file write with no cipher; the string overload of
    /// DecryptAndDeserializeNoCrypting reads it back.
    /// </summary>
    public static void EncryptAndSerializeNoCrypting(string filename, object obj)
    {
        try {
            BinaryFormatter bFormatter = new BinaryFormatter();

            FileInfo file = new FileInfo(filename);
            file.Directory.Create();

            using (FileStream stream = File.Open(filename, FileMode.Create)) {
                bFormatter.Serialize(stream, obj);
            }
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerializeNoCrypting filename " + filename + " Exception " + e);
        }
    }

    /// <summary>
    /// Produces the plain binary form in memory; on failure it logs and returns null, and capacity
    /// is only the stream's starting size.
    /// </summary>
    public static byte[] EncryptAndSerializeNoCrypting(object obj, int capacity)
    {
        BinaryFormatter bFormatter = new BinaryFormatter();

        byte[] data = null;

        try {
            using (MemoryStream stream = new MemoryStream(capacity)) {
                bFormatter.Serialize(stream, obj);
                data = stream.ToArray();
            }
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerializeNoCrypting Exception " + e);
            return null;
        }

        return data;
    }

    /// <summary>
    /// In-memory DES counterpart of the file writer, read back by DecryptAndDeserialize(byte[],
    /// string). The cipher is set up before the try, so a wrong key length throws to the caller
    /// instead of returning null.
    /// </summary>
    public static byte[] EncryptAndSerialize(object obj, int capacity, string encryptionKey)
    {
        BinaryFormatter bFormatter = new BinaryFormatter();
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        ICryptoTransform transform = cryptoProvider.CreateEncryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

        byte[] data = null;

        try {
            using (MemoryStream stream = new MemoryStream(capacity))
            using (CryptoStream cStram = new CryptoStream(stream, transform, CryptoStreamMode.Write)) {
                bFormatter.Serialize(cStram, obj);
                // ToArray runs inside the using, before the CryptoStream is disposed, so
                // FlushFinalBlock must write the padded last block first. Without it the array
                // would lack that block and fail to decrypt.
                cStram.FlushFinalBlock();
                data = stream.ToArray();
            }
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerialize Exception " + e);
            return null;
        }

        return data;
    }

    /// <summary>
    /// No encryption happens here: the object becomes compact FullSerializer JSON, returned as
    /// UTF-8 bytes, or null after logging.
    /// </summary>
    public static byte[] EncryptAndSerializeFullSerializer(object obj)
    {
        try {
            fsSerializer serializer = new fsSerializer();

            fsData serializedData;
            fsResult r = serializer.TrySerialize(obj, out serializedData);
            // Throws if the result failed or carried warnings, so even a warning-only result ends
            // in the catch and returns null.
            r.AssertSuccessWithoutWarnings();
            string originalDataJson = fsJsonPrinter.CompressedJson(serializedData);


            byte[] data = Encoding.UTF8.GetBytes(originalDataJson);

            return data;
        }
        catch (Exception e) {
            Debug.LogError("EncryptAndSerialize Exception " + e);
            return null;
        }
    }

    // Done with the help of http://stackoverflow.com/a/8710616
    public static byte[] Serialize<T>(T obj) where T : ISerializable
    {
        // The T : ISerializable constraint means only such types bind here; the untyped calls
        // inside this class reach the private Serialize(object) instead.
        var formatter = new BinaryFormatter();
        using (var stream = new MemoryStream()) {
            formatter.Serialize(stream, obj);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// The finally releases the stream whether the deserialize and cast succeed or throw.
    /// Exceptions, including an InvalidCastException for a mismatched T, reach the caller.
    /// </summary>
    public static T Deserialize<T>(byte[] data) where T : ISerializable
    {
        MemoryStream stream = new MemoryStream(data);

        BinaryFormatter bFormatter = new BinaryFormatter();
        try {
            return (T)bFormatter.Deserialize(stream);
        }
        finally {
            stream.Dispose();
        }
    }

    // merges 4 Bytes[] together into 1 Int32[] because Photon does not support Byte[]...
    // First int is the length
    public static int[] SerializeInt32<T>(T obj, int length = 30) where T : ISerializable
    {
        // Slot 0 holds the byte count and slots 1 to used hold the bytes four at a time, so the
        // default length of 30 fits at most 29 slots, or 116 bytes. Example: 10 bytes give used =
        // ceil(10/4) = 3, so slots 1 to 3 are filled (the last with bytes 8 and 9 plus two zero
        // pads) and slots 4 to 29 stay 0.
        byte[] data = SerializationHelper.Serialize<T>(obj);

        int sizeOriginal = data.Length;
        int[] r = new int[length];
        r[0] = sizeOriginal;
        // The length attribute + 4 bytes per slot and round up

        int used = Mathf.CeilToInt(sizeOriginal / 4.0f);
        // A payload that is too large logs and returns an empty array rather than throwing, so
        // callers should check for an empty result before sending or decoding it.
        if (used > length - 1) {
            Debug.LogError("Error during serialization to Int32[]: allowing max length of " + length + " but needing " + used);
            return new int[0];
        }

        byte[] tmp = new byte[4];

        for (int i = 0; i < used; i++) {
            for (int j = 0; j < 4; j++) {
                // Bytes past the end of data are filled with zero, which pads only the final
                // partial slot.
                tmp[j] = sizeOriginal > i * 4 + j ? data[i*4 + j] : (byte)0;
            }
            // BitConverter uses the machine's byte order, and DeserializeInt32 reverses it with
            // GetBytes, so both ends need the same endianness.
            r[i + 1] = BitConverter.ToInt32(tmp, 0);
        }

        return r;
    }

    public static T DeserializeInt32<T>(int[] data) where T : ISerializable
    {
        // Pull out the length Int so that we won't have to remeber our capacity settings here
        byte[] arrayData = new byte[data[0]];

        // Only data[0] bytes are rebuilt, so zero padding and unused trailing slots are ignored;
        // for example, data[0] = 10 reads three slots and copies 4 + 4 + 2 bytes.
        int used = Mathf.CeilToInt(data[0] / 4.0f);

        for (int i = 0; i < used; i++) {
            byte[] tmp = BitConverter.GetBytes(data[i + 1]);

            for (int j = 0; j < tmp.Length; j++) {
                if (i * 4 + j < data[0])
                    arrayData[i*4 + j] = tmp[j];
            }
        }

        return SerializationHelper.Deserialize<T>(arrayData);
    }

    /// <summary>
    /// Reads files from either DES file writer or the step-by-step writer, using the same fixed key
    /// with encryptionKey as the IV. It therefore needs the encryptionKey used when writing;
    /// failures are logged and return null.
    /// </summary>
    public static object DecryptAndDeserialize(string filename, string encryptionKey)
    {
        try {
            BinaryFormatter bFormatter = new BinaryFormatter();
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            ICryptoTransform transform = cryptoProvider.CreateDecryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

            using (FileStream fStream = File.Open(filename, FileMode.Open))
            using (CryptoStream cStream = new CryptoStream(fStream, transform, CryptoStreamMode.Read)) {
                return bFormatter.Deserialize(cStream);
            }
        }
        catch (Exception e) {
            Debug.LogError("DecryptAndDeserialize filename " + filename + " Exception " + e);
            return null;
        }
    }

    /// <summary>
    /// Buffered reverse of EncryptAndSerializeStepByStep: the whole file is read into memory,
    /// DES-decrypted, then deserialized. The private steps rethrow, so every failure ends in this
    /// single log and a null.
    /// </summary>
    public static object DecryptAndDeserializeStepByStep(string filename, string encryptionKey)
    {
        try {
            byte[] data = ReadFileStep(filename);
            data = DecryptStep(data, encryptionKey);

            return DeserializeStep(data);
        }
        catch (Exception e) {
            Debug.LogError("DecryptAndDeserializeStepByStep filename " + filename + " Exception " + e);
            return null;
        }
    }

    /// <summary>
    /// Reverse of EncryptAndSerializeRijndael, with the same fixed key and the same rule for the
    /// padded IV.
    /// </summary>
    public static object DecryptAndDeserializeRijndael(string filename, string encryptionKey)
    {
        try {
            BinaryFormatter bFormatter = new BinaryFormatter();
            RijndaelManaged rijndael = new RijndaelManaged();

            ICryptoTransform transform = rijndael.CreateDecryptor(Encoding.ASCII.GetBytes("ABCDEFGHIJKLMNOP"),
                                                                  Encoding.ASCII.GetBytes(encryptionKey + "ABCDEF"));

            using (FileStream fStream = File.Open(filename, FileMode.Open))
            using (CryptoStream cStream = new CryptoStream(fStream, transform, CryptoStreamMode.Read)) {
                return bFormatter.Deserialize(cStream);
            }
        }
        catch (Exception e) {
            Debug.LogError("DecryptAndDeserializeRijndael filename " + filename + " Exception " + e);
            return null;
        }
    }

    /// <summary>
    /// Reads a plain BinaryFormatter file; on failure it logs and returns null.
    /// </summary>
    public static object DecryptAndDeserializeNoCrypting(string filename)
    {
        try {
            BinaryFormatter bFormatter = new BinaryFormatter();

            using (FileStream fStream = File.Open(filename, FileMode.Open)) {
                return bFormatter.Deserialize(fStream);
            }
        }
        catch (Exception e) {
            Debug.LogError("DecryptAndDeserializeNoCrypting filename " + filename + " Exception " + e);
            return null;
        }
    }

    /// <summary>
    /// Tries plain binary first and, if that throws, passes the same bytes to DecryptAndDeserialize
    /// as DES-encrypted data, whose own handling then decides the result.
    /// </summary>
    public static object DecryptAndDeserializeNoCrypting(byte[] data)
    {
        BinaryFormatter bFormatter = new BinaryFormatter();

        try {
            using (MemoryStream stream = new MemoryStream(data)) {
                return bFormatter.Deserialize(stream);
            }
        }
        catch (Exception) {
            return DecryptAndDeserialize(data, "");
        }
    }

    /// <summary>
    /// Reverse of the byte-array EncryptAndSerialize. As there, the decryptor is built outside the
    /// try, so a wrong-length key throws instead of returning null.
    /// </summary>
    public static object DecryptAndDeserialize(byte[] data, string encryptionKey)
    {
        BinaryFormatter bFormatter = new BinaryFormatter();
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        ICryptoTransform transform = cryptoProvider.CreateDecryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

        try {
            using (MemoryStream stream = new MemoryStream(data))
            using (CryptoStream cStream = new CryptoStream(stream, transform, CryptoStreamMode.Read)) {
                return bFormatter.Deserialize(cStream);
            }
        }
        catch (Exception e) {
            Debug.LogError("DecryptAndDeserialize Exception " + e);
            return null;
        }
    }

    /// <summary>
    /// Reverse of EncryptAndSerializeFullSerializer: UTF-8 bytes become JSON text, which is parsed
    /// to fsData and rebuilt as an object. Failed or warning results throw into the catch and give
    /// a logged null.
    /// </summary>
    public static object DecryptAndDeserializeFullSerializer(byte[] data)
    {
        try {
            fsSerializer serializer = new fsSerializer();

            string serializedDataJson = Encoding.UTF8.GetString(data);

            // step 2: deserialize back into its original representation
            fsData parsedJsonData = fsJsonParser.Parse(serializedDataJson);

            object deserialized = null;
            fsResult r = serializer.TryDeserialize(parsedJsonData, ref deserialized);

            r.AssertSuccessWithoutWarnings();

            return deserialized;
        }
        catch (Exception e) {
            Debug.LogError("DecryptAndDeserializeFullSerializer Exception " + e);
            return null;
        }
    }

    /// <summary>
    /// Stores the keys as one List under name + "Keys" and each value as its own entry under name +
    /// "Value" + index, in the same enumeration order. For example, name "stats" with two pairs
    /// writes statsKeys, statsValue0 and statsValue1, which GetDictionaryValue reads back.
    /// </summary>
    public static void AddDictionaryValue<T1, T2>(string name, SerializationInfo info, SerializableDictionary<T1, T2> dictionary)
    {
        List<T1> keys = new List<T1>();
        List<T2> values = new List<T2>();

        foreach (KeyValuePair<T1, T2> pair in dictionary) {
            keys.Add(pair.Key);
            values.Add(pair.Value);
        }

        info.AddValue(name + "Keys", keys, typeof(List<T1>));
        for (int i = 0; i < values.Count; i++) {
            // Each value is stored with declared type T2, so GetValue can ask for T2 at each
            // index.
            info.AddValue(name + "Value" + i, values[i], typeof(T2));
        }
    }

    /// <summary>
    /// KeyCode values are cast to int and stored together as one List&lt;int&gt; under name +
    /// "Values", unlike the per-index entries of AddDictionaryValue; keys use the same name +
    /// "Keys" entry.
    /// </summary>
    public static void AddDictionaryKeyCodeValue<T1>(string name, SerializationInfo info, SerializableDictionary<T1, KeyCode> dictionary)
    {
        List<T1> keys = new List<T1>();
        List<int> values = new List<int>();

        foreach (KeyValuePair<T1, KeyCode> pair in dictionary) {
            int transformedPair = (int)pair.Value;

            keys.Add(pair.Key);
            values.Add(transformedPair);
        }

        info.AddValue(name + "Keys", keys, typeof(List<T1>));
        info.AddValue(name + "Values", values, typeof(List<int>));
    }

    /// <summary>
    /// Rebuilds the dictionary from name + "Keys" and name + "Value" + i. The key count drives the
    /// loop, so every index up to it must exist in info, and a repeated key makes Add throw.
    /// </summary>
    public static SerializableDictionary<T1, T2> GetDictionaryValue<T1, T2>(string name, SerializationInfo info)
    {
        SerializableDictionary<T1, T2> dictionary = new SerializableDictionary<T1, T2>();

        List<T1> keys = (List<T1>)info.GetValue(name + "Keys", typeof(List<T1>));

        for (int i = 0; i < keys.Count; i++) {
            dictionary.Add(keys[i], (T2)info.GetValue(name + "Value" + i, typeof(T2)));
        }

        return dictionary;
    }

    /// <summary>
    /// Reads the file into a buffer sized to its length; the catch rethrows, so the caller's
    /// handler logs the failure.
    /// </summary>
    private static byte[] ReadFileStep(string filename)
    {
        try {
            byte[] data;

            using (FileStream stream = File.Open(filename, FileMode.Open)) {
                data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
            }

            return data;
        }
        catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// Private untyped BinaryFormatter serializer used by the step-by-step writer; failures
    /// propagate to it.
    /// </summary>
    private static byte[] Serialize(object obj)
    {
        try {
            MemoryStream memory = new MemoryStream();

            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(memory, obj);

            byte[] data = memory.ToArray();
            memory.Close();

            return data;
        }
        catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// Uses the same fixed DES key and encryptionKey-as-IV as the stream-based writers, so its
    /// output decrypts with DecryptStep or with the file form of DecryptAndDeserialize.
    /// </summary>
    private static byte[] EncryptStep(byte[] data, string encryptionKey)
    {
        try {
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            ICryptoTransform transform = cryptoProvider.CreateEncryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

            return CrytoTransform(transform, data);
        }
        catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// Mirrors EncryptStep; a wrong key length or bad padding throws up to
    /// DecryptAndDeserializeStepByStep.
    /// </summary>
    private static byte[] DecryptStep(byte[] data, string encryptionKey)
    {
        try {
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            ICryptoTransform transform = cryptoProvider.CreateDecryptor(Encoding.ASCII.GetBytes("64bitPas"), Encoding.ASCII.GetBytes(encryptionKey));

            return CrytoTransform(transform, data);
        }
        catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// Deserializes a decrypted buffer; the stream is closed only on success, and exceptions
    /// propagate.
    /// </summary>
    private static object DeserializeStep(byte[] data)
    {
        try {
            MemoryStream memory = new MemoryStream(data);

            BinaryFormatter bFormatter = new BinaryFormatter();
            object obj = bFormatter.Deserialize(memory);
            memory.Close();

            return obj;
        }
        catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// FileMode.Create overwrites any existing file, but the directory must already exist.
    /// </summary>
    private static void WriteFileStep(string filename, byte[] data)
    {
        try {
            using (FileStream stream = File.Open(filename, FileMode.Create)) {
                stream.Write(data, 0, data.Length);
            }
        }
        catch (Exception e) {
            throw e;
        }
    }

    /// <summary>
    /// Pushes the whole buffer through the transform into memory. FlushFinalBlock adds the padded
    /// last block when encrypting, or strips the padding when decrypting, before ToArray runs while
    /// the CryptoStream is still open.
    /// </summary>
    private static byte[] CrytoTransform(ICryptoTransform cryptoTransform, byte[] toTransform)
    {
        using (MemoryStream stream = new MemoryStream())
        using (CryptoStream cStream = new CryptoStream(stream, cryptoTransform, CryptoStreamMode.Write)) {
            cStream.Write(toTransform, 0, toTransform.Length);
            cStream.FlushFinalBlock();

            return stream.ToArray();
        }
    }
}

#region SerializableDictionary

/// <summary>
/// A Dictionary that XmlSerializer writes as item elements, each holding a key element and a value
/// element. They sit inside a root element that the serializer supplies and that XmlRoot names
/// dictionary when this is the top-level object.
/// </summary>
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializable, IXmlSerializable
{
#region IXmlSerializable Members

    /// <summary>
    /// XmlSerializer expects null from IXmlSerializable.GetSchema.
    /// </summary>
    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// The reader starts on the wrapper element, and its empty flag must be read before Read moves
    /// past it. An empty element has no end tag, so the method returns early instead of looking for
    /// one.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
            return;

        // Loops until the wrapper's end tag, and each pass consumes the item, key and value
        // elements in that fixed order, so XML with other element names or another order throws.
        while (reader.NodeType != XmlNodeType.EndElement) {
            reader.ReadStartElement("item");

            reader.ReadStartElement("key");
            TKey key = (TKey)keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("value");
            TValue value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            // Add throws on a duplicate key, which aborts the read.
            this.Add(key, value);

            reader.ReadEndElement();
            // Skips whitespace between items so the EndElement check sees the next real node.
            reader.MoveToContent();
        }
        // Consumes the wrapper's end tag so the caller's reader is left after this dictionary.
        reader.ReadEndElement();
    }

    /// <summary>
    /// Writes only the items, in the dictionary's enumeration order. XmlSerializer has already
    /// opened the wrapper element and closes it afterwards, which is the shape ReadXml expects.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        foreach (TKey key in this.Keys) {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            // Each key and each value is written with its own XmlSerializer, which emits the
            // type's own element inside key or value.
            keySerializer.Serialize(writer, key);
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            TValue value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }

#endregion
}

#endregion
