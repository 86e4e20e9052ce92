/// <summary>
/// Event类，传参方式
/// 	1.new 一个Event对象，将该对象传给调用方。
/// 	2.使用GetEvent2静态函数，传入参数，该函数会从内存池继续事件对象，并填入参数内容。
/// 
/// Listener.PostEvent后，事件对象会立即被回收，不要持有IEvent这个对象！
/// </summary>
public partial class CEvent : IEvent
{
	#region 三种不同构造函数,最大支持2个传参
	// 通过Event Key 构造 CEvent对象 
	public CEvent(int key)
	{
		// Parameters not passed stay null, so check before casting GetParam1 or GetParam2.
		m_key = key;
	}
	
	// 通过Event Key ,param1 构造 CEvent对象 
	public CEvent(int key, object param1)
	{
		m_key = key;
		m_param1 = param1;
	}

	// 通过Event Key ,param1, param2 构造 CEvent对象 
	public CEvent(int key, object param1, object param2)
	{
		m_key = key;
		m_param1 = param1;
		m_param2 = param2;
	}

	// 通过对象池构造CEvent对象，池中构造出来的对象有传参版本（1个或2个）
	public static CEvent GetEvent2(int key, object param1, object param2)
	{
		// The pooled object is filled through Set; pass null for a parameter that is not used.
		CEvent ev = CEventPool.GetEvent();
		ev.Set(key, param1, param2);
		
		return ev;
	}
	#endregion

	#region key, param get set

	/// <summary>
	/// 实现IEvent接口，获取事件key
	/// </summary>
	/// <returns> 事件key </returns>
	public int  GetKey()    { return m_key; }

	/// <summary>
	/// 实现IEvent接口，获取第一个参数
	/// </summary>
	/// <returns> 事件param1 </returns>
	public object GetParam1() { return m_param1; }

	/// <summary>
	/// 实现IEvent接口，获取第二个参数
	/// </summary>
	/// <returns> 事件param2 </returns>
	public object GetParam2() { return m_param2; }
	#endregion

	/// <summary>
	/// Keys are plain ints, so values from different key enums can be equal.
	/// </summary>
	private int m_key;      //事件编号,消息ID
	private	object m_param1 = null;       //参数1
	private object m_param2 = null;       //参数2
}
