// Stand-in for Hitachi.HiRDB (served by no registry): only what ii_sql2h_l calls.
// The connection goes to the local PostgreSQL through Npgsql: PDHOST is the host, the database hirdb stands for the
// HiRDB system there (one database, a schema a user). Errors carry PostgreSQL's message with error code 0.
using System;
using System.Data.Common;
using Npgsql;

namespace Hitachi.HiRDB
{
    public class HiRDBConnection : PgConnection
    {
        protected override string pg_s(DbConnectionStringBuilder b)
        {
            return pg_s(get_s(b, "PDHOST"), "hirdb", get_s(b, "userid"), get_s(b, "password"), "");
        }
        protected internal override Exception error(NpgsqlException e) { return new HiRDBException(e.Message); }
    }

    public class HiRDBException : Exception
    {
        public int ErrorCode;
        public HiRDBException(string message_si) : base(message_si) { }
    }
}
