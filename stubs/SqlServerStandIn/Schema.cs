// 桩（stand-in）：SQL Server 2005 替代品的目录部分。
// 启动时从 T-SQL 脚本读入表、列、主外键、索引、存储过程和扩展属性，
// 并据此计算 DataAccess 的目录查询（sysobjects、syscolumns、sp_helpindex 等）的结果。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// 一个结果集：列名和各行；列的类型由值得出（int，否则为字符串）。
    /// </summary>
    public class Result
    {
        public string[] Columns;
        public List<object[]> Rows = new List<object[]>();

        public Result(params string[] columns)
        {
            Columns = columns;
        }
    }

    internal class Column
    {
        public string Name, Type, Default, Description;
        public int Length, Scale, Seed, Increment;
        public bool Nullable = true, Identity;
    }

    internal class Index
    {
        public string Name;
        public bool Clustered, Unique, PrimaryKey, UniqueKey;
        public List<string> Keys;
    }

    internal class ForeignKey
    {
        public string Name, Table, Column, RefTable, RefColumn;
    }

    internal class Table
    {
        public string Name;
        public int Id;
        public List<Column> Columns = new List<Column>();
        public List<Index> Indexes = new List<Index>();
        public List<object[]> Properties = new List<object[]>();
    }

    /// <summary>
    /// 由 T-SQL 脚本得到的数据库架构。
    /// </summary>
    public class Schema
    {
        private static readonly Dictionary<string, int[]> Types = new Dictionary<string, int[]>();
        private List<Table> _tables = new List<Table>();
        private List<string[]> _procedures = new List<string[]>();
        private List<ForeignKey> _keys = new List<ForeignKey>();
        private List<string> _tokens;
        private int _pos;

        /// <summary>
        /// 类型名、systypes.xtype、字节长度（负数为每个字符的字节数）、小数位数。
        /// </summary>
        static Schema()
        {
            string[] types = ("image 34 16 0 text 35 16 0 uniqueidentifier 36 16 0 tinyint 48 1 0 smallint 52 2 0 int 56 4 0 "
                + "smalldatetime 58 4 0 real 59 4 0 money 60 8 4 datetime 61 8 3 float 62 8 0 ntext 99 16 0 bit 104 1 0 "
                + "decimal 106 0 0 numeric 108 0 0 smallmoney 122 4 4 bigint 127 8 0 varbinary 165 -1 0 varchar 167 -1 0 "
                + "binary 173 -1 0 char 175 -1 0 nvarchar 231 -2 0 nchar 239 -2 0").Split(' ');
            for (int i = 0; i < types.Length; i += 4)
            {
                Types.Add(types[i], new int[] { int.Parse(types[i + 1]), int.Parse(types[i + 2]), int.Parse(types[i + 3]) });
            }
        }

        /// <summary>
        /// 读入脚本：CREATE TABLE、CREATE INDEX、CREATE PROCEDURE 和 sp_addextendedproperty。
        /// </summary>
        public Schema(string script)
        {
            _tokens = Tokenize(script);
            while (_pos < _tokens.Count)
            {
                if (Accept("CREATE"))
                {
                    bool unique = Accept("UNIQUE");
                    bool clustered = Accept("CLUSTERED");
                    Accept("NONCLUSTERED");
                    if (Accept("TABLE"))
                    {
                        ParseTable();
                    }
                    else if (Accept("INDEX"))
                    {
                        ParseIndex(unique, clustered);
                    }
                    else if (Accept("PROCEDURE") || Accept("PROC"))
                    {
                        _procedures.Add(QualifiedName());
                        while (_pos < _tokens.Count && !Accept("GO")) _pos++;
                    }
                }
                else if ((Accept("EXEC") || Accept("EXECUTE")) && Accept("sp_addextendedproperty"))
                {
                    ParseProperty();
                }
                else
                {
                    _pos++;
                }
            }
        }

        #region 目录查询

        /// <summary>
        /// 用户表（sysobjects 中 xtype = 'U' 的行），按建立顺序。
        /// </summary>
        public Result Tables()
        {
            Result result = new Result("name", "id", "xtype");
            foreach (Table t in _tables)
            {
                result.Rows.Add(new object[] { t.Name, t.Id, "U" });
            }
            return result;
        }

        /// <summary>
        /// 存储过程的名称和架构，按架构、名称排序。
        /// </summary>
        public Result Procedures()
        {
            List<string[]> list = new List<string[]>(_procedures);
            list.Sort(delegate(string[] a, string[] b)
            {
                int c = Compare(a[0], b[0]);
                return c != 0 ? c : Compare(a[1], b[1]);
            });
            Result result = new Result("Name", "DBSchema");
            foreach (string[] p in list)
            {
                result.Rows.Add(new object[] { p[1], p[0] });
            }
            return result;
        }

        /// <summary>
        /// DataAccess.GetTableInfo 的结果集：扩展属性、列、主外键、自增列和（有索引时）索引。
        /// </summary>
        public List<Result> TableInfo(string tableName)
        {
            Table t = FindTable(tableName);
            if (t == null)
            {
                throw new ArgumentException("对象 '" + tableName + "' 在数据库中不存在。");
            }
            Result properties = new Result("属性", "值");
            properties.Rows.AddRange(t.Properties);

            Result columns = new Result("表名", "列名", "数据类型", "数据类型标识", "字段长度", "实际长度", "字段描述",
                "默认值", "允许空值", "小数位数", "自增标识", "种子", "增量", "主键");
            Column identity = null;
            List<Column> sorted = new List<Column>(t.Columns);
            sorted.Sort(delegate(Column a, Column b) { return Compare(a.Name, b.Name); });
            foreach (Column c in sorted)
            {
                int[] type;
                // A column whose type is not in Types, such as xml or timestamp, is left out of
                // this result set entirely, whereas SQL Server would still report it.
                if (!Types.TryGetValue(c.Type, out type)) continue;
                bool unicode = c.Type == "nvarchar" || c.Type == "nchar" || c.Type == "ntext";
                columns.Rows.Add(new object[] { t.Name, c.Name, c.Type, type[0], c.Length,
                    unicode ? (c.Length / 2 > 0 ? c.Length / 2 : -1) : c.Length, c.Description, c.Default,
                    c.Nullable ? 1 : 0, c.Scale, c.Identity ? 1 : 0, c.Identity ? c.Seed : 0, c.Identity ? c.Increment : 0,
                    IsPrimaryKey(t, c.Name) ? 1 : 0 });
                if (c.Identity) identity = c;
            }

            Result relations = new Result("名字", "主键表", "主键列", "外键表", "外键列");
            foreach (ForeignKey k in _keys)
            {
                if (Same(k.Table, t.Name) || Same(k.RefTable, t.Name))
                {
                    relations.Rows.Add(new object[] { k.Name, k.RefTable, k.RefColumn, k.Table, k.Column });
                }
            }

            Result identities = new Result("列名", "种子", "增量");
            identities.Rows.Add(identity == null ? new object[] { "没有自增长标识列。", null, null }
                : new object[] { identity.Name, identity.Seed, identity.Increment });

            List<Result> sets = new List<Result>(new Result[] { properties, columns, relations, identities });
            if (t.Indexes.Count > 0)
            {
                Result indexes = new Result("index_name", "index_description", "index_keys");
                List<Index> list = new List<Index>(t.Indexes);
                list.Sort(delegate(Index a, Index b) { return Compare(a.Name, b.Name); });
                foreach (Index i in list)
                {
                    indexes.Rows.Add(new object[] { i.Name,
                        (i.Clustered ? "clustered" : "nonclustered") + (i.Unique ? ", unique" : "")
                        + (i.PrimaryKey ? ", primary key" : i.UniqueKey ? ", unique key" : "") + " located on PRIMARY",
                        string.Join(", ", i.Keys.ToArray()) });
                }
                sets.Add(indexes);
            }
            return sets;
        }

        #endregion

        #region 脚本解析

        private void ParseTable()
        {
            Table t = new Table();
            t.Name = QualifiedName()[1];
            // Table ids come from a fixed start that drops by 16 for each table, so the first
            // table gets 2073058421 and the second 2073058405; SQL Server assigns its own object
            // ids, and those will not match these values.
            t.Id = 2073058421 - 16 * _tables.Count;
            _tables.Add(t);
            Accept("(");
            while (_pos < _tokens.Count && !Accept(")"))
            {
                if (Accept(",")) continue;
                string constraint = Accept("CONSTRAINT") ? Next() : null;
                if (Is("PRIMARY") || Is("UNIQUE"))
                {
                    AddKey(t, constraint, null);
                }
                else if (Accept("FOREIGN"))
                {
                    Accept("KEY");
                    AddReference(t, constraint, NameList());
                }
                else
                {
                    ParseColumn(t);
                }
            }
        }

        private void ParseColumn(Table t)
        {
            Column c = new Column();
            c.Name = Next();
            c.Type = Next().ToLowerInvariant();
            t.Columns.Add(c);
            SetLength(c, Is("(") ? NameList() : new List<string>());
            while (_pos < _tokens.Count && !Is(",") && !Is(")"))
            {
                string constraint = Accept("CONSTRAINT") ? Next() : null;
                if (Accept("IDENTITY"))
                {
                    List<string> args = Is("(") ? NameList() : new List<string>(new string[] { "1", "1" });
                    c.Identity = true;
                    c.Nullable = false;
                    c.Seed = int.Parse(args[0]);
                    c.Increment = int.Parse(args[1]);
                }
                else if (Accept("NOT"))
                {
                    Accept("NULL");
                    c.Nullable = false;
                }
                else if (Accept("DEFAULT"))
                {
                    c.Default = DefaultText();
                }
                else if (Is("PRIMARY") || Is("UNIQUE"))
                {
                    AddKey(t, constraint, c.Name);
                }
                else if (Is("FOREIGN") || Is("REFERENCES"))
                {
                    Accept("FOREIGN");
                    Accept("KEY");
                    AddReference(t, constraint, new List<string>(new string[] { c.Name }));
                }
                else if (Is("("))
                {
                    NameList();
                }
                else
                {
                    _pos++;
                }
            }
        }

        private static void SetLength(Column c, List<string> args)
        {
            int[] type;
            if (!Types.TryGetValue(c.Type, out type)) return;
            bool max = args.Count > 0 && Same(args[0], "max");
            int n = args.Count > 0 && !max ? int.Parse(args[0]) : 1;
            c.Length = type[1] > 0 ? type[1] : max ? -1 : -type[1] * n;
            c.Scale = type[2];
            if (c.Type == "decimal" || c.Type == "numeric")
            {
                int precision = args.Count > 0 ? n : 18;
                c.Length = precision < 10 ? 5 : precision < 20 ? 9 : precision < 29 ? 13 : 17;
                c.Scale = args.Count > 1 ? int.Parse(args[1]) : 0;
            }
        }

        /// <summary>
        /// 默认值按 SQL Server 保存的样子：常数为 ((0))，其他为 (getdate())。
        /// </summary>
        private string DefaultText()
        {
            List<string> expr = new List<string>();
            if (!Is("("))
            {
                expr.Add(Next());
                if (expr[0] == "-") expr.Add(Next());
            }
            int depth = 0;
            while (Is("(") || depth > 0)
            {
                string token = Next();
                depth += token == "(" ? 1 : token == ")" ? -1 : 0;
                expr.Add(token);
            }
            while (expr[0] == "(" && Closing(expr) == expr.Count - 1)
            {
                expr.RemoveAt(expr.Count - 1);
                expr.RemoveAt(0);
            }
            StringBuilder text = new StringBuilder();
            foreach (string token in expr)
            {
                text.Append(token.StartsWith("'") ? "'" + token.Substring(1).Replace("'", "''") + "'" : token.ToLowerInvariant());
            }
            double number;
            return double.TryParse(text.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                ? "((" + text + "))" : "(" + text + ")";
        }

        private static int Closing(List<string> expr)
        {
            int depth = 0;
            for (int i = 0; i < expr.Count; i++)
            {
                if (expr[i] == "(") depth++;
                else if (expr[i] == ")" && --depth == 0) return i;
            }
            return -1;
        }

        private void AddKey(Table t, string name, string column)
        {
            Index index = new Index();
            index.PrimaryKey = Accept("PRIMARY");
            Accept("KEY");
            Accept("UNIQUE");
            index.Unique = true;
            index.UniqueKey = !index.PrimaryKey;
            index.Clustered = Accept("CLUSTERED") || (index.PrimaryKey && !Is("NONCLUSTERED"));
            Accept("NONCLUSTERED");
            index.Keys = column != null ? new List<string>(new string[] { column }) : NameList();
            // A key with no CONSTRAINT name is called PK_ or UQ_ plus the table name, whereas SQL
            // Server generates a name with an extra unique suffix.
            index.Name = name ?? (index.PrimaryKey ? "PK_" : "UQ_") + t.Name;
            t.Indexes.Add(index);
            foreach (Column c in t.Columns)
            {
                if (index.PrimaryKey && IsPrimaryKey(t, c.Name)) c.Nullable = false;
            }
        }

        private void AddReference(Table t, string name, List<string> columns)
        {
            Accept("REFERENCES");
            string refTable = QualifiedName()[1];
            List<string> refColumns = NameList();
            for (int i = 0; i < columns.Count && i < refColumns.Count; i++)
            {
                ForeignKey key = new ForeignKey();
                // An unnamed foreign key is called FK_, the table and the referenced table, and
                // every column pair of a multi-column key gets that same name; SQL Server
                // generates a name with a unique suffix instead.
                key.Name = name ?? "FK_" + t.Name + "_" + refTable;
                key.Table = t.Name;
                key.Column = columns[i];
                key.RefTable = refTable;
                key.RefColumn = refColumns[i];
                _keys.Add(key);
            }
            while (Accept("ON"))
            {
                _pos++;
                Accept("NO");
                Accept("SET");
                _pos++;
            }
        }

        private void ParseIndex(bool unique, bool clustered)
        {
            Index index = new Index();
            index.Name = Next();
            Accept("ON");
            Table t = FindTable(QualifiedName()[1]);
            index.Unique = unique;
            index.Clustered = clustered;
            index.Keys = NameList();
            // CREATE INDEX on a table the script has not created is dropped without a word,
            // whereas SQL Server raises an error.
            if (t != null) t.Indexes.Add(index);
        }

        private void ParseProperty()
        {
            List<string> args = new List<string>();
            while (Peek().StartsWith("'") || Peek().StartsWith("@") || Is(",") || Is("="))
            {
                string token = Next();
                if (token.StartsWith("'")) args.Add(token.Substring(1));
            }
            Table t = null;
            string column = null;
            for (int i = 2; i + 1 < args.Count; i += 2)
            {
                if (Same(args[i], "TABLE")) t = FindTable(args[i + 1]);
                if (Same(args[i], "COLUMN")) column = args[i + 1];
            }
            // A property that names an unknown table is ignored silently, whereas
            // sp_addextendedproperty in SQL Server fails with an error.
            if (t == null || args.Count < 2) return;
            if (column == null)
            {
                t.Properties.Add(new object[] { args[0], args[1] });
            }
            foreach (Column c in t.Columns)
            {
                if (Same(c.Name, column) && args[0] == "MS_Description") c.Description = args[1];
            }
        }

        #endregion

        #region 词法

        /// <summary>
        /// 拆成记号：[名称] 去掉方括号，字符串以单引号开头（N'' 同样），注释略去。
        /// </summary>
        private static List<string> Tokenize(string s)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                char d = i + 1 < s.Length ? s[i + 1] : '\0';
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && d == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                }
                else if (c == '/' && d == '*')
                {
                    i = s.IndexOf("*/", i + 2);
                    i = i < 0 ? s.Length : i + 2;
                }
                else if (c == '[')
                {
                    // A bracketed name ends at its first ], unlike T-SQL, where ]] inside the
                    // brackets stands for one ].
                    int end = s.IndexOf(']', i);
                    tokens.Add(s.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && d == '\''))
                {
                    StringBuilder text = new StringBuilder("'");
                    i = s.IndexOf('\'', i) + 1;
                    while (i < s.Length && (s[i] != '\'' || (i + 1 < s.Length && s[i + 1] == '\'')))
                    {
                        text.Append(s[i]);
                        i += s[i] == '\'' ? 2 : 1;
                    }
                    tokens.Add(text.ToString());
                    i++;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
                {
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$'
                        || (s[i] == '.' && char.IsDigit(c))))
                    {
                        i++;
                    }
                    tokens.Add(s.Substring(start, i - start));
                }
                else
                {
                    tokens.Add(c.ToString());
                    i++;
                }
            }
            return tokens;
        }

        private string Peek()
        {
            return _pos < _tokens.Count ? _tokens[_pos] : string.Empty;
        }

        private string Next()
        {
            string token = Peek();
            _pos++;
            return token;
        }

        private bool Is(string word)
        {
            return Same(Peek(), word);
        }

        private bool Accept(string word)
        {
            if (!Is(word)) return false;
            _pos++;
            return true;
        }

        /// <summary>
        /// [架构.]名称，架构默认为 dbo。
        /// </summary>
        private string[] QualifiedName()
        {
            string[] name = new string[] { "dbo", Next() };
            while (Accept("."))
            {
                name[0] = name[1];
                name[1] = Next();
            }
            return name;
        }

        /// <summary>
        /// (a, b DESC) 形式的列表；DESC 的列记为 b(-)，与 sp_helpindex 一致。
        /// </summary>
        private List<string> NameList()
        {
            List<string> names = new List<string>();
            Accept("(");
            while (_pos < _tokens.Count && !Accept(")"))
            {
                string token = Next();
                if (Same(token, "DESC")) names[names.Count - 1] += "(-)";
                else if (token != "," && !Same(token, "ASC")) names.Add(token);
            }
            return names;
        }

        #endregion

        private Table FindTable(string name)
        {
            foreach (Table t in _tables)
            {
                if (Same(t.Name, name)) return t;
            }
            return null;
        }

        private static bool IsPrimaryKey(Table t, string column)
        {
            foreach (Index i in t.Indexes)
            {
                if (i.PrimaryKey && i.Keys.Exists(delegate(string key) { return Same(key, column); })) return true;
            }
            return false;
        }

        private static bool Same(string a, string b)
        {
            // Names match case-insensitively by ordinal comparison, whatever the collation; in SQL
            // Server the database collation decides this.
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static int Compare(string a, string b)
        {
            return string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
