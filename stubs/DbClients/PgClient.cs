// Stand-in helper (not a real client): the IDbConnection/IDbCommand pair that the Oracle, Symfoware and HiRDB
// stand-ins build on. It hands every call on to Npgsql (the local PostgreSQL) and turns Npgsql's errors into the
// client's own exception. Only what the drivers call does work; the other interface members hand on as they are.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

public abstract class PgConnection : IDbConnection
{
    internal NpgsqlConnection n = new NpgsqlConnection();

    // the client's connection string -> Npgsql's
    protected abstract string pg_s(DbConnectionStringBuilder b);
    // an Npgsql error -> the client's exception
    protected internal abstract Exception error(NpgsqlException e);

    protected static string pg_s(string host, string database, string user, string password, string timeout)
    {
        NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
        b.Host = host;
        if (!string.IsNullOrEmpty(database)) b.Database = database.ToLower();  // names fold to lower case in PostgreSQL
        b.Username = user;
        b.Password = password;
        if (!string.IsNullOrEmpty(timeout)) b.Timeout = int.Parse(timeout);
        return b.ConnectionString;
    }
    protected static string get_s(DbConnectionStringBuilder b, string key)
    {
        object o;
        return b.TryGetValue(key, out o) ? (string)o : "";
    }

    public string ConnectionString
    {
        get { return n.ConnectionString; }
        set { DbConnectionStringBuilder b = new DbConnectionStringBuilder(); b.ConnectionString = value; n.ConnectionString = pg_s(b); }
    }
    public void Open() { try { n.Open(); } catch (NpgsqlException e) { throw error(e); } }
    public IDbCommand CreateCommand() { return new PgCommand(this); }
    public IDbTransaction BeginTransaction() { return n.BeginTransaction(); }
    public void Close() { n.Close(); }

    public int ConnectionTimeout { get { return n.ConnectionTimeout; } }
    public string Database { get { return n.Database; } }
    public ConnectionState State { get { return n.State; } }
    public IDbTransaction BeginTransaction(IsolationLevel l) { return n.BeginTransaction(l); }
    public void ChangeDatabase(string s) { n.ChangeDatabase(s); }
    public void Dispose() { n.Dispose(); }
}

public class PgCommand : IDbCommand
{
    PgConnection c;
    NpgsqlCommand n;

    internal PgCommand(PgConnection c_ni) { c = c_ni; n = c.n.CreateCommand(); }

    public string CommandText { get { return n.CommandText; } set { n.CommandText = value; } }
    public int CommandTimeout { get { return n.CommandTimeout; } set { n.CommandTimeout = value; } }
    // Npgsql runs every command of a connection inside its open transaction
    public IDbTransaction Transaction { get; set; }
    public IDbConnection Connection { get { return c; } set { c = (PgConnection)value; n.Connection = c.n; } }
    public IDataReader ExecuteReader() { try { return n.ExecuteReader(); } catch (NpgsqlException e) { throw c.error(e); } }

    public CommandType CommandType { get { return n.CommandType; } set { n.CommandType = value; } }
    public IDataParameterCollection Parameters { get { return n.Parameters; } }
    public UpdateRowSource UpdatedRowSource { get { return n.UpdatedRowSource; } set { n.UpdatedRowSource = value; } }
    public void Cancel() { n.Cancel(); }
    public IDbDataParameter CreateParameter() { return n.CreateParameter(); }
    public int ExecuteNonQuery() { return n.ExecuteNonQuery(); }
    public IDataReader ExecuteReader(CommandBehavior b) { return n.ExecuteReader(b); }
    public object ExecuteScalar() { return n.ExecuteScalar(); }
    public void Prepare() { n.Prepare(); }
    public void Dispose() { n.Dispose(); }
}
