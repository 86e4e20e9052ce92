using System;

/// <summary>
/// Table读取接口
/// </summary>
/// <typeparam name="Key"> 行主键</typeparam>
/// <typeparam name="T">  表类型</typeparam>
public interface IGetTable<Key, T> where T : XTable, IGetTable<Key, T>
{
    /// <summary>
    /// 通过行主键，从表中获取全类型的行数据
    /// </summary>
    /// <param name="Key"> 行主键 </param>
    /// <returns> 行数据 </returns>
    T GetDataByKey(Key key);

    /// <summary>
    /// 通过行主键，从表中获取全类型的行数据
    /// </summary>
    /// <param name="Key"> 行主键 </param>
    /// <returns> 行数据 </returns>
    T GetDataByKey(Key key, int subIndex);

}


/// <summary>
/// String类型行主键的Table读取接口
/// </summary>
/// <typeparam name="T"> 表类型 </typeparam>
public interface IGetTableEx<T> where T : XTable, IGetTableEx<T>
{
    /// <summary>
    /// 通过行主键，从表中获取全类型的行数据
    /// </summary>
    /// <param name="strKey">行主键</param>
    /// <returns></returns>
    T GetDataByKey(String strKey);
}
