// Stand-in for Fujitsu.Symfoware.Client (served by no registry): only what ii_sql2f_l calls.
// The connection goes to the local PostgreSQL through Npgsql: Server is the host, Database the database (Symfoware's
// port 26551 is not PostgreSQL's and is left out). Errors carry PostgreSQL's message with number 0.
using System;
using System.Collections.Generic;
using System.Data.Common;
using Npgsql;

namespace Fujitsu.Symfoware.Client
{
    public class SymfowareConnection : PgConnection
    {
        protected override string pg_s(DbConnectionStringBuilder b)
        {
            return pg_s(get_s(b, "Server"), get_s(b, "Database"), get_s(b, "User ID"), get_s(b, "Password"), get_s(b, "connect timeout"));
        }
        protected internal override Exception error(NpgsqlException e) { return new SymfowareException(e.Message); }
    }

    public class SymfowareError
    {
        public string Message;
        public int Number;
    }

    public class SymfowareException : Exception
    {
        public List<SymfowareError> Errors = new List<SymfowareError>();
        public SymfowareException(string message_si) : base(message_si) { Errors.Add(new SymfowareError { Message = message_si }); }
    }
}
