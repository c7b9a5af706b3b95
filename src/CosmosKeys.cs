/*
 * Defines the shapes of JSON documents that are read and written with Newtonsoft.Json. Each
 * property's JsonProperty attribute fixes its JSON key. Where a key differs from the C# name, the
 * key is the one that appears in the JSON. The Records namespace holds a common Record base and
 * one subclass per kind of event, so a serialized subclass carries the four base fields beside its
 * own. The Files and Locks namespaces hold standalone document types, and LockInfo adds its own
 * string round trip.
 */
using System;

namespace Records
{
    /// <summary>
    /// Base for every event record. A JSON key that is absent on deserialization leaves the default
    /// value: null for strings, 0 for numbers and false for flags.
    /// </summary>
    public class Record
    {
        [Newtonsoft.Json.JsonProperty("RecordType")]
        public string RecordType { get; set; }

        [Newtonsoft.Json.JsonProperty("SystemID")]
        public string SystemID { get; set; }

        [Newtonsoft.Json.JsonProperty("VolumeId")]
        public string VolumeId { get; set; }

        /// <summary>
        /// Unsigned 64-bit, so it accepts any JSON integer from 0 to 18446744073709551615; a
        /// negative number cannot be stored here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("BlockNumber")]
        public ulong BlockNumber { get; set; }

    }

    /// <summary>
    /// Serializes with its own ten keys after the four inherited from Record.
    /// </summary>
    public class Archive : Record
    {
        [Newtonsoft.Json.JsonProperty("FileName")]
        public string FileName { get; set; }

        [Newtonsoft.Json.JsonProperty("FileSize")]
        public ulong FileSize { get; set; }

        [Newtonsoft.Json.JsonProperty("FragmentSize")]
        public ulong FragmentSize { get; set; }

        [Newtonsoft.Json.JsonProperty("FragmentFileSize")]
        public ulong FragmentFileSize { get; set; }

        /// <summary>
        /// IsoDateTimeConverter writes the value as an ISO 8601 text string rather than a number.
        /// On reading, the text is parsed back to a DateTime.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        [Newtonsoft.Json.JsonProperty("CreationTime")]
        public DateTime CreationTime { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        [Newtonsoft.Json.JsonProperty("ModificationTime")]
        public DateTime ModificationTime { get; set; }

        [Newtonsoft.Json.JsonProperty("Fragment")]
        public UInt32 Fragment { get; set; }

        [Newtonsoft.Json.JsonProperty("Generation")]
        public UInt32 Generation { get; set; }

        [Newtonsoft.Json.JsonProperty("Version")]
        public UInt32 Version { get; set; }
    }

    /// <summary>
    /// Holds both the old and the new name, each with its own generation and version pair, so one
    /// record describes both sides of the change.
    /// </summary>
    public class Rename : Record
    {
        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("OldName")]
        public string OldName { get; set; }

        [Newtonsoft.Json.JsonProperty("NewName")]
        public string NewName { get; set; }

        [Newtonsoft.Json.JsonProperty("OldGeneration")]
        public UInt32 OldGeneration { get; set; }

        [Newtonsoft.Json.JsonProperty("OldVersion")]
        public UInt32 OldVersion { get; set; }

        [Newtonsoft.Json.JsonProperty("NewGeneration")]
        public UInt32 NewGeneration { get; set; }

        [Newtonsoft.Json.JsonProperty("NewVersion")]
        public UInt32 NewVersion { get; set; }
    }

    /// <summary>
    /// Shares the KernelInterface, FileName, Generation and Version keys with Archive, but has none
    /// of Archive's size or time fields.
    /// </summary>
    public class Delete : Record
    {
        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("FileName")]
        public string FileName { get; set; }

        [Newtonsoft.Json.JsonProperty("Generation")]
        public UInt32 Generation { get; set; }

