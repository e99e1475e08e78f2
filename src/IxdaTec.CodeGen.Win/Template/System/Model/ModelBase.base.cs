using System;

namespace {$namespace$}.Model
{
    /// <summary>
    /// 实体类的基类：各数据表的标识列 id
    /// </summary>
    [Serializable]
    public class ModelBase
    {
        private int? _id;

        /// <summary>
        /// 标识
        /// </summary>
        public int? id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
