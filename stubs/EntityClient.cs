// Part of the stand-in for the object-relational framework: connections, commands and readers over the store.
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Data.Metadata.Edm;
using System.IO;

namespace System.Data.EntityClient
{
    public class EntityConnection : DbConnection
    {
        string connectionString;

        public EntityConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        internal Store Store { get; private set; }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public override string Database
        {
            get { return ""; }
        }

        public override string DataSource
        {
            get { return ""; }
        }

        public override string ServerVersion
        {
            get { return ""; }
        }

        public override ConnectionState State
        {
            get { return Store == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>
        /// "name=X" stands for the configuration's entry X; the metadata and data paths are taken from the program's folder.
        /// </summary>
        public override void Open()
        {
            var settings = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object name;
            if (settings.TryGetValue("name", out name))
                settings.ConnectionString = ConfigurationManager.ConnectionStrings[(string)name].ConnectionString;
            var provider = new DbConnectionStringBuilder { ConnectionString = (string)settings["provider connection string"] };
            Store = Store.Get(FullPath(settings["metadata"]), FullPath(provider["Data Source"]));
        }

        static string FullPath(object path)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)path);
        }

        public override void Close()
        {
            Store = null;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Transactions are not offered here, while the framework's EntityConnection begins one on
        /// its store connection.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws in this stub, while the framework's EntityConnection.CreateCommand gives a
        /// new EntityCommand bound to that connection.
        /// </summary>
        protected override DbCommand CreateDbCommand()
        {
            throw new NotSupportedException();
        }
    }

    public class EntityCommand
    {
        readonly EntityConnection connection;

        public EntityCommand(string commandText, EntityConnection connection)
        {
            CommandText = commandText;
            this.connection = connection;
            Parameters = new EntityParameterCollection();
        }

        public string CommandText { get; set; }

        public EntityParameterCollection Parameters { get; private set; }

        /// <summary>
        /// behavior is ignored here, while the framework's EntityCommand throws
        /// InvalidOperationException unless it includes SequentialAccess.
        /// </summary>
        public EntityDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new EntityDataReader(EntitySql.Execute(CommandText, connection.Store, null, Parameters));
        }
    }

    public class EntityParameterCollection : Dictionary<string, object>
    {
        internal EntityParameterCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public void AddWithValue(string parameterName, object value)
        {
            Add(parameterName, value);
        }
    }

    /// <summary>
    /// Reads query results; a row that is an entity has the properties of its own type as its columns.
    /// </summary>
    public class EntityDataReader : DbDataReader, IExtendedDataRecord
    {
        readonly List<object> items;
        int index = -1;
        Record current = new Record(new string[0], new object[0], null);
        bool closed;

        internal EntityDataReader(List<object> items)
        {
            this.items = items;
            // The first item is shown at once, so values can be read before Read is called, while
            // the framework's readers throw InvalidOperationException until Read succeeds; index
            // stays at -1, so the first Read shows item 0 again.
            if (items.Count > 0)
                Show(0);
        }

        void Show(int i)
        {
            current = items[i] is Row ? ((Row)items[i]).ToRecord() : (Record)items[i];
        }

        /// <summary>
        /// A row or record as a DbDataRecord of its own columns.
        /// </summary>
        internal static DbDataRecord RecordOf(object item)
        {
            IEnumerator records = new DbEnumerator(new EntityDataReader(new List<object> { item }));
            records.MoveNext();
            return (DbDataRecord)records.Current;
        }

        public override bool Read()
        {
            if (index + 1 >= items.Count)
                return false;
            Show(++index);
            return true;
        }

        public DataRecordInfo DataRecordInfo
        {
            get { return new DataRecordInfo(new TypeUsage(current.Type)); }
        }

        public override object GetValue(int ordinal)
        {
            object value = current.Values[ordinal];
            return value == null ? DBNull.Value : value is Row ? RecordOf(value) : value;
        }

        protected override DbDataReader GetDbDataReader(int ordinal)
        {
            return new EntityDataReader(EntitySql.Items(current.Values[ordinal]));
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override int FieldCount
        {
            get { return current.Names.Length; }
        }

        public override string GetName(int ordinal)
        {
            return current.Names[ordinal];
        }

        public override int GetOrdinal(string name)
        {
            int ordinal = Array.FindIndex(current.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (ordinal < 0)
                throw new IndexOutOfRangeException(name);
            return ordinal;
        }

        public override Type GetFieldType(int ordinal)
        {
            return current.Values[ordinal] == null ? typeof(object) : current.Values[ordinal].GetType();
        }

        public override string GetDataTypeName(int ordinal)
        {
            return GetFieldType(ordinal).Name;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal)
        {
            return current.Values[ordinal] == null;
        }

        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
        public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }
        public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
        public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
        public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }
        public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }
        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
        public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }
        public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }
        public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }
        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

        /// <summary>
        /// Binary and character streaming are not offered here, though the framework's reader
        /// supports GetBytes and GetChars.
        /// </summary>
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override bool HasRows
        {
            get { return items.Count > 0; }
        }

        public override bool IsClosed
        {
            get { return closed; }
        }

        public override int RecordsAffected
        {
            get { return -1; }
        }

        /// <summary>
        /// Only marks the reader closed, so Read and the getters keep working, whereas the
        /// framework's closed reader throws InvalidOperationException on them.
        /// </summary>
        public override void Close()
        {
            closed = true;
        }

        public override bool NextResult()
        {
            return false;
        }

        public override DataTable GetSchemaTable()
        {
            throw new NotSupportedException();
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }
    }
}

namespace System.Data
{
    public interface IExtendedDataRecord : IDataRecord
    {
        DataRecordInfo DataRecordInfo { get; }
    }

    /// <summary>
    /// Derives straight from DataException here, while the framework's class derives from
    /// UpdateException, so a handler for UpdateException does not catch this one.
    /// </summary>
    public class OptimisticConcurrencyException : DataException
    {
        public OptimisticConcurrencyException(string message) : base(message)
        {
        }
    }
}

namespace System.Data.Common
{
    public class DataRecordInfo
    {
        internal DataRecordInfo(TypeUsage recordType)
        {
            RecordType = recordType;
        }

        public TypeUsage RecordType { get; private set; }
    }
}
