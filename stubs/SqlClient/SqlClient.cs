// Stands in for SQL Server's System.Data.SqlClient: the members CaltaRix calls, handed on to PostgreSQL through Npgsql.
using System.Collections.Generic;
using System.Data.Common;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Maps the SqlClient members the program uses onto PostgreSQL through Npgsql instead of SQL
    /// Server. Open rewrites the connection string, and a local Data Source takes its host, port,
    /// user and password from the PG environment variables. Commands pass their text and converted
    /// parameters to Npgsql unchanged. Errors from Open, ExecuteScalar, ExecuteNonQuery and Fill
    /// are rethrown as SqlException. Only a few SqlDbType values are mapped, and any other fails
    /// when the command runs.
    /// </summary>
    public class SqlException : Exception
    {
        SqlException(Exception e) : base(e.InnerException == null ? e.Message : e.Message + ": " + e.InnerException.Message, e) { }

        // Runs f; every error it raises reaches the caller as SqlException.
        internal static T Try<T>(Func<T> f)
        {
            try
            {
                return f();
            }
            catch (Exception e) when (!(e is SqlException))
            {
                throw new SqlException(e);
            }
        }
    }

    public class SqlConnection
    {
        string s;
        internal NpgsqlConnection N = new NpgsqlConnection();

        public SqlConnection() { }

        public SqlConnection(string connectionString)
        {
            s = connectionString;
        }

        static string G(DbConnectionStringBuilder b, string k) => b.TryGetValue(k, out var v) ? v.ToString().Trim() : null;

        static string E(string k, string d) => Environment.GetEnvironmentVariable(k) ?? d;

        // SQL Server's connection string -> Npgsql's; a Data Source of this machine means PGHOST/PGPORT/PGUSER/PGPASSWORD.
        public void Open() => SqlException.Try(() =>
        {
            if (string.IsNullOrEmpty(s))
            {
                // Raised inside Try, so callers get a SqlException here, whereas the real
                // SqlConnection throws this InvalidOperationException directly.
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            }
            var b = new DbConnectionStringBuilder { ConnectionString = s };
            var h = (G(b, "Data Source") ?? "").Split('\\')[0].Trim();
            bool me = Array.IndexOf(new[] { "", ".", "(local)", "localhost", "127.0.0.1" }, h.ToLowerInvariant()) >= 0
                || string.Equals(h, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            var n = new NpgsqlConnectionStringBuilder
            {
                Host = me ? E("PGHOST", "localhost") : h,
                Port = int.Parse(E("PGPORT", "5432")),
                Database = G(b, "Initial Catalog"),
                Username = G(b, "User ID") ?? E("PGUSER", "postgres"),
                Password = G(b, "Password") ?? E("PGPASSWORD", null)
            };
            N.ConnectionString = n.ConnectionString;
            N.Open();
            return 0;
        });

        public void Close() => N.Close();
    }

    public class SqlParameter
    {
        internal string N;
        internal SqlDbType T;

        public object Value { get; set; }

        // The value converted to its SqlDbType, with the matching PostgreSQL type.
        internal NpgsqlParameter Np()
        {
            NpgsqlDbType k;
            Type c;
            switch (T)
            {
                case SqlDbType.UniqueIdentifier: k = NpgsqlDbType.Uuid; c = typeof(Guid); break;
                case SqlDbType.Int: k = NpgsqlDbType.Integer; c = typeof(int); break;
                case SqlDbType.DateTime: k = NpgsqlDbType.Timestamp; c = typeof(DateTime); break;
                case SqlDbType.Decimal: k = NpgsqlDbType.Numeric; c = typeof(decimal); break;
                case SqlDbType.Real: k = NpgsqlDbType.Real; c = typeof(float); break;
                case SqlDbType.Float: k = NpgsqlDbType.Double; c = typeof(double); break;
                case SqlDbType.Bit: k = NpgsqlDbType.Boolean; c = typeof(bool); break;
                case SqlDbType.VarChar: case SqlDbType.NVarChar: case SqlDbType.Char: case SqlDbType.NChar: case SqlDbType.Text:
                    k = NpgsqlDbType.Varchar; c = typeof(string); break;
                default: throw new NotSupportedException("SqlDbType." + T);
            }
            var v = Value;
            v = v == null || v is DBNull ? DBNull.Value : c != typeof(Guid) ? Convert.ChangeType(v, c) : v is Guid ? v : new Guid(v.ToString());
            return new NpgsqlParameter(N, k) { Value = v };
        }
    }

    public class SqlParameterCollection
    {
        internal List<SqlParameter> L = new List<SqlParameter>();

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            var p = new SqlParameter { N = parameterName, T = sqlDbType };
            L.Add(p);
            return p;
        }
    }

    public class SqlCommand
    {
        string q;
        SqlConnection c;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            q = cmdText;
            c = connection;
        }

        public int CommandTimeout { get; set; } = 30;

        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public object ExecuteScalar() => Run(x => x.ExecuteScalar());

        public int ExecuteNonQuery() => Run(x => x.ExecuteNonQuery());

        // Sends the SQL text as it is (Npgsql understands @name) with the converted parameters.
        internal T Run<T>(Func<NpgsqlCommand, T> f) => SqlException.Try(() =>
        {
            using (var x = new NpgsqlCommand(q, c.N) { CommandTimeout = CommandTimeout })
            {
                foreach (var p in Parameters.L)
                {
                    x.Parameters.Add(p.Np());
                }
                return f(x);
            }
        });
    }

    public class SqlDataAdapter
    {
        SqlCommand s;

        public SqlDataAdapter() { }

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            s = selectCommand;
        }

        public SqlCommand InsertCommand { get; set; }

        public int Fill(DataTable dataTable) => s.Run(x => new NpgsqlDataAdapter(x).Fill(dataTable));
    }
}