        [Newtonsoft.Json.JsonProperty("Version")]
        public UInt32 Version { get; set; }
    }

    public class SecurityDescriptor : Record
    {
        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("ObjectName")]
        public string ObjectName { get; set; }

        /// <summary>
        /// The C# name differs from the JSON key; a document must use "DirectoryFlag" for this flag
        /// to bind.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DirectoryFlag")]
        public Boolean fDirectory { get; set; }

        [Newtonsoft.Json.JsonProperty("Generation")]
        public UInt32 Generation { get; set; }

        [Newtonsoft.Json.JsonProperty("Version")]
        public UInt32 Version { get; set; }

        /// <summary>
        /// These two properties bind to the keys "SecurityInformation" and "SecurityDescriptor",
        /// not to their short C# names.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SecurityInformation")]
        public UInt32 Information { get; set; }

        [Newtonsoft.Json.JsonProperty("SecurityDescriptor")]
        public string Descriptor { get; set; }
    }

    /// <summary>
    /// Each of the two flags here is read from a key ending in "Flag", not from its f-prefixed C#
    /// name.
    /// </summary>
    public class Sync : Record
    {
        [Newtonsoft.Json.JsonProperty("FileSystemFlag")]
        public Boolean fFileSystem { get; set; }

        [Newtonsoft.Json.JsonProperty("NoCatalogueFlag")]
        public Boolean fHasNoCatalogue { get; set; }

        [Newtonsoft.Json.JsonProperty("Bytes")]
        public UInt64 Bytes { get; set; }

        [Newtonsoft.Json.JsonProperty("Generation")]
        public UInt32 Generation { get; set; }
    }

    public class CreateDirectory : Record
    {
        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("DirectoryName")]
        public string DirectoryName { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        [Newtonsoft.Json.JsonProperty("CreationTime")]
        public DateTime CreationTime { get; set; }
    }

    public class RenameDirectory : Record
    {
        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("OldName")]
        public string OldName { get; set; }

        [Newtonsoft.Json.JsonProperty("NewName")]
        public string NewName { get; set; }
    }

    public class DeleteDirectory : Record
    {
        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("DirectoryName")]
        public string DirectoryName { get; set; }
    }

    /// <summary>
    /// Adds a single flag, bound to the key "Deleted", to the base Record fields.
    /// </summary>
    public class VolumeCatalogue : Record
    {
        [Newtonsoft.Json.JsonProperty("Deleted")]
        public Boolean fDeleted { get; set; }
    }

}

namespace Files
{
    /// <summary>
    /// Standalone type that does not inherit from Record. Every key it serializes is declared here.
    /// </summary>
    public class File
    {
        [Newtonsoft.Json.JsonProperty("RecordType")]
        public string RecordType { get; set; }

        /// <summary>
        /// The key is the lowercase "id", and the C# property uses the same spelling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string id { get; set; }

        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("SystemID")]
        public string SystemID { get; set; }

        [Newtonsoft.Json.JsonProperty("DeleteFlag")]
        public Boolean DeleteFlag { get; set; }

        [Newtonsoft.Json.JsonProperty("FileName")]
        public string FileName { get; set; }

        [Newtonsoft.Json.JsonProperty("FileAttributes")]
        public UInt32 FileAttributes { get; set; }

        /// <summary>
        /// Unlike Archive.FileSize, this is 32-bit, so it holds at most 4294967295.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FileSize")]
        public UInt32 FileSize { get; set; }

        [Newtonsoft.Json.JsonProperty("Data")]
        public string Data { get; set; }
    }

    /// <summary>
    /// Pairs a document "id" with an "Identity" string; both are plain strings with no format
    /// imposed here.
    /// </summary>
    public class VolumeID
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public string id { get; set; }

        [Newtonsoft.Json.JsonProperty("Identity")]
        public string Identity { get; set; }
    }
}

namespace Locks
{
    /// <summary>
    /// Shares RecordType, id, KernelInterface, FileName and SystemID keys with Files.File, adding
    /// only ShareAccess.
    /// </summary>
    public class Lock
    {
        [Newtonsoft.Json.JsonProperty("RecordType")]
        public string RecordType { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string id { get; set; }

        [Newtonsoft.Json.JsonProperty("KernelInterface")]
        public UInt32 KernelInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("FileName")]
        public string FileName { get; set; }

        [Newtonsoft.Json.JsonProperty("SystemID")]
        public string SystemID { get; set; }

        /// <summary>
        /// Unsigned 16-bit, so the stored value ranges from 0 to 65535.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ShareAccess")]
        public UInt16 ShareAccess { get; set; }
    }

    /// <summary>
    /// Lock state that converts itself to and from a JSON string through ToJson and FromJson.
    /// </summary>
    public class LockInfo
    {
        [Newtonsoft.Json.JsonProperty("etag")]
        public string etag { get; set; }

        /// <summary>
        /// Carries no JsonProperty attribute, so Newtonsoft uses the property name itself,
        /// "SystemID", as the key.
        /// </summary>
        public string SystemID { get; set; }

        [Newtonsoft.Json.JsonProperty("ShareAccess")]
        public UInt16 ShareAccess { get; set; }

        /// <summary>
        /// Uses default serializer settings, so the output is a single object with the keys "etag",
        /// "SystemID" and "ShareAccess".
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Inverse of ToJson: feeding ToJson's output back in yields an object with the same three
        /// values. Keys missing from the input stay at their defaults.
        /// </summary>
        public static LockInfo FromJson(string strJson)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LockInfo>(strJson);
        }
    }

}
