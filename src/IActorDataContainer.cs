using UnityEngine;

/// <summary>
/// CActorDataList数据容器的接口
/// 其他功能与CActorMgr相同
/// </summary>
public interface IActorDataContainer
{
	/// <summary>
	/// 获取内置数据类型.
	/// </summary>
	/// <returns>The actor data list.</returns>
	CActorSys.CActorDataList GetActorDataList();
}
