/*
 * Prints an Archive record as JSON, then turns a LockInfo into JSON through its own ToJson, reads
 * that text back with FromJson and prints the three fields read back.
 */
using System;
using Locks;
using Newtonsoft.Json;
using Records;

Archive archive = new Archive
{
    RecordType = "Archive",
    SystemID = "sys-1",
    VolumeId = "vol-1",
    BlockNumber = 42,
    FileName = "\\docs\\a.txt",
    FileSize = 5000,
    CreationTime = new DateTime(2026, 8, 1, 10, 20, 30, DateTimeKind.Utc),
    ModificationTime = new DateTime(2026, 8, 2, 11, 21, 31, DateTimeKind.Utc),
};
Console.WriteLine("Archive:  " + JsonConvert.SerializeObject(archive));

// The etag value keeps its surrounding double quotes as part of the string.
LockInfo info = new LockInfo { etag = "\"0001\"", SystemID = "sys-1", ShareAccess = 3 };
string json = info.ToJson();
Console.WriteLine("LockInfo: " + json);

LockInfo back = LockInfo.FromJson(json);
Console.WriteLine($"Read back: etag {back.etag}, SystemID {back.SystemID}, ShareAccess {back.ShareAccess}");
