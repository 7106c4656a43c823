// Stand-in for SubSonic's query API, which no registry here serves: only the members that the site
// calls. It builds a SELECT with bound parameters and runs it through the "Catalogue" connection string.
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace SubSonic
{
    /// <summary>
    /// Only two comparisons exist here, unlike SubSonic, whose Comparison also has Equals,
    /// NotEquals, LessThan and more.
    /// </summary>
    public enum Comparison { Like, GreaterThan }

    public class TableSchema
    {
        public class Table
        {
            public readonly string Name;
            public readonly string PrimaryKey;

            public Table(string name, string primaryKey)
            {
                Name = name;
                PrimaryKey = primaryKey;
            }
        }
    }

    public class Where
    {
        public string ColumnName;
        public string Comparison;
        public object ParameterValue;
    }

    public class Query
    {
        private readonly TableSchema.Table table;
        private string orderBy;
        public readonly List<Where> Wheres = new List<Where>();

        public Query(TableSchema.Table table)
        {
            this.table = table;
        }

        public Query AddWhere(string columnName, object value)
        {
            Wheres.Add(new Where { ColumnName = columnName, Comparison = "=", ParameterValue = value });
            return this;
        }

        public Query AND(string columnName, object value)
        {
            return AddWhere(columnName, value);
        }

        public Query AND(string columnName, Comparison comparison, object value)
        {
            // Every comparison other than Like becomes ">" in this stub, whereas SubSonic maps
            // each Comparison value to its own operator.
            Wheres.Add(new Where { ColumnName = columnName, Comparison = comparison == Comparison.Like ? "LIKE" : ">", ParameterValue = value });
            return this;
        }

        public Query ORDER_BY(string columnName, string direction)
        {
            orderBy = "[" + columnName + "] " + (direction.ToLower() == "desc" ? "DESC" : "ASC");
            return this;
        }

        internal DataTable ExecuteDataTable()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Catalogue"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                DbCommand command = connection.CreateCommand();
                string sql = "SELECT * FROM [" + table.Name + "]";
                for (int i = 0; i < Wheres.Count; i++)
                {
                    sql += (i == 0 ? " WHERE [" : " AND [") + Wheres[i].ColumnName + "] " + Wheres[i].Comparison + " @p" + i;
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = Wheres[i].ParameterValue;
                    command.Parameters.Add(parameter);
                }
                command.CommandText = orderBy == null ? sql : sql + " ORDER BY " + orderBy;
                connection.Open();
                DataTable result = new DataTable(table.Name);
                using (DbDataReader reader = command.ExecuteReader())
                {
                    result.Load(reader);
                }
                return result;
            }
        }
    }
}
