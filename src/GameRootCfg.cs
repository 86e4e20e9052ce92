/*
	游戏初始化参数，由外部Query参数配置。具体参数见GetXXX里的注释
	示例：
		quick.html?Type=2// 显示QAV SDK人脸设置界面
		quick.html?Type=3// 外部摄像头录制
		quick.html		 // 正常进入游戏
 */

public class CGameRootCfg
{
  
	/*
	GameRoot组件正常初始化后GetRootCfgType的值
	由网页传Query参数指定，所有游戏参数仅使用一个Query，而不是许多个

	quick.html?Type=2     => EGameRootCfgType.EditorBase  
	quick.html?Type=3     => EGameRootCfgType.EditorCam
	quick.html?Type=1     => 默认 EGameRootCfgType.Game
	*/
}

/// <summary>
/// Values match the Type numbers in the comment above: Game 1, EditorBase 2, EditorCam 3.
/// </summary>
public enum EGameRootCfgType
{
	None = 0,
	Game,
	EditorBase,
	EditorCam,
	EditorRhythm,
	EditorPaPa,
	MemoryTest,
	ResourceTest,
	AudioTest,
}
