public partial class CEvent
{
	// 对象池取出的事件对象重新填入内容
	public void Set(int key, object param1, object param2)
	{
		// Recycle passes 0 and nulls here, so a pooled event holds no parameters.
		m_key = key;
		m_param1 = param1;
		m_param2 = param2;
	}
}
