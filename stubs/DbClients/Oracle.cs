// Stand-in for Oracle.DataAccess.Client (ODP.NET, served by no registry): only what ii_sql2o_l calls.
// The connection goes to the local PostgreSQL through Npgsql: HOST of the Data Source is the host, its SERVICE_NAME
// the database. Errors carry PostgreSQL's message (no ORA- number, so the driver reports O0).
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection : PgConnection
    {
        protected override string pg_s(DbConnectionStringBuilder b)
        {
            string s = get_s(b, "Data Source");
            return pg_s(Regex.Match(s, @"HOST *= *([^)]*)").Groups[1].Value.Trim(), Regex.Match(s, @"SERVICE_NAME *= *([^)]*)").Groups[1].Value.Trim(),
                get_s(b, "User ID"), get_s(b, "Password"), get_s(b, "Connect Timeout"));
        }
        protected internal override Exception error(NpgsqlException e) { return new OracleException(e.Message); }

        public new OracleCommand CreateCommand() { return new OracleCommand(this); }
        public new OracleTransaction BeginTransaction() { return new OracleTransaction(n.BeginTransaction()); }
    }

    public class OracleCommand : PgCommand
    {
        internal OracleCommand(OracleConnection c_ni) : base(c_ni) { }
        public int InitialLONGFetchSize { get; set; }
        public new OracleTransaction Transaction { get; set; }
        public new OracleConnection Connection { get { return (OracleConnection)base.Connection; } set { base.Connection = value; } }
    }

    public class OracleTransaction
    {
        NpgsqlTransaction n;
        internal OracleTransaction(NpgsqlTransaction n_ni) { n = n_ni; }
        public void Commit() { n.Commit(); }
        public void Rollback() { n.Rollback(); }
    }

    public class OracleException : Exception
    {
        public OracleException(string message_si) : base(message_si) { }
    }
}
