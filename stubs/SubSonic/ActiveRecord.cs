// Stand-in for SubSonic's ActiveRecord and ActiveList, which no registry here serves: a record is one
// row of its table, loaded by its key; a list is the rows that a query finds.
using System;
using System.Collections.Generic;
using System.Data;

namespace SubSonic
{
    public abstract class ActiveRecord<T> where T : ActiveRecord<T>, new()
    {
        internal readonly TableSchema.Table Table;
        internal DataRow Row;

        protected ActiveRecord(TableSchema.Table table)
        {
            Table = table;
        }

        protected ActiveRecord(TableSchema.Table table, object key) : this(table)
        {
            DataTable found = new Query(table).AddWhere(table.PrimaryKey, key).ExecuteDataTable();
            if (found.Rows.Count > 0)
            {
                Row = found.Rows[0];
            }
        }

        // The column's value as TValue; the type's default where the row is missing or the value is null.
        protected TValue GetColumnValue<TValue>(string columnName)
        {
            object value = Row == null ? null : Row[columnName];
            if (value == null || value is DBNull)
            {
                return default(TValue);
            }
            return (TValue)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue));
        }
    }

    public class ActiveList<T, TList> : List<T> where T : ActiveRecord<T>, new() where TList : ActiveList<T, TList>, new()
    {
        private Query query;
        private DataTable rows;

        public TList Where(string columnName, object value)
        {
            if (query == null)
            {
                query = new Query(new T().Table);
            }
            query.AddWhere(columnName, value);
            return (TList)this;
        }

        public TList Load()
        {
            return Load(query ?? new Query(new T().Table));
        }

        public TList Load(Query query)
        {
            rows = query.ExecuteDataTable();
            Clear();
            foreach (DataRow row in rows.Rows)
            {
                T item = new T();
                item.Row = row;
                Add(item);
            }
            return (TList)this;
        }

        public DataTable ToDataTable()
        {
            return rows;
        }
    }
}
