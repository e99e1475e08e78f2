using System;

namespace {$namespace$}.Model
{
    /// <summary>
    /// 数据表 {$TableName$} 的实体类
    /// </summary>
    [Serializable]
    public class {$TableName$} : ModelBase
    {
{$Properties$}
    }
}
