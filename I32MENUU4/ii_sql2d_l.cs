/*
 * Runs SQL text through an ADO.NET Firebird connection and returns every result cell as a string,
 * either appended to a caller's list or written as delimited lines to a file. The constructor only
 * builds the two fixed halves of the connection string. sql() opens the connection on first use
 * and keeps it open across calls. It reopens the connection after close_v(), or when the user or
 * the restore database changes. Text starting with BEGIN TRAN, COMMIT or ROLLBACK is handled as
 * transaction control instead of being executed. Outcomes and error codes are reported through
 * fields of sql2_z_p.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.DB2;
using MySql.Data.MySqlClient;
using Npgsql;
using NpgsqlTypes;
using Oracle.DataAccess.Client;
using FirebirdSql.Data.FirebirdClient;
public class ii_sql2d_l
{
	ii_z_l sql2_z_p;
	ii_z_mt_l sql2_z_mt_p;
	/// <summary>
	/// 1 while Connection_n is open and Command_n exists, 0 otherwise; sql() opens on 0 and
	/// close_v() sets it back to 0.
	/// </summary>
	int sql2_sw_sql	=0;
	/// <summary>
	/// 1 between BEGIN TRAN and the next commit or rollback; transaction() acts only while it is 1.
	/// </summary>
	int sql2_sw_transaction	=0;
	/// <summary>
	/// Index of the next cell in the current row, and the file line being built from that row's
	/// cells.
	/// </summary>
	int sql2_column	=0;
	string sql2_out_s;
	int sql2_sw_file	=0;
	int SQL2_OFF_0	=0;
	int SQL2_ON_1		=1;
	string sql2_user_id_s	="";
	string sql2_restore_db_s	="";
	string sql2_connection1_s="";
	string sql2_connection2_s="";
	IDbConnection	Connection_n;
	IDbCommand	Command_n;
	IDbTransaction	Transaction_n;
	IDataReader	DataReader_n;
	ii_write_l sql2_write_n;
	/// <summary>
	/// Data type names whose values are read with GetDateTime and formatted by date_time_s instead
	/// of ToString.
	/// </summary>
	string[] dbtype_sx= {	"date","date_time","timestamp",
				"timestamp with time zone","timestamptz",
				"DATE","DATETIME","TIMESTAMP",
				"DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME",
				"DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};

	/// <summary>
	/// Value returned by fin(): it stays 0 unless error() sets SW_ERROR_5, and sql() resets it on
	/// entry.
	/// </summary>
	int sql2_rc	=0;
	/// <summary>
	/// Names the step in progress, so that an unexpected exception message can say which ADO.NET
	/// call failed.
	/// </summary>
	string exception_s="";
	string sql_trace_s="";

public ii_sql2d_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni)
{
	sql2_z_p	=z_ni;
	sql2_z_mt_p	=z_mt_ni;
	sql2_write_n	=new ii_write_l(sql2_z_p);
	Connection_n=	new FbConnection();

	if(SQL2_OFF_0 != sql2_sw_sql)
		close_v(sql2_z_p.COMMIT);
	// With server "srv", instance "/db" and system "X", the finished string reads
	// Server=srv;Database=/db/I/DATABASE_DAT_D/I_X, then the restore suffix, then .FDB and the
	// options.
	sql2_connection1_s="Server="+sql2_z_p.server_name_s+";";
	string s="\\";
	// The path separator follows instance_s: forward slash if it starts with "/", backslash
	// otherwise.
	if(sql2_z_p.e2s_b(sql2_z_p.substring3_s(sql2_z_p.instance_s,0,1),"/")){
		s="/";
	}
	sql2_connection1_s+="Database="+sql2_z_p.instance_s+s+"I"+s+"DATABASE_DAT_D"+s+
				"I_"+sql2_z_p.system_s;
	sql2_connection2_s=".FDB;connect timeout="+
			sql2_z_p.timeout_connect+";Charset=UTF8;";
	sql2_sw_sql	=SQL2_OFF_0;
}
/// <summary>
/// Executes one statement for user_id_si and returns 0 or SW_ERROR_5; command_si "SQL" clears
/// s_data_ai first, and a command_si starting with "FILE" writes rows to file_si instead of the
/// list.
/// </summary>
public int sql(ArrayList s_data_ai,string command_si,
		string user_id_si,string passwd_si,string sql_si,
		string file_si,string add_si,string encode_si,
		string login_si)
{
	sql2_rc	=0;
	sql2_z_p.db_cancel	=-1;
	sql2_z_p.db_error_s	="";
	sql2_z_p.db_i_error_s	="";

	int	ret;
	try{
	if(sql2_z_p.e2s_b(command_si,"SQL"))
		sql2_z_p.clear_s_v(s_data_ai);
	if(SQL2_OFF_0 != sql2_sw_sql){
		// An open connection is bound to one user and restore database, so a change in either
		// commits and closes it here, and the code further down reopens it with the new values.
		if((!sql2_z_p.e2s_b(user_id_si,sql2_user_id_s))||
		(sql2_z_p.e3c_b(sql2_z_p.db_c,'I','D')
						&& (!sql2_z_p.e2s_b(sql2_z_mt_p.restore_db_s, sql2_restore_db_s))))
			close_v(sql2_z_p.COMMIT,"(CHANGE USER)");
	}
	// The trace text leaves out password_s(login_si) and shows "???" in its place.
	sql_trace_s=sql_si+( !sql2_z_p.e2s_b(login_si,"") ?
			("???"+add_si) :"");
	sql2_user_id_s=user_id_si;
	if(sql2_z_p.e3c_b(sql2_z_p.db_c,'I','D')){
		// The restore database name is taken from sql2_z_mt_p once and cleared there; the copy
		// kept here feeds the connection string and the change check on later calls.
		sql2_restore_db_s=sql2_z_mt_p.restore_db_s;
		sql2_z_mt_p.restore_db_s ="";
	}
	sql2_z_mt_p.trace_v(0,":sql("+
		(!sql2_z_p.e2s_b(sql2_restore_db_s, "")? "[RESTORE_DB="+sql2_restore_db_s+"]":"")+ sql2_user_id_s+")"+sql_trace_s);

	// This branch runs the text as external commands through sql2_z_p instead of over the
	// connection, and returns their result without passing through fin().
	if((!sql2_z_p.e2s_b(login_si,""))&&sql2_z_p.e2c_b(sql2_z_p.db_c,'I')
	){
		if(sql2_z_p.os_c=='W'){
			return	sql2_z_p.command(sql_si+
				sql2_z_mt_p.password_s(login_si)+add_si);
		}else{
			sql2_z_p.command(sql_si);
			return	sql2_z_p.command2(add_si,sql2_z_mt_p.password_s(login_si));
		}
	}

	string conn	=sql2_connection1_s+sql2_restore_db_s+sql2_connection2_s;
	if(SQL2_OFF_0 == sql2_sw_sql){//open
		// The builder quotes the user and password values, so a password containing ';' or '='
		// cannot split the connection string.
		System.Data.Common.DbConnectionStringBuilder login_n=new System.Data.Common.DbConnectionStringBuilder();
		login_n.Add("User ID",sql2_user_id_s);
		login_n.Add("Password",passwd_si);
		conn	+=login_n.ConnectionString+";";
		exception_s="ConnectionString";
		Connection_n.ConnectionString=conn;
		exception_s="Open()";
		Connection_n.Open();
		exception_s="CreateComand()";
		Command_n=Connection_n.CreateCommand();
		Command_n.CommandTimeout = sql2_z_p.timeout_sql;
		sql2_sw_sql	=SQL2_ON_1;
	}
	if(sql2_z_p.starts_with_b(command_si,"FILE")){
		sql2_sw_file	=SQL2_ON_1;
		if(!sql2_write_n.open_b(file_si,add_si,encode_si)){
			return error(sql_si);
		}
	}else{
		sql2_sw_file	=SQL2_OFF_0;
	}
	string sql1_s=sql2_z_p.upper_s(sql_si);
	int ii;
	// Example: "begin   tran" upper-cases to "BEGIN   TRAN", the loop skips spaces from index 6 to
	// 8, and the rest starts with "TRAN". "BEGIN TRANSACTION" matches too.
	if(sql2_z_p.starts_with_b(sql1_s,"BEGIN ")){
		for(ii=6; sql2_z_p.length(sql_si)>ii; ++ii){
			if(sql2_z_p.at_s_c(sql_si,ii) != ' ')
				break;
		}
		if(sql2_z_p.starts_with_b(sql2_z_p.substring2_s(sql1_s,ii),"TRAN")){
			// A second BEGIN while a transaction is open is ignored and still returns success.
			if(sql2_sw_transaction==0){
				sql2_z_mt_p.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
				exception_s="BeginTransaction()";
				Transaction_n=Connection_n.BeginTransaction();

				// Commands on Command_n must be enlisted in the transaction so that later
				// statements run inside it.
				Command_n.Transaction =Transaction_n;
				sql2_sw_transaction=1;
			}
			return fin();
		}
	}
	// Only text with a space after COMMIT or ROLLBACK matches here; a bare "COMMIT" goes on to
	// ExecuteReader.
	if(sql2_z_p.starts_with_b(sql1_s,"COMMIT ")){
		if(0!=transaction(sql2_z_p.COMMIT,"") ){
			return error(sql_si);
		}
		return fin();
	}
	if(sql2_z_p.starts_with_b(sql1_s,"ROLLBACK ")){
		if(0!=transaction(sql2_z_p.ROLLBACK,"") ){
			return error(sql_si);
		}
		return fin();
	}

	sql2_z_p.sql_old_s	=sql2_z_p.sql_s;
	sql2_z_p.sql_s	=sql_si;
	Command_n.CommandText	=sql_si+( !sql2_z_p.e2s_b(login_si,"") ?
			sql2_z_mt_p.password_s(login_si)+add_si : "");
	Command_n.Connection	=Connection_n;
	exception_s="ExecuteReader()";
	DataReader_n	=Command_n.ExecuteReader();

	sql2_z_p.db_record_cnt=sql2_z_p.db_column_cnt=sql2_z_p.db_affected_cnt=0;
	sql2_z_p.db_error_s	="";
	sql2_z_p.db_i_error_s	="";

	int	old_column_i=0;
	int	step_i=0;
	// step_i is 0 at the start of each result set, 1 when the next row must be read, and 2 while
	// cells of the current row remain.
	while(true){
		if(step_i==0){
			sql2_z_p.db_column_cnt	=DataReader_n.FieldCount;
			if(old_column_i==0)
				old_column_i=sql2_z_p.db_column_cnt;
			else
			if(old_column_i!=sql2_z_p.db_column_cnt){
				// All result sets of one statement must share the column count of the first one,
				// because every row is stored as a flat run of cells.
				sql2_z_p.err_s="column count error ("+
				sql2_z_p.to_i_s(old_column_i)+
				"!="+sql2_z_p.to_i_s(sql2_z_p.db_column_cnt)+")";
				return error(sql_si);
			}
			exception_s="getGetName(...)";
			sql2_z_p.db_cancel = -1;
			for (int i = 0; i < sql2_z_p.db_column_cnt; ++i)
			{
				// Any column named Z_CANCEL, in any case, is recorded in db_cancel; if several
				// match, the last one wins, and -1 means none.
				if (sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetName(i)), "Z_CANCEL")) {
					sql2_z_p.db_cancel = i;
				}
			}
			// Negative RecordsAffected values, as for a SELECT, add nothing to db_affected_cnt.
			sql2_z_p.db_affected_cnt	+=0<=DataReader_n.RecordsAffected ? DataReader_n.RecordsAffected : 0;
		}
		exception_s="Read()";
		if(step_i<=1){
			// With sql_limit 100, reading stops once 100 rows are counted; fin() then resets
			// sql_limit to 0, so a limit lasts for one call only.
			if(sql2_z_p.sql_limit!=0 && sql2_z_p.sql_limit<=sql2_z_p.db_record_cnt ){
				return fin();
			}
			if(false==DataReader_n.Read()){
				exception_s="NextResult()";
				if(DataReader_n.NextResult()){
					step_i=0;
					continue;
				}
				return fin();
			}
			++sql2_z_p.db_record_cnt;
			sql2_column	=0;
			sql2_out_s	="";
		}
		if(sql2_column>=sql2_z_p.db_column_cnt){
			step_i=1;
			continue;
		}
		string	s_xx;
		// A NULL cell becomes an empty string, the same as an empty value.
		if(DataReader_n.IsDBNull(sql2_column)){
			s_xx	="";
		}else{
			int i;
			if(-1 != sql2_z_p.index2sx_i(dbtype_sx,
				DataReader_n.GetDataTypeName(sql2_column))){
				s_xx	=sql2_z_p.date_time_s(
						DataReader_n.GetDateTime(sql2_column),0);
				// For a DATE column, only the first 8 characters of date_time_s's output are kept.
				if(sql2_z_p.e2s_b(DataReader_n.GetDataTypeName(sql2_column),"DATE"))
					s_xx	=sql2_z_p.substring3_s(s_xx,0,8);
			}else{
				s_xx	=sql2_z_p.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
				// A byte array's ToString is its type name, so the bytes are re-read and each is
				// converted with to1_i_s, joined with no separator.
				if(sql2_z_p.e2s_b(s_xx,"System.Byte[]")){
					s_xx	="";
					byte[]	o;
					o	=(byte[])(DataReader_n.GetValue(sql2_column));
					for(i=0;i<sql2_z_p.length(o);++i){
						s_xx	+=sql2_z_p.to1_i_s(o[i]);
					}
				}
			}
		}
		++sql2_column;
		step_i=2;
		if(SQL2_OFF_0 == sql2_sw_file){
			sql2_z_p.add_s(s_data_ai,s_xx);
			continue;
		}
		// csv_out_s returns the field text and puts the separator into temp_p.s; the separator
		// goes between cells, and after the last cell the whole line is written.
		ii_zz_l	temp_p=new ii_zz_l();
		sql2_out_s	+=sql2_z_p.csv_out_s(temp_p,s_xx,file_si);
		string	s1_xx=temp_p.s;
		if(sql2_column != sql2_z_p.db_column_cnt){
			sql2_out_s	+=s1_xx;
		}else if(!sql2_write_n.write_b(sql2_out_s)){
			return error(sql_si);
		}
	}
	}catch(FirebirdSql.Data.FirebirdClient.FbException e_ni){
		sql_error(e_ni);
		ret	=error(sql_trace_s);
	}catch(System.Exception e_ni){
		sql2_z_p.err_s=exception_s
			+":"+sql2_z_p.message_s(e_ni);
		ret	=error(sql_trace_s);
	}
	return	ret;
}
int error_set(string sql_si)
{
	// Marks a generic failure as the db_c character followed by "?".
	sql2_z_p.db_error_s	=sql2_z_p.to_c_s(sql2_z_p.db_c)+"?";
	sql2_z_p.db_i_error_s="ERROR";
	return error(sql_si);
}
int error(string sql_si)
{
	// err3_s keeps the failing SQL only when sw_cgi is 0.
	sql2_rc	=sql2_z_p.SW_ERROR_5;
	if(sql2_z_p.sw_cgi ==0)
		sql2_z_p.err3_s	=sql_si;
	else
		sql2_z_p.err3_s	="";
	return fin();
}
int fin()
{
	// Runs on every fin() exit, including success; closing the reader is best effort, so an error
	// here never replaces sql2_rc.
	sql2_write_n.write_close_v();
	sql2_z_p.sql_limit	=0;
	try{
		DataReader_n.Close();
	}catch(System.Exception){
	}
	return sql2_rc;
}

void sql_error(FirebirdSql.Data.FirebirdClient.FbException e_ni)
{
	sql2_z_p.err_s	="";
	sql2_z_p.db_i_error_s="ERROR";
	sql2_z_p.db_error_s	="D-?";
	sql2_z_p.err_s=e_ni.Message;
	// Line breaks are flattened so that the message fits on one line and can be searched for the
	// phrases below.
	sql2_z_p.err_s=sql2_z_p.replace_s_s(sql2_z_p.replace_s_s(sql2_z_p.err_s,"\r\n"," "),"\n"," ");
	int	i;
	if(-1 != (i=sql2_z_p.index2s_i(sql2_z_p.err_s,"Dynamic SQL Error "))){
		// 18 is the length of "Dynamic SQL Error ", so err_s keeps only the text after that
		// phrase.
		sql2_z_p.err_s	=sql2_z_p.substring2_s(sql2_z_p.err_s,i+18);
	}
	if(-1 != sql2_z_p.index2s_i(sql2_z_p.err_s,"SQL error code = ")){
		string[] s = sql2_z_p.split_sx(sql2_z_p.err_s,' ');
		// Example: "SQL error code = -204 ..." splits so that token 4 is "-204", giving "D-204".
		sql2_z_p.db_error_s="D"+s[4];//{"SQL","error","code","=","-804","0","0";
	}
	if(-1 != sql2_z_p.index2s_i(sql2_z_p.err_s," already exists")){
		sql2_z_p.db_i_error_s="EXIST";
	}else
	if((-1 != sql2_z_p.index2s_i(sql2_z_p.err_s," does not exist"))
			||  (-1 != sql2_z_p.index2s_i(sql2_z_p.err_s," not found"))
			){
		sql2_z_p.db_i_error_s="NOT_EXIST";
	}else
	if(-1 != sql2_z_p.index2s_i(sql2_z_p.err_s,
			"violation of PRIMARY or UNIQUE KEY constrain")){
		sql2_z_p.db_i_error_s="DUPLICATE_KEY";
	}
	// Codes D-204 and D-607 override any phrase match and map to NOT_EXIST.
	if(sql2_z_p.e3s_b(sql2_z_p.db_error_s,"D-204","D-607"))
		sql2_z_p.db_i_error_s="NOT_EXIST";
}
public int transaction(int commit_ii,string s_i)
{
	int	ret_i=0;
	// NOT_TRANSACTION leaves an open transaction as it is.
	if(sql2_z_p.NOT_TRANSACTION ==commit_ii)
		return 0;
	if(sql2_sw_transaction==1){
		try{
		if(sql2_z_p.COMMIT ==commit_ii){
			sql2_z_mt_p.trace_v(0,":#####(COMMIT TRANSACTION)"+s_i+"#####:");
			Transaction_n.Commit();
		}else{
			sql2_z_mt_p.trace_v(0,":#####(ROLLBACK TRANSACTION)"+s_i+"#####:");
			Transaction_n.Rollback();
		}
		}catch(System.Exception e_ni){
			if( sql2_z_p.COMMIT == commit_ii ){ // a failed rollback leaves nothing committed: the caller keeps its error
				sql2_z_p.err_s="transaction:"+sql2_z_p.message_s(e_ni);
				ret_i	=sql2_z_p.SW_ERROR_5;
			}
		}
		// The flag is cleared even when the commit fails, so the transaction is never retried.
		sql2_sw_transaction=0;
	}
	return ret_i;
}
public void close_v(int commit_ii)
{
	close_v(commit_ii,"");
}

public void close_v(int commit_ii,string s_i)
{
	// The transaction is ended first, with the given mode, because closing the connection ends it
	// too; close errors are ignored and the flag always ends at 0.
	transaction(commit_ii,s_i);
	if(SQL2_OFF_0 != sql2_sw_sql){
		try{
			Connection_n.Close();
		}catch(System.Exception){}
	}
	sql2_sw_sql	=SQL2_OFF_0;
}
//eof=
}
