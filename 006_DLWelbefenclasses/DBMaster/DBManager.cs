using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace DBMaster
{
    /// <summary>
    /// The database behind a DBManager. Only SqlServer is used; the ADO.NET provider that serves it
    /// is named by the appSettings key "DBManager.SqlServer.ProviderInvariantName"
    /// (System.Data.SqlClient when the key is absent).
    /// </summary>
    public enum DataProvider
    {
        SqlServer
    }

    /// <summary>
    /// The helper every data-layer class of 006 DLWelbefen and 008 B2BDataLayer calls: open, fill the
    /// parameters by index, run one command, read the output parameters, dispose.
    /// </summary>
    public interface IDBManager
    {
        string ConnectionString { get; set; }
        IDbDataParameter[] Parameters { get; }
        void Open();
        void CreateParameters(int paramsCount);
        void AddParameters(int index, string paramName, object objValue);
        int ExecuteNonQuery(CommandType commandType, string commandText);
        DataSet ExecuteDataSet(CommandType commandType, string commandText);
        IDataReader ExecuteReader(CommandType commandType, string commandText);
        object ExecuteScalar(CommandType commandType, string commandText);
        void Dispose();
    }

    public class DBManager : IDBManager
    {
        // The declared parameters of each stored procedure, read once from the server.
        static readonly ConcurrentDictionary<string, KeyValuePair<string, ParameterDirection>[]> ProcParams =
            new ConcurrentDictionary<string, KeyValuePair<string, ParameterDirection>[]>(StringComparer.OrdinalIgnoreCase);

        readonly DbProviderFactory factory;
        readonly bool isMySql;
        DbConnection connection;
        IDataReader reader;

        public DBManager(DataProvider providerType)
        {
            string invariant = ConfigurationManager.AppSettings["DBManager." + providerType + ".ProviderInvariantName"];
            factory = DbProviderFactories.GetFactory(string.IsNullOrEmpty(invariant) ? "System.Data.SqlClient" : invariant);
            isMySql = factory.GetType().Namespace.StartsWith("MySql");
        }

        public string ConnectionString { get; set; }

        public IDbDataParameter[] Parameters { get; private set; }

        /// <summary>Opens a new connection; allowed again after Dispose, so one instance serves many calls.</summary>
        public void Open()
        {
            Dispose();
            connection = factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            connection.Open();
        }

        public void CreateParameters(int paramsCount)
        {
            Parameters = new IDbDataParameter[paramsCount];
        }

        /// <summary>Fills a slot (replacing what it held); a null value is sent as NULL.</summary>
        public void AddParameters(int index, string paramName, object objValue)
        {
            DbParameter parameter = factory.CreateParameter();
            parameter.ParameterName = paramName;
            parameter.Value = objValue ?? DBNull.Value;
            Parameters[index] = parameter;
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            using (DbCommand command = Prepare(commandType, commandText))
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            using (DbCommand command = Prepare(commandType, commandText))
                return command.ExecuteScalar();
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            using (DbCommand command = Prepare(commandType, commandText))
            {
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        /// <summary>The reader stays open until Dispose.</summary>
        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            reader = Prepare(commandType, commandText).ExecuteReader();
            return reader;
        }

        public void Dispose()
        {
            if (reader != null)
                reader.Dispose();
            if (connection != null)
                connection.Dispose();
            reader = null;
            connection = null;
        }

        DbCommand Prepare(CommandType commandType, string commandText)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            // Slots left empty are skipped; the same parameter objects carry the output values back.
            if (Parameters != null)
                foreach (IDbDataParameter parameter in Parameters)
                    if (parameter != null)
                        command.Parameters.Add(parameter);
            if (isMySql && commandType == CommandType.StoredProcedure)
                AddMissingProcParameters(command);
            return command;
        }

        // SQL Server lets a call leave out parameters that have defaults; MariaDB has no defaults, so the
        // parameters a call leaves out are sent as NULL.
        void AddMissingProcParameters(DbCommand command)
        {
            KeyValuePair<string, ParameterDirection>[] declared = ProcParams.GetOrAdd(connection.Database + "." + command.CommandText, key =>
            {
                List<KeyValuePair<string, ParameterDirection>> list = new List<KeyValuePair<string, ParameterDirection>>();
                using (DbCommand query = connection.CreateCommand())
                {
                    query.CommandText = "SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
                        "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @proc AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION";
                    DbParameter proc = query.CreateParameter();
                    proc.ParameterName = "@proc";
                    proc.Value = command.CommandText;
                    query.Parameters.Add(proc);
                    using (DbDataReader rows = query.ExecuteReader())
                        while (rows.Read())
                            list.Add(new KeyValuePair<string, ParameterDirection>(rows.GetString(0),
                                rows.GetString(1) == "OUT" ? ParameterDirection.Output
                                : rows.GetString(1) == "INOUT" ? ParameterDirection.InputOutput : ParameterDirection.Input));
                }
                return list.ToArray();
            });
            HashSet<string> given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DbParameter parameter in command.Parameters)
                given.Add(parameter.ParameterName.TrimStart('@', '?'));
            foreach (KeyValuePair<string, ParameterDirection> item in declared)
            {
                if (given.Contains(item.Key))
                    continue;
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@" + item.Key;
                parameter.Value = DBNull.Value;
                parameter.Direction = item.Value;
                command.Parameters.Add(parameter);
            }
        }
    }
}
