using System;
using System.Collections;

//[ ii_sql_l ]
// The database layer: one driver ii_sql2?_l (the letter of z_p.db_c) per user id; rows, counts and errors as the
// drivers leave them in the lists and in z_p.

public class ii_sql_l
{

	public ArrayList s_sql_a = new ArrayList();
	public ArrayList s_index_a = new ArrayList();
	public string[] z_value_sx = { "0" };

	private ii_z_l z_p;
	private ii_z_mt_l z_mt_p;

	private ArrayList s_user_a = new ArrayList();
	private ArrayList sql_a = new ArrayList();
	private ArrayList close_a = new ArrayList();
	private ArrayList s_now_a = new ArrayList();

	//-------------------------------------------------------------------
	// ii_sql_l
	//-------------------------------------------------------------------
	public ii_sql_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
	{

		z_p = z_ni;
		z_mt_p = z_mt_ni;

	}

	//-------------------------------------------------------------------
	// sql
	//-------------------------------------------------------------------
	public int sql( ArrayList a, string command_si, string real_test_si, string usr_si, string x_si,
					string sql_si, string file_si, string add_si, string encode_si, string login_si )
	{

		string user_s;
		string passwd_s;

		if( null==usr_si || z_p.e2s_b(usr_si,"") )
			usr_si=z_p.inp_out_s;

		if( z_p.e2s_b(usr_si,"LOGIN") )
		{
			user_s=z_mt_p.program_p.login_id_s;
			passwd_s=z_mt_p.program_p.login_password_s;
		}
		else
		{
			// _DB_HEADER + D(DBO)/I(INP)/O(OUT) + permission
			user_s=( 'D'==z_p.db_c ? "" : "I"+user_sep_s()+z_p.system_s+user_sep_s() )
					+z_p.substring3_s(real_test_si,0,1)+z_mt_p.db_n.user_sep_s
					+( z_p.e2s_b(usr_si,"DBO") ? "D"+z_mt_p.db_n.db_sep_s+"ZZZZ"
						: z_p.substring3_s(usr_si,0,1)+z_mt_p.db_n.db_sep_s+z_mt_p.sql_permission_s() );

			if( 'P'==z_p.db_c )
				user_s=z_p.lower_s(user_s);

			passwd_s=z_mt_p.password_s(real_test_si);
		}

		int i=z_p.index2as_i(s_user_a,user_s);
		if( -1==i )
		{
			if( !new_sql_b() )
				return z_p.SW_ERROR_5;

			z_p.add_s(s_user_a,user_s);
			i=z_p.count_s_i(s_user_a)-1;
		}

		// the H and I drivers clear the list only for the other commands
		if( z_p.e2s_b(command_si,"SQL") )
			z_p.clear_s_v(a);

		return ((sql)sql_a[i])( a, command_si, user_s, passwd_s, sql_si, file_si, add_si, encode_si, login_si );

	}

	//-------------------------------------------------------------------
	// user_sep_s
	//-------------------------------------------------------------------
	private string user_sep_s()
	{
		return 'I'==z_p.db_c ? "_" : z_mt_p.db_n.user_sep_s;
	}

