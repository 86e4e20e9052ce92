// Stands in for the Java side of the game's hardware-info helper (com.voc.HWInfo.MemoryInfo): free storage in
// bytes, that of the disk holding the persistent data path.
using System.IO;
using UnityEngine;

public class MemoryInfo
{
	static long FreeBytes()
	{
		return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath))).AvailableFreeSpace;
	}

	public long getSDAvailableMemSize() { return FreeBytes(); }
	public long getRomAvailableMemSize() { return FreeBytes(); }
}
