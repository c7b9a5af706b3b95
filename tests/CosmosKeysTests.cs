/*
 * Checks that the record and lock types read stored JSON documents under their stored property
 * names and write those names back. ReadAndWriteBack deserializes a stored document, serializes
 * the result again and compares each stored property with the written one. A member mapped to the
 * wrong name or left out of writing therefore fails the comparison. The Archive and Lock tests
 * instead read richer stored documents and check selected members. They also check that times are
 * written as strings and that LockInfo survives its ToJson and FromJson pair.
 */
using System;
using Files;
using Locks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Records;
using Xunit;

namespace CosmosKeys.Tests
{
    public class CosmosKeysTests
    {
        // Reads a stored document, writes it back, and checks every stored name comes out with its value.
        private static T ReadAndWriteBack<T>(string stored)
        {
            T document = JsonConvert.DeserializeObject<T>(stored);
            JObject written = JObject.Parse(JsonConvert.SerializeObject(document));
            // Only names present in the stored text are checked, so extra members the type writes
            // do not fail the test.
            foreach (JProperty property in JObject.Parse(stored).Properties())
            {
                // A name the type did not write gives null here, which never equals a stored
                // token, so the assertion fails.
                Assert.Equal(property.Value, written[property.Name], JToken.EqualityComparer);
            }
            return document;
        }

        [Fact]
        public void ArchiveReadsStoredDocumentAndWritesIsoTimes()
        {
            // The stored document also carries id and underscore-prefixed names; deserializing
            // must accept them, and the test only checks the members below.
            Archive archive = JsonConvert.DeserializeObject<Archive>("""
                {"RecordType": "Archive", "SystemID": "sys-1", "VolumeId": "vol-1", "BlockNumber": 42,
                 "FileName": "\\docs\\a.txt", "FileSize": 5000, "FragmentSize": 4096, "FragmentFileSize": 904,
                 "CreationTime": "2026-08-01T10:20:30Z", "ModificationTime": "2026-08-02T11:21:31.5Z",
                 "Fragment": 1, "Generation": 2, "Version": 3,
                 "id": "rec-1", "_rid": "AbC=", "_etag": "\"0000\"", "_ts": 1785579630}
                """);

            Assert.Equal(("Archive", "sys-1", "vol-1", 42UL), (archive.RecordType, archive.SystemID, archive.VolumeId, archive.BlockNumber));
            Assert.Equal(("\\docs\\a.txt", 5000UL, 4096UL, 904UL), (archive.FileName, archive.FileSize, archive.FragmentSize, archive.FragmentFileSize));
            Assert.Equal((1U, 2U, 3U), (archive.Fragment, archive.Generation, archive.Version));

            // Without DateParseHandling.None the parser would turn ISO-looking strings into Date
            // tokens, and the String type check below could never pass.
            JObject written = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(archive),
                new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            Assert.Equal(JTokenType.String, written["CreationTime"].Type);
            // Comparing parsed instants accepts any ISO form of the same moment, such as a
            // trailing Z or +00:00.
            Assert.Equal(DateTimeOffset.Parse("2026-08-01T10:20:30Z"), DateTimeOffset.Parse((string)written["CreationTime"]));
            // The half second in 11:21:31.5 must survive writing, so truncating to whole seconds
            // fails here.
            Assert.Equal(DateTimeOffset.Parse("2026-08-02T11:21:31.5Z"), DateTimeOffset.Parse((string)written["ModificationTime"]));
        }

        [Fact]
        public void RecordsUseStoredNamesWhereCSharpNamesDiffer()
        {
            SecurityDescriptor security = ReadAndWriteBack<SecurityDescriptor>("""
                {"DirectoryFlag": true, "SecurityInformation": 7, "SecurityDescriptor": "O:BAG:BAD:(A;;FA;;;WD)"}
                """);
            // Each C# member differs from its stored name, for example fDirectory is read from
            // DirectoryFlag.
            Assert.Equal((true, 7U, "O:BAG:BAD:(A;;FA;;;WD)"), (security.fDirectory, security.Information, security.Descriptor));

            Sync sync = ReadAndWriteBack<Sync>("""{"FileSystemFlag": true, "NoCatalogueFlag": true}""");
            Assert.Equal((true, true), (sync.fFileSystem, sync.fHasNoCatalogue));

            Assert.True(ReadAndWriteBack<VolumeCatalogue>("""{"Deleted": true}""").fDeleted);
        }

        [Fact]
        public void FileDocumentsKeepTheirIdAndNames()
        {
            File file = ReadAndWriteBack<File>("""
                {"RecordType": "File", "id": "file-1", "KernelInterface": 1, "SystemID": "sys-1", "DeleteFlag": true,
                 "FileName": "\\docs\\a.txt", "FileAttributes": 32, "FileSize": 5, "Data": "aGVsbG8="}
                """);
            // Data stays the same base64 string as stored.
            Assert.Equal(("file-1", "\\docs\\a.txt", true, "aGVsbG8="), (file.id, file.FileName, file.DeleteFlag, file.Data));

            VolumeID volume = ReadAndWriteBack<VolumeID>("""{"id": "volume", "Identity": "vol-1"}""");
            Assert.Equal(("volume", "vol-1"), (volume.id, volume.Identity));
        }

        [Fact]
        public void LocksReadStoredDocumentAndRoundTripLockInfo()
        {
            Lock stored = JsonConvert.DeserializeObject<Lock>("""
                {"RecordType": "Lock", "id": "lock-1", "KernelInterface": 1, "FileName": "\\docs\\a.txt",
                 "SystemID": "sys-1", "ShareAccess": 3, "_etag": "\"0001\""}
                """);
            Assert.Equal(("lock-1", "\\docs\\a.txt", "sys-1", (ushort)3), (stored.id, stored.FileName, stored.SystemID, stored.ShareAccess));

            // The etag carries escaped quotes so the round trip checks they are kept as part of
            // the value.
            LockInfo info = new LockInfo { etag = "\"0001\"", SystemID = stored.SystemID, ShareAccess = stored.ShareAccess };
            LockInfo back = LockInfo.FromJson(info.ToJson());
            Assert.Equal(("\"0001\"", "sys-1", (ushort)3), (back.etag, back.SystemID, back.ShareAccess));

            // The text stops after ShareAccess, so FromJson must throw; ThrowsAny also accepts
            // JsonException subclasses such as reader errors.
            Assert.ThrowsAny<JsonException>(() => LockInfo.FromJson("{\"etag\": \"0001\", \"ShareAccess\": "));
        }
    }
}