	//-------------------------------------------------------------------
	// new_sql_b
	//-------------------------------------------------------------------
	private bool new_sql_b()
	{

		switch( z_p.db_c )
		{
			case 'D': { ii_sql2d_l n=new ii_sql2d_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'F': { ii_sql2f_l n=new ii_sql2f_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'H': { ii_sql2h_l n=new ii_sql2h_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'I': { ii_sql2i_l n=new ii_sql2i_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'L': { ii_sql2l_l n=new ii_sql2l_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'M': { ii_sql2m_l n=new ii_sql2m_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'O': { ii_sql2o_l n=new ii_sql2o_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'P': { ii_sql2p_l n=new ii_sql2p_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
			case 'X': { ii_sql2x_l n=new ii_sql2x_l( z_p, z_mt_p ); add_sql_v( n.sql, n.close_v ); return true; }
		}

		z_p.err_s="bad (_DB_SOFT) ("+z_p.db_soft_s+")";
		return false;

	}

	//-------------------------------------------------------------------
	// add_sql_v
	//-------------------------------------------------------------------
	private void add_sql_v( sql sql_ni, close_v close_ni )
	{
		sql_a.Add( sql_ni );
		close_a.Add( close_ni );
	}

	//-------------------------------------------------------------------
	// sql_close_v : sw 0 also drops the drivers (the settings changed)
	//-------------------------------------------------------------------
	public void sql_close_v( int commit_ii, int sw_ii )
	{

		for( int i=0; i<z_p.count_s_i(close_a); i++ )
			((close_v)close_a[i])( commit_ii );

		if( 0!=sw_ii )
			return;

		z_p.clear_s_v(s_user_a);
		sql_a.Clear();
		close_a.Clear();

	}

	//-------------------------------------------------------------------
	// sql_usr2
	//-------------------------------------------------------------------
	public int sql_usr2( string sql_si, string usr_si )
	{
		return sql_usr3( s_sql_a, sql_si, usr_si );
	}

	//-------------------------------------------------------------------
	// sql_usr3
	//-------------------------------------------------------------------
	public int sql_usr3( ArrayList a, string sql_si, string usr_si )
	{
		return sql( a, "SQL", z_p.real_test_s, usr_si, "", sql_si, "", "", "", "" );
	}

	//-------------------------------------------------------------------
	// sql_sel : sel DBO/OUT/LOGIN or the job's INP/OUT, sel_test TEST
	//-------------------------------------------------------------------
	public int sql_sel( ArrayList a, string sel_si, string sel_test_si, string sql_si )
	{
		return sql( a, "SQL", z_p.e2s_b(sel_test_si,"TEST") ? "TEST" : z_p.real_test_s, sel_si, "", sql_si, "", "", "", "" );
	}

	//-------------------------------------------------------------------
	// sql_dbo_zzzz1
	//-------------------------------------------------------------------
	public int sql_dbo_zzzz1( string sql_si )
	{
		return sql_dbo_zzzz2( s_sql_a, sql_si );
	}

	//-------------------------------------------------------------------
	// sql_dbo_zzzz2
	//-------------------------------------------------------------------
	public int sql_dbo_zzzz2( ArrayList a, string sql_si )
	{
		return sql( a, "SQL", "REAL", "DBO", "", sql_si, "", "", "", "" );
	}

	//-------------------------------------------------------------------
	// sql_dbo_zzzz_real_test : the system tables of REAL or TEST
	//-------------------------------------------------------------------
	public int sql_dbo_zzzz_real_test( string sql_si )
	{
		return sql( s_sql_a, "SQL", z_p.real_test_s, "DBO", "",
					z_p.replace_s_s( sql_si, m_real_dbo_zzzzzz_s(), m_dbo_zzzzzz_s(z_p.real_test_s) ), "", "", "", "" );
	}

	//-------------------------------------------------------------------
	// m_real_dbo_zzzzzz_s
	//-------------------------------------------------------------------
	public string m_real_dbo_zzzzzz_s()
	{
		return m_dbo_zzzzzz_s( "REAL" );
	}

	//-------------------------------------------------------------------
	// m_dbo_zzzzzz_s
	//-------------------------------------------------------------------
	private string m_dbo_zzzzzz_s( string real_test_si )
	{
		return z_mt_p.db_n.db_s( "__MP_", real_test_si, "", "ZZZZ", "ZZ", z_p.db_c )+"ZZ";
	}

	//-------------------------------------------------------------------
	// sql_time_s
	//-------------------------------------------------------------------
	public string sql_time_s()
	{
		return sql_now_s( z_mt_p.db_n.now17_s );
	}

	//-------------------------------------------------------------------
	// sql_date_s
	//-------------------------------------------------------------------
	public string sql_date_s()
	{
		return sql_now_s( z_mt_p.db_n.now8_s );
	}

	//-------------------------------------------------------------------
	// sql_now_s
	//-------------------------------------------------------------------
	private string sql_now_s( string now_si )
	{

		int sql_limit_i=z_p.sql_limit;

		sql( s_now_a, "SQL", "REAL", "DBO", "",
			"SELECT "+now_si+" "+z_p.replace_s_s( z_mt_p.db_n.from_dual_s, "*", z_p.system_s+"R" ), "", "", "", "" );

		z_p.sql_limit=sql_limit_i;

		return z_p.at_s( s_now_a, 0 );

	}

	//-------------------------------------------------------------------
	// select_etc : the ETC rows of a kind (% switches, @ fixed values)
	//-------------------------------------------------------------------
	public int select_etc( ArrayList da_ai, string kind_si )
	{

		z_p.clear_v( da_ai );

		int rc=sql_dbo_zzzz_real_test( "SELECT SYSTEM_KEY2,SYSTEM_ETC FROM "+m_real_dbo_zzzzzz_s()+"_ETC_TABLE"
										+" WHERE SYSTEM_KEY1='"+kind_si+"' AND Z_CANCEL=' '" );

		for( int i=0; 0==rc && i<z_p.count_s_i(s_sql_a); i+=2 )
			z_p.add_da( da_ai, new ii_data_l( z_p.at_s(s_sql_a,i), z_p.at_s(s_sql_a,i+1), "", z_p ) );

		return rc;

	}

	//-------------------------------------------------------------------
	// set_table_da_i : &ALIAS.COLUMN and &ALIAS.TABLE from the catalog (INFORMATION_SCHEMA)
	//-------------------------------------------------------------------
	public int set_table_da_i( ArrayList da_table_a, string amp_alias_si, string table_si, string inp_out_si, int sw_ii )
	{

		int i=z_p.last_index2c_i( table_si, '.' );
		string schema_s=z_p.substring3_s( table_si, 0, i );
		string catalog_s="";

		if( -1!=( i=z_p.index2c_i( schema_s, '.' ) ) )
		{
			catalog_s=z_p.substring3_s( schema_s, 0, i+1 );
			schema_s=z_p.substring2_s( schema_s, i+1 );
		}

		string where_s=" UPPER(X.TABLE_SCHEMA)='"+z_p.upper_s(schema_s)+"'"
						+" AND UPPER(X.TABLE_NAME)='"+z_p.upper_s(z_p.substring2_s( table_si, z_p.last_index2c_i(table_si,'.')+1 ))+"'";

		if( 0!=sql_usr2( "SELECT K.CONSTRAINT_NAME,K.COLUMN_NAME"
						+" FROM "+catalog_s+"INFORMATION_SCHEMA.TABLE_CONSTRAINTS X,"+catalog_s+"INFORMATION_SCHEMA.KEY_COLUMN_USAGE K"
						+" WHERE"+where_s+" AND X.CONSTRAINT_TYPE IN('PRIMARY KEY','UNIQUE')"
						+" AND K.CONSTRAINT_SCHEMA=X.CONSTRAINT_SCHEMA AND K.CONSTRAINT_NAME=X.CONSTRAINT_NAME AND K.TABLE_NAME=X.TABLE_NAME"
						+" ORDER BY CASE X.CONSTRAINT_TYPE WHEN 'PRIMARY KEY' THEN 0 ELSE 1 END,K.CONSTRAINT_NAME,K.ORDINAL_POSITION", inp_out_si ) )
			return z_p.SW_ERROR_5;

		// s_index_a : index "0".."9", its name, its column
		z_p.clear_s_v( s_index_a );
		ArrayList s_key_a=new ArrayList();
		int index_i=-1;

		for( i=0; i<z_p.count_s_i(s_sql_a); i+=2 )
		{
			if( 0==i || !z_p.e2s_b( z_p.at_s(s_sql_a,i), z_p.at_s(s_sql_a,i-2) ) )
				index_i++;

			if( 9<index_i )
				break;

			z_p.add_s( s_index_a, z_p.to_i_s(index_i) );
			z_p.add_s( s_index_a, z_p.at_s(s_sql_a,i) );
			z_p.add_s( s_index_a, z_p.upper_s(z_p.at_s(s_sql_a,i+1)) );

			if( 0==index_i )
				z_p.add_s( s_key_a, z_p.upper_s(z_p.at_s(s_sql_a,i+1)) );
		}

		if( 0!=sql_usr2( "SELECT X.COLUMN_NAME,X.DATA_TYPE,X.CHARACTER_MAXIMUM_LENGTH,X.NUMERIC_PRECISION,X.NUMERIC_SCALE"
						+" FROM "+catalog_s+"INFORMATION_SCHEMA.COLUMNS X WHERE"+where_s+" ORDER BY X.ORDINAL_POSITION", inp_out_si ) )
			return z_p.SW_ERROR_5;

		if( 0==z_p.db_record_cnt )
		{
			z_p.err_s="not found (table) ("+table_si+")";
			return z_p.SW_ERROR_5;
		}

		int z_i=0;

		for( i=0; i<z_p.count_s_i(s_sql_a); i+=5 )
		{
			string column_s=z_p.upper_s( z_p.at_s(s_sql_a,i) );
			string type_s=z_p.lower_s( z_p.at_s(s_sql_a,i+1) );

			ii_data_l da_n=new ii_data_l( amp_alias_si+"."+column_s, "",
				( -1!=z_p.index2s_i(type_s,"int") || z_p.e3s_b(type_s,"decimal","numeric") ) ? "-"
				: ( z_p.e3s_b(type_s,"float","real") || z_p.starts_with_b(type_s,"double") ) ? "F"
				: ( -1!=z_p.index2s_i(type_s,"date") || -1!=z_p.index2s_i(type_s,"time") ) ? "E"
				: z_p.starts_with_b(type_s,"n") ? "/" : " ", z_p );

			da_n.length1=z_p.to_int1s_i( z_p.e2s_b(z_p.at_s(s_sql_a,i+2),"") ? z_p.at_s(s_sql_a,i+3) : z_p.at_s(s_sql_a,i+2) );
			da_n.length2=z_p.to_int1s_i( z_p.at_s(s_sql_a,i+4) );
			da_n.title_s=column_s;
			da_n.mark1_c= -1==z_p.index2as_i(s_key_a,column_s) ? ' ' : 'K';
			z_p.add_da( da_table_a, da_n );

			if( z_p.starts_with_b(column_s,"Z_") )
				z_i++;
		}

		z_value_sx[0]=z_p.to_i_s(z_i);

		z_p.add_da( da_table_a, new ii_data_l( amp_alias_si+".TABLE", table_si, "", z_p ) );

		return 0;

	}

	//-------------------------------------------------------------------
	// set_dictionary_da_i : DICTIONARY=name, the table ?_MP_?name of the permission
	//-------------------------------------------------------------------
	public int set_dictionary_da_i( ArrayList da_table_a, string name_si, string inp_out_si, string permission_si )
	{
		return set_table_da_i( da_table_a, "&"+name_si,
				z_mt_p.db_n.db_s( "__MP_", z_p.real_test_s, inp_out_si, permission_si, "", z_p.db_c )+name_si, inp_out_si, 0 );
	}

	//-------------------------------------------------------------------
	// table_1 : $1-TABLE, the keyed record is in the table
	//-------------------------------------------------------------------
	public int table_1( string keys_si, string table_si )
	{

		if( 0!=sql_usr2( "SELECT "+keys_si+" FROM "+z_mt_p.edit_s(table_si)
						+" WHERE"+z_mt_p.program_p.sql_data_all_s( " AND ", 'K', 1, "" )+" AND Z_CANCEL=' '", z_p.inp_out_s ) )
		{
			z_mt_p.sw_err=z_p.SW_ABORT_9;
			return z_p.SW_ERROR_5;
		}

		if( 0==z_p.db_record_cnt )
		{
			z_p.err_s=z_p.substring2_s( z_p.at_s(z_p.s_lang_a,z_mt_p.txt_ng_none), 1 );
			z_mt_p.sw_err=z_p.SW_ERROR_5;
			return z_p.SW_ERROR_5;
		}

		return 0;

	}

}
