/*
 * Writes a report of all loaded Unity objects to the log while two or more touches are held.
 * DebugAsset lists each object's name and runtime type, then a count per type. WriteTexInfo lists
 * textures by pixel area with an uncompressed size estimate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CMemoryCounter : CGameSystem
{
	/// <summary>
	/// Runs on every system update, so the report is written again on each frame that the touches
	/// stay down.
	/// </summary>
	public override void SysUpdate()
	{
		// 查看内存报告
		if (TouchSimulator.TouchesLen >= 2 ||
			(TouchSimulator.TouchesLen > 1 && Input.GetKey(KeyCode.LeftControl)))
		{
			DebugAsset();
		}
	}

	static void WriteTexInfo(StringBuilder sb)
	{
		var textures = new List<Texture>((Texture[])Resources.FindObjectsOfTypeAll(typeof(Texture)));
		// Puts the largest pixel area first. Equal areas compare as 0, so textures of the same
		// size can come out in any order.
		textures.Sort((Texture tex1, Texture tex2) =>
		{
			if (tex1.width * tex1.height > tex2.width * tex2.height)
			{
				return -1;
			}
			if (tex1.width * tex1.height < tex2.width * tex2.height)
			{
				return 1;
			}
			return 0;
		});

		float totalMb = 0f;
		for (int i = 0; i < textures.Count; i++)
		{
			// Counts 4 bytes per pixel and ignores compression and mipmaps. For example, 1024 by
			// 1024 gives 4194304 bytes, which is 4 MB.
			float mb = textures[i].width * textures[i].height * 4 / 1024f / 1024f;
			totalMb += mb;
			var item = string.Format("///{0}. {1}: {2}*{3}, {4}", i, textures[i].name, textures[i].width, textures[i].height, mb);
			sb.AppendFormat("{0}\n", item);
		}
		sb.AppendFormat("///Total {0}\n", totalMb);
	}

	public void DebugAsset()
	{
		var sb = new StringBuilder(4096);
		sb.AppendLine();
		sb.AppendFormat("Asset Debug Log Start\n");
		sb.AppendFormat("CurState {0}\n", CGameRoot.CurState);
		
		Dictionary<string, int> typeCnt = new Dictionary<string, int>();

		UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(typeof(Object));
		typeCnt.Clear();
		sb.AppendFormat("Objects Start {0}\n", objs.Length);
		foreach (UnityEngine.Object obj in objs)
		{
			string typename = obj.GetType().ToString();
			if (typeCnt.ContainsKey(typename))
			{
				typeCnt[typename]++;
			}
			else
			{
				typeCnt.Add(typename, 1);
			}
			// Text assets are still counted per type above, but they are left out of the
			// per-object list.
			if (obj is TextAsset)
				continue;
			string item = string.Format(":{0}:{1}\n", obj.name, typename);
			sb.AppendFormat("{0}", item);
		}
		sb.AppendLine("Objects End");

		sb.AppendLine();
		sb.AppendFormat("ObjTypeCnt Start {0}\n", typeCnt.Count);
		foreach (KeyValuePair<string, int> valuePair in typeCnt)
		{
			string item = string.Format(":{0}:{1}\n", valuePair.Key, valuePair.Value);
			sb.AppendFormat("{0}", item);
		}
		sb.AppendLine("ObjTypeCnt End");

		sb.AppendLine();

		sb.AppendLine("Asset Debug Log End");
		sb.AppendLine();

		Debug.Log(sb.ToString());
	}
}
