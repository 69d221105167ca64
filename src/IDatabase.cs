/*
 * Base for static data loaded once per run; subclasses supply Read and ReRead as coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
/// <summary>
/// 预载静态数据库，（这些数据在生命周期中只需加载一次，而且可能有较长时间使用）
/// </summary>
public abstract class IDatabase
{
    public abstract IEnumerator Read();

    /// <summary>
    /// 重新读Database
    /// </summary>
    public abstract IEnumerator ReRead();

   
}
